/*
 * Converts the explore-list response to and from JSON. DeserializeJsonReader matches the status
 * keys and reads the list and result arrays element by element. Each element goes to
 * SimJsonExploreListDataSerializer or SimJsonExploreResultDataSerializer on the same reader.
 * SerializeJsonData writes the status fields and appends one entry per element, and Serialize
 * renders the whole node as text.
 */
namespace Simulation {
	/// <summary>フィールド探索一覧データ</summary>
	public class SimJsonExploreListSerializer
	{
		private static System.Collections.Generic.Dictionary<string, int> keyQuickSearchDict_;
		/// <summary>JSONへ変換</summary>
		public static string Serialize(SimJsonExploreList __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
	
		/// <summary>JSONから変換</summary>
		public static SimJsonExploreList DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			// Absent keys keep the defaults: zero codes, an empty message and empty arrays.
			SimJsonExploreList result = new SimJsonExploreList();
			while(true)
			{
				DRAROTEC.SysJsonToken token = __reader.GetToken();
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
	
				switch(token.GetString())
				{
				case "res":
					result.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					result.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					result.stat = (int)__reader.GetToken().GetLong();
					break;
				case "list":
					// Collects entries until ArrayEnd, skipping ArrayBegin. A null value for list
					// yields an empty array.
					System.Collections.Generic.List<SimJsonExploreListData> __listList = new System.Collections.Generic.List<SimJsonExploreListData>();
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
						// The element's first token has already been read, so the nested reader
						// continues from its keys to its ObjectEnd.
						__listList.Add(SimJsonExploreListDataSerializer.DeserializeJsonReader(__reader));
					}
					result.list = __listList.ToArray();
					break;
				case "result":
					// Result records are read with the same loop. A response without this key
					// keeps the empty array.
					System.Collections.Generic.List<SimJsonExploreResultData> __resultList = new System.Collections.Generic.List<SimJsonExploreResultData>();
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
						__resultList.Add(SimJsonExploreResultDataSerializer.DeserializeJsonReader(__reader));
					}
					result.result = __resultList.ToArray();
					break;
				default:
					// Any other key goes to CheckOptionParams with this type's name and the
					// reader.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonExploreList", token.GetString(), __reader);
					break;
				}
			}
			return result;
		}
	
	
		/// <summary>JsonDataへ変換</summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonExploreList __data)
		{
			DRAROTEC.SysJsonData result = DRAROTEC.SysJsonData.CreateDictionary();
			result["res"] = __data.res;
			result["msg"] = __data.msg;
			result["stat"] = __data.stat;
			foreach(SimJsonExploreListData __value in __data.list)
			{
				// Each entry is appended as the text returned by the element serializer's
				// Serialize, not as a nested node. The result records below are appended the same
				// way.
				result["list"].Add(SimJsonExploreListDataSerializer.Serialize(__value));
			}
			foreach(SimJsonExploreResultData __value in __data.result)
			{
				result["result"].Add(SimJsonExploreResultDataSerializer.Serialize(__value));
			}
			return result;
		}
	}
}
