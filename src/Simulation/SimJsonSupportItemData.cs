/*
 * Maps a two-integer record, itemId and itemNum, to and from JSON. DeserializeJsonReader fills a
 * fresh object key by key from a token reader, and keys missing from the input leave the field at
 * 0. SerializeJsonData builds a dictionary with both values widened to long, and Serialize renders
 * that dictionary as text.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonSupportItemData
	{
		public int itemId;
		public int itemNum;
	}

	public class SimJsonSupportItemDataSerializer
	{
		public static string Serialize(SimJsonSupportItemData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonSupportItemData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonSupportItemData __retval = new SimJsonSupportItemData();
			for(;;) {
				var __p = __reader.GetToken();
				if(__p.type == SysJsonToken.Type.ObjectBegin) continue;
				if(__p.type == SysJsonToken.Type.ObjectEnd) break;
				if(__p.type == SysJsonToken.Type.None) break;
				switch(__p.GetString()) {
				case "itemId":
					__retval.itemId = (System.Int32)__reader.GetToken().GetLong();
					break;
				case "itemNum":
					__retval.itemNum = (System.Int32)__reader.GetToken().GetLong();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonSupportItemData", __p.GetString(), __reader);
					break;
				}
			}
			return __retval;
		}

		/// <summary>
		/// Always writes both keys, including zero values.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonSupportItemData __data)
		{
			SysJsonData __retval = SysJsonData.CreateDictionary();
			__retval["itemId"] = (long)__data.itemId;
			__retval["itemNum"] = (long)__data.itemNum;
			return __retval;
		}
	}
}
