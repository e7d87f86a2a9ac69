/*
 * Converts a SimJsonLogin response (result fields, tutorial ids and an asset version string) to
 * and from DRAROTEC JSON. DeserializeJsonReader fills a new SimJsonLogin from a token stream, and
 * SerializeJsonData builds the dictionary that Serialize renders.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonLoginSerializer
	{
		public static string Serialize(SimJsonLogin __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonLogin DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonLogin simJsonLogin = new SimJsonLogin();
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
					simJsonLogin.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					simJsonLogin.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					simJsonLogin.stat = (int)__reader.GetToken().GetLong();
					break;
				case "nextTutorialId":
					simJsonLogin.nextTutorialId = (int)__reader.GetToken().GetLong();
					break;
				case "optTutorialIds":
					{
						// optTutorialIds is a flat int array: each token that is not a bracket is
						// itself the value, narrowed from long to int.
						List<int> list = new List<int>();
						while (true)
						{
							DRAROTEC.SysJsonToken elem = __reader.GetToken();
							if (elem.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							if (elem.type == DRAROTEC.SysJsonToken.Type.ArrayEnd || elem.type == DRAROTEC.SysJsonToken.Type.End)
							{
								// End also stops this loop, so input that runs out inside the
								// array keeps the ids read so far.
								break;
							}
							list.Add((int)elem.GetLong());
						}
						simJsonLogin.optTutorialIds = list.ToArray();
					}
					break;
				case "assetVersion":
					simJsonLogin.assetVersion = __reader.GetToken().GetString();
					break;
				default:
					// Unknown keys are reported to CheckOptionParams under the name SimJsonLogin.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonLogin", token.GetString(), __reader);
					break;
				}
			}
			return simJsonLogin;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonLogin __data)
		{
			DRAROTEC.SysJsonData sysJsonData = DRAROTEC.SysJsonData.CreateDictionary();
			sysJsonData["res"] = __data.res;
			sysJsonData["msg"] = __data.msg;
			sysJsonData["stat"] = __data.stat;
			sysJsonData["nextTutorialId"] = __data.nextTutorialId;
			// Each id is cast to long and then explicitly to SysJsonData before Add. An empty
			// array writes nothing under optTutorialIds, and a null one makes the foreach throw.
			foreach (int __v in __data.optTutorialIds)
			{
				sysJsonData["optTutorialIds"].Add((DRAROTEC.SysJsonData)((long)__v));
			}
			sysJsonData["assetVersion"] = __data.assetVersion;
			return sysJsonData;
		}
	}
}
