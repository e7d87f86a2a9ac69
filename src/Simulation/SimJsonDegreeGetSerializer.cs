/*
 * Converts SimJsonDegreeGet, a res, msg and stat triple, to and from JSON. DeserializeJsonReader
 * reads tokens as key and value pairs into a default object and stops at ObjectEnd or End.
 * SerializeJsonData builds a dictionary of the same three keys, which Serialize renders as text.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonDegreeGetSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;
		public static string Serialize(SimJsonDegreeGet __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonDegreeGet DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonDegreeGet simJsonDegreeGet = new SimJsonDegreeGet();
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
				// Each remaining token is taken as a key, and its value is the next token, read
				// inside the matching case.
				switch (token.GetString())
				{
				case "res":
					simJsonDegreeGet.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					simJsonDegreeGet.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					simJsonDegreeGet.stat = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Unknown keys go to CheckOptionParams rather than being consumed here.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonDegreeGet", token.GetString(), __reader);
					break;
				}
			}
			return simJsonDegreeGet;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonDegreeGet __data)
		{
			DRAROTEC.SysJsonData sysJsonData = DRAROTEC.SysJsonData.CreateDictionary();
			sysJsonData["res"] = __data.res;
			sysJsonData["msg"] = __data.msg;
			sysJsonData["stat"] = __data.stat;
			return sysJsonData;
		}
	}
}
