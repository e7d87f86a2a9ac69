/*
 * Converts SimJsonBlacklistRemove to and from JSON under the keys res, msg and stat.
 * DeserializeJsonReader sets these fields from reader tokens, SerializeJsonData writes them into a
 * dictionary node, and Serialize returns the node's text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonBlacklistRemoveSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;

		public static string Serialize(SimJsonBlacklistRemove __data)
		{
			return SimJsonBlacklistRemoveSerializer.SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonBlacklistRemove DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonBlacklistRemove simJsonBlacklistRemove = new SimJsonBlacklistRemove();
			SysJsonToken sysJsonToken;
			// The loop accepts input with or without a leading ObjectBegin and ends at ObjectEnd
			// or EOF. Absent keys leave res 0, stat 0 and an empty msg.
			while (true)
			{
				sysJsonToken = __reader.GetToken();
				if (sysJsonToken.type == SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if (sysJsonToken.type == SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if (sysJsonToken.type == SysJsonToken.Type.EOF)
				{
					break;
				}
				switch (sysJsonToken.GetString())
				{
				case "res":
					// Numbers come in as long and are cast to int, which drops the high 32 bits.
					simJsonBlacklistRemove.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					simJsonBlacklistRemove.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					simJsonBlacklistRemove.stat = (int)__reader.GetToken().GetLong();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonBlacklistRemove", sysJsonToken.GetString(), __reader);
					break;
				}
			}
			return simJsonBlacklistRemove;
		}

		public static SysJsonData SerializeJsonData(SimJsonBlacklistRemove __data)
		{
			SysJsonData sysJsonData = SysJsonData.CreateDictionary();
			// The int-to-long widening here pairs with GetLong on read.
			sysJsonData["res"] = (long)__data.res;
			sysJsonData["msg"] = __data.msg;
			sysJsonData["stat"] = (long)__data.stat;
			return sysJsonData;
		}
	}
}
