/*
 * Converts a SimJsonMenuLimitData record (menuId and releaseMissionNo) to and from DRAROTEC JSON,
 * using the shared key-by-key reader loop and dictionary builder.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMenuLimitDataSerializer
	{
		public static string Serialize(SimJsonMenuLimitData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Both fields arrive as long and are narrowed to int. A missing key leaves its field as
		/// the new instance starts it, and a repeated key keeps the last value.
		/// </summary>
		public static SimJsonMenuLimitData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMenuLimitData __data = new SimJsonMenuLimitData();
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
				case "menuId":
					__data.menuId = (int)__reader.GetToken().GetLong();
					break;
				case "releaseMissionNo":
					__data.releaseMissionNo = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMenuLimitData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMenuLimitData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			// Both fields are always written, so they are kept in the output even when zero.
			json["menuId"] = __data.menuId;
			json["releaseMissionNo"] = __data.releaseMissionNo;
			return json;
		}
	}
}
