/*
 * Converts SimJsonQuestMultiBattleParameter to and from the SysJson types. DeserializeJsonReader
 * fills a new object key by key from a token reader, and SerializeJsonData builds a dictionary of
 * the same five keys that Serialize renders as text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
#pragma warning disable 219 // 代入されたけど使用されない警告を無視

namespace Simulation {
	public class SimJsonQuestMultiBattleParameterSerializer {
		public static string Serialize(SimJsonQuestMultiBattleParameter __data)
		{
			return SerializeJsonData (__data).ToString (true, true);
		}
		static Dictionary<string,int> keyIndices;
		public static SimJsonQuestMultiBattleParameter DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonQuestMultiBattleParameter data__ = new SimJsonQuestMultiBattleParameter();
			while (true) {
				var __nextToken = __reader.GetToken();

				// The opening brace is skipped, not required. ObjectEnd or End stops the loop and
				// returns whatever has been filled, with absent keys left at their defaults.
				if(__nextToken.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}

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
						// Numbers arrive as long and are narrowed to int. In C#'s default
						// unchecked context a value outside int range keeps only its low 32 bits,
						// so 4294967297 would be stored as 1.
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
				case "battleParameter":
					{
						// The nested serializer gets the same reader and continues from the token
						// right after this key.
						data__.battleParameter = SimJsonBattleParameterDataSerializer.DeserializeJsonReader(__reader);
					}
					break;
				case "cp":
					{
						var __result = __reader.GetToken();
						data__.cp = (int)(__result.GetLong());
					}
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonQuestMultiBattleParameter", __nextToken.GetString(), __reader);
					break;
				}
			}
			return data__;
		}

		public static SysJsonData SerializeJsonData(SimJsonQuestMultiBattleParameter __data)
		{
			SysJsonData json__ = SysJsonData.CreateDictionary();
			// Ints are widened to long before conversion, matching how they are read back with
			// GetLong.
			json__ ["res"] = (SysJsonData)((long)(__data.res));
			json__ ["msg"] = (SysJsonData)(__data.msg);
			json__ ["stat"] = (SysJsonData)((long)(__data.stat));
			json__ ["battleParameter"] = (SysJsonData)(SimJsonBattleParameterDataSerializer.Serialize(__data.battleParameter));
			json__ ["cp"] = (SysJsonData)((long)(__data.cp));
			return json__;
		}

	}

} // end namespace Simulation
