/*
 * Converts SimJsonQuestMultiBattleStart to and from the SysJson types. DeserializeJsonReader reads
 * key tokens one at a time and fills a new object, reading one value token per known key.
 * SerializeJsonData writes the same seven keys into a dictionary, and Serialize renders it as a
 * string.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
#pragma warning disable 219 // 代入されたけど使用されない警告を無視

namespace Simulation {
	public class SimJsonQuestMultiBattleStartSerializer {
		public static string Serialize(SimJsonQuestMultiBattleStart __data)
		{
			return SerializeJsonData (__data).ToString (true, true);
		}
		static Dictionary<string,int> keyIndices;
		public static SimJsonQuestMultiBattleStart DeserializeJsonReader(SysJsonReader __reader)
		{
			// Keys missing from the input keep the class defaults ("" and 0). A repeated key keeps
			// its last value, since each occurrence overwrites the field.
			SimJsonQuestMultiBattleStart data__ = new SimJsonQuestMultiBattleStart();
			while (true) {
				var __nextToken = __reader.GetToken();

				if(__nextToken.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}

				// ObjectEnd and End both stop the loop, so the object filled so far is returned
				// either way.
				if (__nextToken.type == SysJsonToken.Type.ObjectEnd) {
					break;
				}

				if (__nextToken.type == SysJsonToken.Type.End) {
					break;
				}

				switch(__nextToken.GetString())
				{
				case "res":
					{
						var __result = __reader.GetToken();
						data__.res = (int)(__result.GetLong());
					}
					break;
				case "msg":
					{
						var __result = __reader.GetToken();
						data__.msg = (__result.GetString());
					}
					break;
				case "stat":
					{
						var __result = __reader.GetToken();
						data__.stat = (int)(__result.GetLong());
					}
					break;
				case "msHost":
					{
						var __result = __reader.GetToken();
						data__.msHost = (__result.GetString());
					}
					break;
				case "msPort":
					{
						var __result = __reader.GetToken();
						// msPort, like the other numbers, is read as long and cast to int. Under
						// C#'s default unchecked cast, 4294967297 would become 1.
						data__.msPort = (int)(__result.GetLong());
					}
					break;
				case "superMulti":
					{
						var __result = __reader.GetToken();
						data__.superMulti = (int)(__result.GetLong());
					}
					break;
				case "superMultiMessage":
					{
						var __result = __reader.GetToken();
						data__.superMultiMessage = (__result.GetString());
					}
					break;
				default:
					// Any other key goes to SysJsonUtil.CheckOptionParams with the type name, the
					// key and the reader.
					SysJsonUtil.CheckOptionParams("SimJsonQuestMultiBattleStart", __nextToken.GetString(), __reader);
					break;
				}
			}
			return data__;
		}

		public static SysJsonData SerializeJsonData(SimJsonQuestMultiBattleStart __data)
		{
			SysJsonData json__ = SysJsonData.CreateDictionary();
			json__ ["res"] = (SysJsonData)((long)(__data.res));
			json__ ["msg"] = (SysJsonData)(__data.msg);
			json__ ["stat"] = (SysJsonData)((long)(__data.stat));
			json__ ["msHost"] = (SysJsonData)(__data.msHost);
			json__ ["msPort"] = (SysJsonData)((long)(__data.msPort));
			json__ ["superMulti"] = (SysJsonData)((long)(__data.superMulti));
			json__ ["superMultiMessage"] = (SysJsonData)(__data.superMultiMessage);
			return json__;
		}

	}

} // end namespace Simulation
