/*
 * Models the response to a solo competition battle setup and parses or writes it as JSON. It
 * carries res, stat and msg, which the request class reads as result code, status and error text.
 * It also carries one battle parameter object, lists of players, monster sets and entry players, a
 * background texture name, and cp. DeserializeJsonReader reads keys in any order from one
 * SysJsonReader and delegates nested objects and list elements to their own serializers on the
 * same reader. SerializeJsonData writes the same nine keys back into a dictionary node.
 */
namespace Simulation
{
// !! コードは自動生成されます 編集しないでください !!


#pragma warning disable 219, 414


/// json.SimJsonCompeSoloBattleParameter
public class SimJsonCompeSoloBattleParameter
{

	/// <summary>
	/// Once a response is stored, res, stat and msg are returned by the request's GetResCode,
	/// GetResStatus and GetErrorMessage.
	/// </summary>
	public int res;
	public int stat;
	public int cp;
	public string msg = string.Empty;
	/// <summary>
	/// Starts as a new object, so a response without this key still yields a non-null
	/// battleParameter.
	/// </summary>
	public SimJsonBattleParameterData battleParameter = new SimJsonBattleParameterData();
	public SimJsonBattlePlayerData[] battlePlayer = new SimJsonBattlePlayerData[0];
	public SimJsonBattleMonsterSet[] battleMonsterSet = new SimJsonBattleMonsterSet[0];
	public string bgTexture = string.Empty;
	public SimJsonCompeEntryPlayerData[] entryPlayer = new SimJsonCompeEntryPlayerData[0];

}


/// json.SimJsonCompeSoloBattleParameter parser
public class SimJsonCompeSoloBattleParameterSerializer
{
	/// 文字列化
	public static string Serialize(SimJsonCompeSoloBattleParameter __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}

	/// reader から object 化 デフォルトのパーサ
	public static SimJsonCompeSoloBattleParameter DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		// Any key missing from the JSON leaves its field at the initial value.
		SimJsonCompeSoloBattleParameter __data = new SimJsonCompeSoloBattleParameter();

		// ObjectBegin is skipped and ObjectEnd or EOF stops; any other token is read as a key.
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
			switch(__token.GetString())
			{
				case "res":
				{
					__data.res = (int)__reader.GetToken().GetLong();
					break;
				}
				case "msg":
				{
					__data.msg = __reader.GetToken().GetString();
					break;
				}
				case "stat":
				{
					__data.stat = (int)__reader.GetToken().GetLong();
					break;
				}
				case "battleParameter":
				{
					// The nested parser reads from the reader's current position, skips the
					// value's ObjectBegin and returns after its ObjectEnd.
					__data.battleParameter = SimJsonBattleParameterDataSerializer.DeserializeJsonReader(__reader);
					break;
				}
				case "battlePlayer":
				{
					System.Collections.Generic.List<SimJsonBattlePlayerData> __list = new System.Collections.Generic.List<SimJsonBattlePlayerData>();
					// For battlePlayer: [ {...}, {...}, {...} ], the loop consumes three
					// ObjectBegin tokens, each followed by a nested parse, then stops at ArrayEnd
					// with three entries.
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
						__list.Add(SimJsonBattlePlayerDataSerializer.DeserializeJsonReader(__reader));
					}
					__data.battlePlayer = __list.ToArray();
					break;
				}
				case "battleMonsterSet":
				{
					System.Collections.Generic.List<SimJsonBattleMonsterSet> __list = new System.Collections.Generic.List<SimJsonBattleMonsterSet>();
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
						__list.Add(SimJsonBattleMonsterSetSerializer.DeserializeJsonReader(__reader));
					}
					__data.battleMonsterSet = __list.ToArray();
					break;
				}
				case "bgTexture":
				{
					__data.bgTexture = __reader.GetToken().GetString();
					break;
				}
				case "cp":
				{
					// Read as a long and cast to int, like the other integer keys.
					__data.cp = (int)__reader.GetToken().GetLong();
					break;
				}
				case "entryPlayer":
				{
					System.Collections.Generic.List<SimJsonCompeEntryPlayerData> __list = new System.Collections.Generic.List<SimJsonCompeEntryPlayerData>();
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
					__data.entryPlayer = __list.ToArray();
					break;
				}
				default:
				{
					// A key not listed above goes to CheckOptionParams with this class name and is
					// not stored.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeSoloBattleParameter", __token.GetString(), __reader);
					break;
				}
			}
		}

		return __data;
	}

	/// data から SysJsonData 化
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeSoloBattleParameter __data)
	{
		// Scalars are written directly and lists element by element; the key order here has no
		// link to the order the parser accepts.
		DRAROTEC.SysJsonData __object = DRAROTEC.SysJsonData.CreateDictionary();
		__object["res"] = __data.res;
		__object["msg"] = __data.msg;
		__object["stat"] = __data.stat;
		__object["battleParameter"] = SimJsonBattleParameterDataSerializer.Serialize(__data.battleParameter);
		foreach(var __element in __data.battlePlayer)
		{
			__object["battlePlayer"].Add(SimJsonBattlePlayerDataSerializer.Serialize(__element));
		}
		foreach(var __element in __data.battleMonsterSet)
		{
			__object["battleMonsterSet"].Add(SimJsonBattleMonsterSetSerializer.Serialize(__element));
		}
		__object["bgTexture"] = __data.bgTexture;
		__object["cp"] = __data.cp;
		foreach(var __element in __data.entryPlayer)
		{
			__object["entryPlayer"].Add(SimJsonCompeEntryPlayerDataSerializer.Serialize(__element));
		}

		return __object;
	}

} // class SimJsonCompeSoloBattleParameterSerializer


#pragma warning restore 219, 414
}
