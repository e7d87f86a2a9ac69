/*
 * Converts SimJsonDegreeRead to and from JSON. DeserializeJsonReader skips ObjectBegin tokens,
 * reads each other token as a key followed by its value, and stops at ObjectEnd or End.
 * SerializeJsonData writes res, msg and stat into a new dictionary, and Serialize turns it into
 * text.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonDegreeReadSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;
		public static string Serialize(SimJsonDegreeRead __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonDegreeRead DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonDegreeRead simJsonDegreeRead = new SimJsonDegreeRead();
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
					// A duplicate res key overwrites the earlier value; res and stat are cast from
					// long to int.
					simJsonDegreeRead.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					simJsonDegreeRead.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					simJsonDegreeRead.stat = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonDegreeRead", token.GetString(), __reader);
					break;
				}
			}
			// If the input ends early with an End token, the object is returned holding whatever
			// fields were read so far.
			return simJsonDegreeRead;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonDegreeRead __data)
		{
			DRAROTEC.SysJsonData sysJsonData = DRAROTEC.SysJsonData.CreateDictionary();
			sysJsonData["res"] = __data.res;
			sysJsonData["msg"] = __data.msg;
			sysJsonData["stat"] = __data.stat;
			return sysJsonData;
		}
	}
}
