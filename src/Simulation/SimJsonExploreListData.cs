/*
 * Defines one explore-list entry and its JSON converter. The converter reads the entry's keys from
 * a shared token reader until the object closes. It writes the same seven fields back as a flat
 * dictionary node, which Serialize turns into text.
 */
namespace Simulation {
	/// <summary>フィールド探索一覧データ</summary>
	public class SimJsonExploreListData
	{
		public int			exploreId;
		public int			bannerId;
		public int			frameId;
		public bool			isExploring;
		public int			returnTime;
		/// <summary>
		/// Both strings start empty, so an entry read without title or limit keys never holds null.
		/// </summary>
		public string		title = string.Empty;
		public string		limit = string.Empty;
	}

	/// <summary>フィールド探索一覧データ</summary>
	public class SimJsonExploreListDataSerializer
	{
		private static System.Collections.Generic.Dictionary<string, int> keyQuickSearchDict_;
		/// <summary>JSONへ変換</summary>
		public static string Serialize(SimJsonExploreListData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
	
		/// <summary>JSONから変換</summary>
		public static SimJsonExploreListData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			// Keys that never appear leave the defaults: ids and returnTime at 0 and isExploring
			// false.
			SimJsonExploreListData result = new SimJsonExploreListData();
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
	
				// Each matched key consumes one more token as its value. Integers arrive as long
				// and are narrowed to int.
				switch(token.GetString())
				{
				case "exploreId":
					result.exploreId = (int)__reader.GetToken().GetLong();
					break;
				case "bannerId":
					result.bannerId = (int)__reader.GetToken().GetLong();
					break;
				case "frameId":
					result.frameId = (int)__reader.GetToken().GetLong();
					break;
				case "title":
					result.title = __reader.GetToken().GetString();
					break;
				case "limit":
					result.limit = __reader.GetToken().GetString();
					break;
				case "isExploring":
					result.isExploring = __reader.GetToken().GetBool();
					break;
				case "returnTime":
					result.returnTime = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Keys not listed above go to CheckOptionParams with this type's name and the
					// reader.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonExploreListData", token.GetString(), __reader);
					break;
				}
			}
			return result;
		}
	
	
		/// <summary>JsonDataへ変換</summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonExploreListData __data)
		{
			// Writes the same seven keys the reader matches, one value each, with no nesting.
			DRAROTEC.SysJsonData result = DRAROTEC.SysJsonData.CreateDictionary();
			result["exploreId"] = __data.exploreId;
			result["bannerId"] = __data.bannerId;
			result["frameId"] = __data.frameId;
			result["title"] = __data.title;
			result["limit"] = __data.limit;
			result["isExploring"] = __data.isExploring;
			result["returnTime"] = __data.returnTime;
			return result;
		}
	}
}
