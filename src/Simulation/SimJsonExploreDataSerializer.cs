/*
 * Converts SimJsonExploreData to and from JSON with the DRAROTEC JSON types. DeserializeJsonReader
 * pulls tokens from a shared reader. It matches each key string and reads the value from the next
 * token. It hands each element of the monsters array to SimJsonExploreMonsterDataSerializer on the
 * same reader, so the reader's position carries across both. SerializeJsonData builds a dictionary
 * node field by field and nests one node per monster.
 */
namespace Simulation {
	/// <summary>フィールド探索データ詳細</summary>
	public class SimJsonExploreDataSerializer
	{
		private static System.Collections.Generic.Dictionary<string, int> keyQuickSearchDict_;
		/// <summary>JSONへ変換</summary>
		public static string Serialize(SimJsonExploreData __data)
		{
			// Delegates to SerializeJsonData; the two flags are passed straight to the DRAROTEC text
			// writer.
			return SerializeJsonData(__data).ToString(true, true);
		}
	
		/// <summary>JSONから変換</summary>
		public static SimJsonExploreData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			// Starts from a default object, so any key absent from the input keeps its default
			// value.
			SimJsonExploreData result = new SimJsonExploreData();
			while(true)
			{
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				// ObjectBegin tokens are skipped and ObjectEnd stops the loop. A Null token in
				// place of the whole object also stops it at once and returns the defaults.
				if(token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				else if(token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				else if(token.type == DRAROTEC.SysJsonToken.Type.Null)
				{
					break;
				}
	
				// Any other token is taken as a key. The matching case consumes exactly one more
				// token as a scalar value, which keeps keys and values paired and lets keys come
				// in any order.
				switch(token.GetString())
				{
				case "exploreId":
					// Integer values arrive as long and are narrowed to int. In the default
					// unchecked context, a value outside the int range wraps rather than throwing.
					result.exploreId = (int)__reader.GetToken().GetLong();
					break;
				case "title":
					result.title = __reader.GetToken().GetString();
					break;
				case "needTime":
					result.needTime = __reader.GetToken().GetString();
					break;
				case "monsterMax":
					result.monsterMax = (int)__reader.GetToken().GetLong();
					break;
				case "successRate":
					// Builds the float array token by token. For "successRate": [0.5, 0.25],
					// ArrayBegin is skipped, 0.5 and 0.25 are read with GetDouble and cast to
					// float, and ArrayEnd stops the loop. A bare null gives an empty array, not
					// null.
					System.Collections.Generic.List<float> __successRateList = new System.Collections.Generic.List<float>();
					while(true)
					{
						DRAROTEC.SysJsonToken elementToken = __reader.GetToken();
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						else if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						else if(elementToken.type == DRAROTEC.SysJsonToken.Type.Null)
						{
							break;
						}
						__successRateList.Add((float)elementToken.GetDouble());
					}
					result.successRate = __successRateList.ToArray();
					break;
				case "monsters":
					System.Collections.Generic.List<SimJsonExploreMonsterData> __monsterList = new System.Collections.Generic.List<SimJsonExploreMonsterData>();
					while(true)
					{
						DRAROTEC.SysJsonToken elementToken = __reader.GetToken();
						if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						else if(elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						else if(elementToken.type == DRAROTEC.SysJsonToken.Type.Null)
						{
							break;
						}
						// The element's opening token has already been consumed here. The nested
						// reader skips ObjectBegin anyway, so it resumes from the element's first
						// key and reads up to that element's ObjectEnd.
						__monsterList.Add(SimJsonExploreMonsterDataSerializer.DeserializeJsonReader(__reader));
					}
					result.monsters = __monsterList.ToArray();
					break;
				case "isExploring":
					result.isExploring = __reader.GetToken().GetBool();
					break;
				case "returnTime":
					result.returnTime = (int)__reader.GetToken().GetLong();
					break;
				case "needItemId":
					result.needItemId = (int)__reader.GetToken().GetLong();
					break;
				case "needItemNum":
					result.needItemNum = (int)__reader.GetToken().GetLong();
					break;
				case "needItemOwnNum":
					result.needItemOwnNum = (int)__reader.GetToken().GetLong();
					break;
				case "returnItemId":
					result.returnItemId = (int)__reader.GetToken().GetLong();
					break;
				case "returnItemNum":
					result.returnItemNum = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Keys not listed above go to CheckOptionParams together with this type's name
					// and the reader.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonExploreData", token.GetString(), __reader);
					break;
				}
			}
			return result;
		}
	
	
		/// <summary>JsonDataへ変換</summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonExploreData __data)
		{
			DRAROTEC.SysJsonData result = DRAROTEC.SysJsonData.CreateDictionary();
			result["exploreId"] = __data.exploreId;
			result["title"] = __data.title;
			result["needTime"] = __data.needTime;
			result["monsterMax"] = __data.monsterMax;
			{
				double __value;
				for(int idx=0; idx<__data.successRate.Length; ++idx)
				{
					// Each float is widened to double before it is appended to the successRate
					// entry.
					__value = __data.successRate[idx];
					result["successRate"].Add(__value);
				}
			}
			foreach(SimJsonExploreMonsterData __value in __data.monsters)
			{
				// Each monster becomes its own nested dictionary node, which mirrors the nested
				// read above.
				result["monsters"].Add(SimJsonExploreMonsterDataSerializer.SerializeJsonData(__value));
			}
			result["isExploring"] = __data.isExploring;
			result["returnTime"] = __data.returnTime;
			result["needItemId"] = __data.needItemId;
			result["needItemNum"] = __data.needItemNum;
			result["needItemOwnNum"] = __data.needItemOwnNum;
			result["returnItemId"] = __data.returnItemId;
			result["returnItemNum"] = __data.returnItemNum;
			return result;
		}
	}
}
