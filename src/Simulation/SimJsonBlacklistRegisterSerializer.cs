/*
 * Reads and writes SimJsonBlacklistRegister as JSON under the keys res, msg and stat.
 * DeserializeJsonReader fills these fields from the reader, SerializeJsonData writes them back,
 * and Serialize gives text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonBlacklistRegisterSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;

		public static string Serialize(SimJsonBlacklistRegister __data)
		{
			return SimJsonBlacklistRegisterSerializer.SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonBlacklistRegister DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonBlacklistRegister simJsonBlacklistRegister = new SimJsonBlacklistRegister();
			SysJsonToken sysJsonToken;
			// An optional ObjectBegin is skipped, and ObjectEnd or EOF ends the loop. Keys that
			// are not present keep res 0, stat 0 and an empty msg.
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
					// The long from GetLong is cast to int, so only its low 32 bits are kept.
					simJsonBlacklistRegister.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					simJsonBlacklistRegister.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					simJsonBlacklistRegister.stat = (int)__reader.GetToken().GetLong();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonBlacklistRegister", sysJsonToken.GetString(), __reader);
					break;
				}
			}
			return simJsonBlacklistRegister;
		}

		public static SysJsonData SerializeJsonData(SimJsonBlacklistRegister __data)
		{
			SysJsonData sysJsonData = SysJsonData.CreateDictionary();
			// Widened to long to match the GetLong read.
			sysJsonData["res"] = (long)__data.res;
			sysJsonData["msg"] = __data.msg;
			sysJsonData["stat"] = (long)__data.stat;
			return sysJsonData;
		}
	}
}
