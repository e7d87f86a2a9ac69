/*
 * Holds flat records of int, float and bool fields, plus static serializer classes that map each
 * field to a JSON key spelled exactly like it. Reading walks a DRAROTEC.SysJsonReader token by
 * token: each key token picks a field and the very next token supplies its value, so keys may come
 * in any order and absent keys leave the field defaults. Writing builds a SysJsonData dictionary,
 * widening ints to long and floats to double, and Serialize renders that dictionary as text. The
 * order record hands each element of its orders array to the order-parameter serializer, both when
 * reading and when writing.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Simulation
{
/// <summary>
/// The serializer below reads and writes every field under a key spelled exactly like the field,
/// including the case-distinct condition_St and condition_ST. Renaming a field therefore changes
/// the JSON format.
/// </summary>
public class SimJsonMonsterActionJudgeData
{
	public int condId;
	public int orderId;
	/// <summary>
	/// The two passedTime fields are the only floats in this record; the reader takes them through
	/// GetDouble, while every other field goes through GetLong.
	/// </summary>
	public float passedTime_H;
	public float passedTime_L;
	public int remainRate_H;
	public int remainRate_L;
	public int condition_Ps;
	public int condition_Dk;
	public int condition_Ag;
	public int condition_Iv;
	public int condition_St;
	public int condition_ST;
	public int condition_Sl;
	public int condition_Fl;
	public int condition_Fr;
	public int condition_Bi;
	public int condition_Sh;
	public int aura_Ba;
	public int aura_Dm;
	public int aura_Ht;
	public int aura_Cd;
	public int aura_Wd;
	public int aura_Lt;
	public int aura_Hl;
	public int aura_Pu;
	public int aura_Ac;
	public int aura_Ag;
	public int aura_If;
	public int aura_Ul;
	public int aura_Ol;
	public int aura_Dr;
	public int aura_Gr;
	public int aura_Ar;
	public int aura_Af;
	public int aura_Aw;
	public int aura_Ao;
	public int aura_Al;
	public int aura_Ad;
	public int parameter_H;
	public int parameter_L;
	public int place;
	public int monsterNum_H;
	public int monsterNum_L;
	public int aiBlockId;
	public int attribute;
	public int combo_H;
}

public class SimJsonMonsterActionJudgeDataSerializer
{
	/// <summary>
	/// Returns the dictionary built by SerializeJsonData, rendered as text by SysJsonData.ToString.
	/// </summary>
	static public string Serialize(SimJsonMonsterActionJudgeData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Starts from a fresh record and loops until it reaches an ObjectEnd or End token. Duplicate
	/// keys overwrite, so the last value in the text wins. The loop consumes this object's closing
	/// brace and leaves the reader at whatever follows, which lets the order serializer read
	/// several records in a row.
	/// </summary>
	static public SimJsonMonsterActionJudgeData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonMonsterActionJudgeData retData = new SimJsonMonsterActionJudgeData();
		for (;;)
		{
			DRAROTEC.SysJsonToken token = __reader.GetToken();
			if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) continue;
			if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) break;
			// End also stops the loop, so text that runs out before a closing brace returns
			// whatever fields were read up to that point.
			if (token.type == DRAROTEC.SysJsonToken.Type.End) break;
			// Any token that is not a brace or End is taken as a key, and its string selects the
			// field.
			switch (token.GetString())
			{
				case "condId":
				{
					// GetLong's result is narrowed to int. In an unchecked context a value outside
					// int range wraps, so 4294967297 becomes 1. Every int field below is read the
					// same way.
					retData.condId = (int)__reader.GetToken().GetLong();
					break;
				}
				case "orderId":
				{
					retData.orderId = (int)__reader.GetToken().GetLong();
					break;
				}
				case "passedTime_H":
				{
					// Narrowing double to float rounds to the nearest float: 0.1 in the text is
					// stored as 0.100000001490116..., and SerializeJsonData writes that widened
					// value back, not 0.1.
					retData.passedTime_H = (float)__reader.GetToken().GetDouble();
					break;
				}
				case "passedTime_L":
				{
					retData.passedTime_L = (float)__reader.GetToken().GetDouble();
					break;
				}
				case "remainRate_H":
				{
					retData.remainRate_H = (int)__reader.GetToken().GetLong();
					break;
				}
				case "remainRate_L":
				{
					retData.remainRate_L = (int)__reader.GetToken().GetLong();
					break;
				}
				case "condition_Ps":
				{
					retData.condition_Ps = (int)__reader.GetToken().GetLong();
					break;
				}
				case "condition_Dk":
				{
					retData.condition_Dk = (int)__reader.GetToken().GetLong();
					break;
				}
				case "condition_Ag":
				{
					retData.condition_Ag = (int)__reader.GetToken().GetLong();
					break;
				}
				case "condition_Iv":
				{
					retData.condition_Iv = (int)__reader.GetToken().GetLong();
					break;
				}
				case "condition_St":
				{
					retData.condition_St = (int)__reader.GetToken().GetLong();
					break;
				}
				case "condition_ST":
				{
					retData.condition_ST = (int)__reader.GetToken().GetLong();
					break;
				}
				case "condition_Sl":
				{
					retData.condition_Sl = (int)__reader.GetToken().GetLong();
					break;
				}
				case "condition_Fl":
				{
					retData.condition_Fl = (int)__reader.GetToken().GetLong();
					break;
				}
				case "condition_Fr":
				{
					retData.condition_Fr = (int)__reader.GetToken().GetLong();
					break;
				}
				case "condition_Bi":
				{
					retData.condition_Bi = (int)__reader.GetToken().GetLong();
					break;
				}
				case "condition_Sh":
				{
					retData.condition_Sh = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Ba":
				{
					retData.aura_Ba = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Dm":
				{
					retData.aura_Dm = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Ht":
				{
					retData.aura_Ht = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Cd":
				{
					retData.aura_Cd = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Wd":
				{
					retData.aura_Wd = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Lt":
				{
					retData.aura_Lt = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Hl":
				{
					retData.aura_Hl = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Pu":
				{
					retData.aura_Pu = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Ac":
				{
					retData.aura_Ac = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Ag":
				{
					retData.aura_Ag = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_If":
				{
					retData.aura_If = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Ul":
				{
					retData.aura_Ul = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Ol":
				{
					retData.aura_Ol = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Dr":
				{
					retData.aura_Dr = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Gr":
				{
					retData.aura_Gr = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Ar":
				{
					retData.aura_Ar = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Af":
				{
					retData.aura_Af = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Aw":
				{
					retData.aura_Aw = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Ao":
				{
					retData.aura_Ao = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Al":
				{
					retData.aura_Al = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aura_Ad":
				{
					retData.aura_Ad = (int)__reader.GetToken().GetLong();
					break;
				}
				case "parameter_H":
				{
					retData.parameter_H = (int)__reader.GetToken().GetLong();
					break;
				}
				case "parameter_L":
				{
					retData.parameter_L = (int)__reader.GetToken().GetLong();
					break;
				}
				case "place":
				{
					retData.place = (int)__reader.GetToken().GetLong();
					break;
				}
				case "monsterNum_H":
				{
					retData.monsterNum_H = (int)__reader.GetToken().GetLong();
					break;
				}
				case "monsterNum_L":
				{
					retData.monsterNum_L = (int)__reader.GetToken().GetLong();
					break;
				}
				case "aiBlockId":
				{
					retData.aiBlockId = (int)__reader.GetToken().GetLong();
					break;
				}
				case "attribute":
				{
					retData.attribute = (int)__reader.GetToken().GetLong();
					break;
				}
				case "combo_H":
				{
					retData.combo_H = (int)__reader.GetToken().GetLong();
					break;
				}
				default:
				{
					// Unmatched keys are passed to SysJsonUtil.CheckOptionParams, together with
					// this type's name and the reader; no field is set for them here.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterActionJudgeData", token.GetString(), __reader);
					break;
				}
			} // switch
		} // while
		return retData;
	}

	/// <summary>
	/// Writes all 46 fields into a new dictionary under their own names. Both int to long and float
	/// to double are widening conversions, so no value changes on the way out.
	/// </summary>
	static public DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterActionJudgeData __data)
	{
		DRAROTEC.SysJsonData root = DRAROTEC.SysJsonData.CreateDictionary();
		root["condId"] = (long)__data.condId;
		root["orderId"] = (long)__data.orderId;
		root["passedTime_H"] = (double)__data.passedTime_H;
		root["passedTime_L"] = (double)__data.passedTime_L;
		root["remainRate_H"] = (long)__data.remainRate_H;
		root["remainRate_L"] = (long)__data.remainRate_L;
		root["condition_Ps"] = (long)__data.condition_Ps;
		root["condition_Dk"] = (long)__data.condition_Dk;
		root["condition_Ag"] = (long)__data.condition_Ag;
		root["condition_Iv"] = (long)__data.condition_Iv;
		root["condition_St"] = (long)__data.condition_St;
		root["condition_ST"] = (long)__data.condition_ST;
		root["condition_Sl"] = (long)__data.condition_Sl;
		root["condition_Fl"] = (long)__data.condition_Fl;
		root["condition_Fr"] = (long)__data.condition_Fr;
		root["condition_Bi"] = (long)__data.condition_Bi;
		root["condition_Sh"] = (long)__data.condition_Sh;
		root["aura_Ba"] = (long)__data.aura_Ba;
		root["aura_Dm"] = (long)__data.aura_Dm;
		root["aura_Ht"] = (long)__data.aura_Ht;
		root["aura_Cd"] = (long)__data.aura_Cd;
		root["aura_Wd"] = (long)__data.aura_Wd;
		root["aura_Lt"] = (long)__data.aura_Lt;
		root["aura_Hl"] = (long)__data.aura_Hl;
		root["aura_Pu"] = (long)__data.aura_Pu;
		root["aura_Ac"] = (long)__data.aura_Ac;
		root["aura_Ag"] = (long)__data.aura_Ag;
		root["aura_If"] = (long)__data.aura_If;
		root["aura_Ul"] = (long)__data.aura_Ul;
		root["aura_Ol"] = (long)__data.aura_Ol;
		root["aura_Dr"] = (long)__data.aura_Dr;
		root["aura_Gr"] = (long)__data.aura_Gr;
		root["aura_Ar"] = (long)__data.aura_Ar;
		root["aura_Af"] = (long)__data.aura_Af;
		root["aura_Aw"] = (long)__data.aura_Aw;
		root["aura_Ao"] = (long)__data.aura_Ao;
		root["aura_Al"] = (long)__data.aura_Al;
		root["aura_Ad"] = (long)__data.aura_Ad;
		root["parameter_H"] = (long)__data.parameter_H;
		root["parameter_L"] = (long)__data.parameter_L;
		root["place"] = (long)__data.place;
		root["monsterNum_H"] = (long)__data.monsterNum_H;
		root["monsterNum_L"] = (long)__data.monsterNum_L;
		root["aiBlockId"] = (long)__data.aiBlockId;
		root["attribute"] = (long)__data.attribute;
		root["combo_H"] = (long)__data.combo_H;
		return root;
	}
}

public class SimJsonMonsterActionOrderData
{
	public int orderId;
	/// <summary>
	/// Starts as a zero-length array, so a record that never receives an orders key still
	/// serializes, with the foreach running zero times. Deserialization replaces it with a new
	/// array.
	/// </summary>
	public SimJsonMonsterActionOrderParamData[] orders = new SimJsonMonsterActionOrderParamData[0];
}

public class SimJsonMonsterActionOrderDataSerializer
{
	static public string Serialize(SimJsonMonsterActionOrderData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	static public SimJsonMonsterActionOrderData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonMonsterActionOrderData retData = new SimJsonMonsterActionOrderData();
		for (;;)
		{
			DRAROTEC.SysJsonToken token = __reader.GetToken();
			if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) continue;
			if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) break;
			if (token.type == DRAROTEC.SysJsonToken.Type.End) break;
			switch (token.GetString())
			{
				case "orderId":
				{
					retData.orderId = (int)__reader.GetToken().GetLong();
					break;
				}
				case "orders":
				{
					// Elements are gathered in a list because their count is unknown until
					// ArrayEnd; they are then copied into the array in text order.
					List<SimJsonMonsterActionOrderParamData> lst__ = new List<SimJsonMonsterActionOrderParamData>();
					for (;;)
					{
						// Each pass reads one token. The opening bracket is skipped, the closing
						// bracket or End ends the array, and any other token is taken as the start
						// of an element.
						DRAROTEC.SysJsonToken token__ = __reader.GetToken();
						if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) continue;
						if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) break;
						if (token__.type == DRAROTEC.SysJsonToken.Type.End) break;
						// For object elements, the token just consumed is the element's opening
						// brace, so the nested reader starts at the element's first key. Its own
						// loop stops after the element's closing brace, leaving the next token as
						// either the following element or ArrayEnd. Reading [{...},{...}]
						// therefore adds two records.
						lst__.Add(SimJsonMonsterActionOrderParamDataSerializer.DeserializeJsonReader(__reader));
					}
					retData.orders = lst__.ToArray();
					break;
				}
				default:
				{
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterActionOrderData", token.GetString(), __reader);
					break;
				}
			} // switch
		} // while
		return retData;
	}

	static public DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterActionOrderData __data)
	{
		DRAROTEC.SysJsonData root = DRAROTEC.SysJsonData.CreateDictionary();
		root["orderId"] = (long)__data.orderId;
		// Elements go out in array order, which is the same order the reader rebuilds them in.
		foreach (SimJsonMonsterActionOrderParamData __value in __data.orders)
		{
			// Each element is added as a nested SysJsonData, the object form the reader expects.
			root["orders"].Add(SimJsonMonsterActionOrderParamDataSerializer.SerializeJsonData(__value));
		}
		return root;
	}
}

/// <summary>
/// One step of an order list: an int, a float and a bool, each mapped to a JSON key of the same
/// name.
/// </summary>
public class SimJsonMonsterActionOrderParamData
{
	public int actionType;
	public float interval;
	public bool restartPoint;
}

public class SimJsonMonsterActionOrderParamDataSerializer
{
	static public string Serialize(SimJsonMonsterActionOrderParamData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	static public SimJsonMonsterActionOrderParamData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonMonsterActionOrderParamData retData = new SimJsonMonsterActionOrderParamData();
		for (;;)
		{
			DRAROTEC.SysJsonToken token = __reader.GetToken();
			if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) continue;
			if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) break;
			if (token.type == DRAROTEC.SysJsonToken.Type.End) break;
			switch (token.GetString())
			{
				case "actionType":
				{
					retData.actionType = (int)__reader.GetToken().GetLong();
					break;
				}
				case "interval":
				{
					retData.interval = (float)__reader.GetToken().GetDouble();
					break;
				}
				case "restartPoint":
				{
					// This is the only bool read by these serializers, and it is taken straight
					// from GetBool with no conversion.
					retData.restartPoint = __reader.GetToken().GetBool();
					break;
				}
				default:
				{
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterActionOrderParamData", token.GetString(), __reader);
					break;
				}
			} // switch
		} // while
		return retData;
	}

	static public DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterActionOrderParamData __data)
	{
		DRAROTEC.SysJsonData root = DRAROTEC.SysJsonData.CreateDictionary();
		root["actionType"] = (long)__data.actionType;
		root["interval"] = (double)__data.interval;
		root["restartPoint"] = __data.restartPoint;
		return root;
	}
}

/// <summary>
/// Every string field starts as string.Empty and every array as zero-length, so a newly constructed
/// instance has no null members to guard against.
/// </summary>
public class SimJsonMonsterActionParamData
{
	public string name = string.Empty;
	public int actionType;
	public int actionFunc;
	public float speed;
	public int loopCount;
	public int loopCountC;
	public float timeScale;
	public float loopTimeScale;
	public int permission;
	public int startFrameA;
	public int endFrameA;
	public int startFrameB;
	public int endFrameB;
	public int startFrameC;
	public int endFrameC;
	public int startFrameD;
	public int endFrameD;
	public int weakPoint;
	public int reactionDamageRate;
	public int reaction;
	public int trapAffect;
	public int affectTarget;
	public string effectName = string.Empty;
	public int shrinkRate;
	public int counterAction;
	public string changeState = string.Empty;
	public int startPos;
	public int[] flipPosA = new int[0];
	public int[] flipPosB = new int[0];
	public int[] flipPosC = new int[0];
	public int[] flipPosD = new int[0];
	public int[] flipDamageA = new int[0];
	public int[] flipDamageB = new int[0];
	public int[] flipDamageC = new int[0];
	public int[] flipDamageD = new int[0];
	public int startDamage;
	public int condGuard;
	public int thenAction;
	public string thenState = string.Empty;
	public int extraParam1;
	public int extraParam2;
	public int extraParam3;
	public int extraParam4;
	public int extraParam5;
	public SimJsonMonsterAttackHitInfo[] hitInfos = new SimJsonMonsterAttackHitInfo[0];
}
}
