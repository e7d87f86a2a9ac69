/*
 * Converts SimJsonDebugUserNameRegist to and from JSON. DeserializeJsonReader starts from a
 * default object and reads key and value token pairs until ObjectEnd or End, so absent keys keep
 * res 0, msg empty and stat 0. SerializeJsonData writes res, msg and stat into a new dictionary,
 * which Serialize turns into text.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonDebugUserNameRegistSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;
		public static string Serialize(SimJsonDebugUserNameRegist __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonDebugUserNameRegist DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonDebugUserNameRegist simJsonDebugUserNameRegist = new SimJsonDebugUserNameRegist();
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
				case "res":
					simJsonDebugUserNameRegist.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					simJsonDebugUserNameRegist.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					simJsonDebugUserNameRegist.stat = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Any other key goes to CheckOptionParams together with this type's name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonDebugUserNameRegist", token.GetString(), __reader);
					break;
				}
			}
			return simJsonDebugUserNameRegist;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonDebugUserNameRegist __data)
		{
			// A null __data throws NullReferenceException at the first field read.
			DRAROTEC.SysJsonData sysJsonData = DRAROTEC.SysJsonData.CreateDictionary();
			sysJsonData["res"] = __data.res;
			sysJsonData["msg"] = __data.msg;
			sysJsonData["stat"] = __data.stat;
			return sysJsonData;
		}
	}
}
