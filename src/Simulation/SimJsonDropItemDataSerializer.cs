/*
 * Converts the three integer fields of SimJsonDropItemData to and from JSON. DeserializeJsonReader
 * reads key tokens and the value tokens after them into a default object until ObjectEnd or End.
 * SerializeJsonData writes itemId, itemNum and itemParameter into a new dictionary, and Serialize
 * renders it as text.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonDropItemDataSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;
		public static string Serialize(SimJsonDropItemData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonDropItemData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonDropItemData simJsonDropItemData = new SimJsonDropItemData();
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
					// Each value comes in as a long and is cast to int; in an unchecked context
					// 4294967297 becomes 1.
					simJsonDropItemData.itemId = (int)__reader.GetToken().GetLong();
					break;
				case "itemNum":
					simJsonDropItemData.itemNum = (int)__reader.GetToken().GetLong();
					break;
				case "itemParameter":
					simJsonDropItemData.itemParameter = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonDropItemData", token.GetString(), __reader);
					break;
				}
			}
			return simJsonDropItemData;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonDropItemData __data)
		{
			DRAROTEC.SysJsonData sysJsonData = DRAROTEC.SysJsonData.CreateDictionary();
			// A null __data throws NullReferenceException here.
			sysJsonData["itemId"] = __data.itemId;
			sysJsonData["itemNum"] = __data.itemNum;
			sysJsonData["itemParameter"] = __data.itemParameter;
			return sysJsonData;
		}
	}
}
