/*
 * Holds one competition result record and converts it to and from JSON through the DRAROTEC JSON
 * types. SimJsonCompeResultData is a plain field container. Its arrays, its string and its nested
 * eventResult all start non-null, so a record built from JSON that lacks a key holds empty values
 * rather than null. DeserializeJsonReader pulls tokens from one shared SysJsonReader and hands
 * nested objects and list elements to the serializers of their own types on that same reader, so
 * each nested call must consume exactly its own object. SerializeJsonData goes the other way and
 * builds a dictionary node, which Serialize turns into text.
 */
namespace Simulation
{
// !! コードは自動生成されます 編集しないでください !!


#pragma warning disable 219, 414


/// json.SimJsonCompeResultData
public class SimJsonCompeResultData
{

	public int questId;
	public int rankPoint;
	public int order;
	public int orderPoint;
	public int beforeHunterRank;
	public int beforeHunterPoint;
	public int beforeHunterPointNext;
	public int afterHunterRank;
	public int afterHunterPoint;
	public int afterHunterPointNext;
	/// <summary>
	/// Starts as an empty array. Deserialization replaces it with a new array built from the JSON
	/// list rather than appending to it.
	/// </summary>
	public SimJsonCompeEntryPlayerData[] playerResult = new SimJsonCompeEntryPlayerData[0];
	public string rank = string.Empty;
	public SimJsonRewardData[] rankupReward = new SimJsonRewardData[0];
	public SimJsonRewardData[] orderReward = new SimJsonRewardData[0];
	public SimJsonCompeEventResultData eventResult = new SimJsonCompeEventResultData();

}


/// json.SimJsonCompeResultData parser
public class SimJsonCompeResultDataSerializer
{
	/// 文字列化
	public static string Serialize(SimJsonCompeResultData __data)
	{
		// The fifteen keys written by SerializeJsonData are exactly the fifteen keys
		// DeserializeJsonReader reads by name.
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// reader から object 化 デフォルトのパーサ
	public static SimJsonCompeResultData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		// A field keeps its initializer value unless its key appears, so an absent key leaves 0,
		// an empty string or an empty array.
		SimJsonCompeResultData __data = new SimJsonCompeResultData();

		// Each pass reads one token. ObjectBegin is skipped, and ObjectEnd or EOF ends the object.
		// Any other token is taken as a key, and the matching case reads that key's value with
		// further GetToken calls.
		for(;;)
		{
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
			{
				continue;
			}
			if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
			{
				break;
			}
			if(__token.type == DRAROTEC.SysJsonToken.Type.EOF)
			{
				break;
			}
			// A key seen twice is handled twice, so the later value overwrites the earlier one.
			switch(__token.GetString())
			{
				case "playerResult":
				{
					System.Collections.Generic.List<SimJsonCompeEntryPlayerData> __list = new System.Collections.Generic.List<SimJsonCompeEntryPlayerData>();
					// The inner loop skips ArrayBegin and stops at ArrayEnd or EOF. Any other
					// token, such as an element's ObjectBegin, is consumed here, and the element
					// parser then reads that element's keys up to its ObjectEnd. For [ {..}, {..}
					// ] this yields two entries; for [] the first token after ArrayBegin is
					// ArrayEnd, so the array stays empty.
					for(;;)
					{
						DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
						if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if(__token2.type == DRAROTEC.SysJsonToken.Type.EOF)
						{
							break;
						}
						__list.Add(SimJsonCompeEntryPlayerDataSerializer.DeserializeJsonReader(__reader));
					}
					__data.playerResult = __list.ToArray();
					break;
				}
				case "questId":
				{
					// The value is read as a long and cast to int. In the default unchecked
					// context, a value outside the int range keeps only its low 32 bits, so
					// 4294967297 would become 1.
					__data.questId = (int)__reader.GetToken().GetLong();
					break;
				}
				case "rank":
				{
					__data.rank = __reader.GetToken().GetString();
					break;
				}
				case "rankPoint":
				{
					__data.rankPoint = (int)__reader.GetToken().GetLong();
					break;
				}
				case "order":
				{
					__data.order = (int)__reader.GetToken().GetLong();
					break;
				}
				case "orderPoint":
				{
					__data.orderPoint = (int)__reader.GetToken().GetLong();
					break;
				}
				case "beforeHunterRank":
				{
					__data.beforeHunterRank = (int)__reader.GetToken().GetLong();
					break;
				}
				case "beforeHunterPoint":
				{
					__data.beforeHunterPoint = (int)__reader.GetToken().GetLong();
					break;
				}
				case "beforeHunterPointNext":
				{
					__data.beforeHunterPointNext = (int)__reader.GetToken().GetLong();
					break;
				}
				case "afterHunterRank":
				{
					__data.afterHunterRank = (int)__reader.GetToken().GetLong();
					break;
				}
				case "afterHunterPoint":
				{
					__data.afterHunterPoint = (int)__reader.GetToken().GetLong();
					break;
				}
				case "afterHunterPointNext":
				{
					__data.afterHunterPointNext = (int)__reader.GetToken().GetLong();
					break;
				}
				case "rankupReward":
				{
					System.Collections.Generic.List<SimJsonRewardData> __list = new System.Collections.Generic.List<SimJsonRewardData>();
					for(;;)
					{
						DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
						if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if(__token2.type == DRAROTEC.SysJsonToken.Type.EOF)
						{
							break;
						}
						__list.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
					}
					__data.rankupReward = __list.ToArray();
					break;
				}
				case "orderReward":
				{
					System.Collections.Generic.List<SimJsonRewardData> __list = new System.Collections.Generic.List<SimJsonRewardData>();
					for(;;)
					{
						DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
						if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if(__token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if(__token2.type == DRAROTEC.SysJsonToken.Type.EOF)
						{
							break;
						}
						__list.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
					}
					__data.orderReward = __list.ToArray();
					break;
				}
				case "eventResult":
				{
					// The nested parser continues on the same reader and returns after its
					// object's ObjectEnd, which leaves the reader at this object's next key.
					__data.eventResult = SimJsonCompeEventResultDataSerializer.DeserializeJsonReader(__reader);
					break;
				}
				default:
				{
					// An unknown key goes to CheckOptionParams along with this class name and the
					// reader, and its value is not stored on __data.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeResultData", __token.GetString(), __reader);
					break;
				}
			}
		}

		return __data;
	}

	/// data から SysJsonData 化
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeResultData __data)
	{
		// Keys are written in a fixed order that differs from the field order. Each list element
		// is added through its element type's Serialize, and an empty array adds no elements.
		DRAROTEC.SysJsonData __object = DRAROTEC.SysJsonData.CreateDictionary();
		foreach(var __element in __data.playerResult)
		{
			__object["playerResult"].Add(SimJsonCompeEntryPlayerDataSerializer.Serialize(__element));
		}
		__object["questId"] = __data.questId;
		__object["rank"] = __data.rank;
		__object["rankPoint"] = __data.rankPoint;
		__object["order"] = __data.order;
		__object["orderPoint"] = __data.orderPoint;
		__object["beforeHunterRank"] = __data.beforeHunterRank;
		__object["beforeHunterPoint"] = __data.beforeHunterPoint;
		__object["beforeHunterPointNext"] = __data.beforeHunterPointNext;
		__object["afterHunterRank"] = __data.afterHunterRank;
		__object["afterHunterPoint"] = __data.afterHunterPoint;
		__object["afterHunterPointNext"] = __data.afterHunterPointNext;
		foreach(var __element in __data.rankupReward)
		{
			__object["rankupReward"].Add(SimJsonRewardDataSerializer.Serialize(__element));
		}
		foreach(var __element in __data.orderReward)
		{
			__object["orderReward"].Add(SimJsonRewardDataSerializer.Serialize(__element));
		}
		// eventResult is written on every call, since the field starts as a new object.
		__object["eventResult"] = SimJsonCompeEventResultDataSerializer.Serialize(__data.eventResult);

		return __object;
	}

} // class SimJsonCompeResultDataSerializer


#pragma warning restore 219, 414
}
