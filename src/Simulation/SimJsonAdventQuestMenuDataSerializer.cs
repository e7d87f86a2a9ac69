/*
 * Converts a SimJsonAdventQuestMenuData record (bannerId, title and pageId) to and from DRAROTEC
 * JSON, using the key-by-key reader loop and dictionary builder shared by the other records.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonAdventQuestMenuDataSerializer
	{
		public static string Serialize(SimJsonAdventQuestMenuData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// A key missing from the input leaves its field as the new instance starts it, and unknown
		/// keys go to CheckOptionParams.
		/// </summary>
		public static SimJsonAdventQuestMenuData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonAdventQuestMenuData __data = new SimJsonAdventQuestMenuData();
			while (true)
			{
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.End)
				{
					break;
				}
				switch (token.GetString())
				{
				case "bannerId":
					__data.bannerId = (int)__reader.GetToken().GetLong();
					break;
				case "title":
					__data.title = __reader.GetToken().GetString();
					break;
				case "pageId":
					// pageId arrives as long and is narrowed to int.
					__data.pageId = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonAdventQuestMenuData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonAdventQuestMenuData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			// Both ints widen to long before storing, mirroring the narrowing on read.
			json["bannerId"] = (long)__data.bannerId;
			json["title"] = __data.title;
			json["pageId"] = (long)__data.pageId;
			return json;
		}
	}
}
