/*
 * Converts SimJsonEndTutorial to and from JSON. DeserializeJsonReader consumes key and value token
 * pairs into a default object until it sees ObjectEnd or End. SerializeJsonData writes res, msg,
 * stat and nextTutorialId into a new dictionary, and Serialize renders that dictionary as text.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonEndTutorialSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;
		public static string Serialize(SimJsonEndTutorial __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonEndTutorial DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonEndTutorial simJsonEndTutorial = new SimJsonEndTutorial();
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
					simJsonEndTutorial.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					simJsonEndTutorial.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					simJsonEndTutorial.stat = (int)__reader.GetToken().GetLong();
					break;
				case "nextTutorialId":
					// nextTutorialId stays 0 when the key is missing, because the object starts
					// from defaults.
					simJsonEndTutorial.nextTutorialId = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Unknown keys go to CheckOptionParams together with the type name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonEndTutorial", token.GetString(), __reader);
					break;
				}
			}
			return simJsonEndTutorial;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonEndTutorial __data)
		{
			DRAROTEC.SysJsonData sysJsonData = DRAROTEC.SysJsonData.CreateDictionary();
			sysJsonData["res"] = __data.res;
			sysJsonData["msg"] = __data.msg;
			sysJsonData["stat"] = __data.stat;
			sysJsonData["nextTutorialId"] = __data.nextTutorialId;
			return sysJsonData;
		}
	}
}
