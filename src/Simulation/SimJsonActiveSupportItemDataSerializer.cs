/*
 * Converts a SimJsonActiveSupportItemData record to and from DRAROTEC JSON, using the same
 * key-by-key reader loop and dictionary builder as the other records.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonActiveSupportItemDataSerializer
	{
		public static string Serialize(SimJsonActiveSupportItemData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Fills a new instance key by key until the object closes; a repeated key overwrites the
		/// earlier value.
		/// </summary>
		public static SimJsonActiveSupportItemData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonActiveSupportItemData __data = new SimJsonActiveSupportItemData();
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
				case "itemId":
					__data.itemId = (int)__reader.GetToken().GetLong();
					break;
				case "limitTime":
					// limitTime is the one field kept as long, so it skips the narrowing cast the
					// other numbers get and can hold values beyond int range.
					__data.limitTime = __reader.GetToken().GetLong();
					break;
				case "limitNum":
					__data.limitNum = (int)__reader.GetToken().GetLong();
					break;
				case "message":
					__data.message = __reader.GetToken().GetString();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonActiveSupportItemData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonActiveSupportItemData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["itemId"] = (long)__data.itemId;
			// Written without a cast because limitTime is already long, while itemId and limitNum
			// widen from int.
			json["limitTime"] = __data.limitTime;
			json["limitNum"] = (long)__data.limitNum;
			json["message"] = __data.message;
			return json;
		}
	}
}
