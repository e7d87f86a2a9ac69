/*
 * Reads and writes SimJsonBlacklistInfo as JSON. DeserializeJsonReader walks the keys of one
 * object on the shared reader, and builds black_list by handing that reader to
 * SimJsonPlayerDataSerializer for each element. SerializeJsonData writes the same four keys, and
 * Serialize returns text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonBlacklistInfoSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;

		public static string Serialize(SimJsonBlacklistInfo __data)
		{
			return SimJsonBlacklistInfoSerializer.SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonBlacklistInfo DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonBlacklistInfo simJsonBlacklistInfo = new SimJsonBlacklistInfo();
			SysJsonToken sysJsonToken;
			// The loop tolerates a missing ObjectBegin and stops at ObjectEnd or EOF, so a
			// truncated body gives the fields parsed so far, with defaults for the rest.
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
					simJsonBlacklistInfo.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					simJsonBlacklistInfo.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					simJsonBlacklistInfo.stat = (int)__reader.GetToken().GetLong();
					break;
				case "black_list":
				{
					List<SimJsonPlayerData> list = new List<SimJsonPlayerData>();
					while (true)
					{
						// The consumed token is each element's opening brace, and
						// SimJsonPlayerDataSerializer continues from the first key. An empty []
						// leaves black_list at length zero.
						SysJsonToken itemToken = __reader.GetToken();
						if (itemToken.type == SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if (itemToken.type == SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if (itemToken.type == SysJsonToken.Type.EOF)
						{
							break;
						}
						list.Add(SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader));
					}
					simJsonBlacklistInfo.black_list = list.ToArray();
					break;
				}
				default:
					SysJsonUtil.CheckOptionParams("SimJsonBlacklistInfo", sysJsonToken.GetString(), __reader);
					break;
				}
			}
			return simJsonBlacklistInfo;
		}

		public static SysJsonData SerializeJsonData(SimJsonBlacklistInfo __data)
		{
			SysJsonData sysJsonData = SysJsonData.CreateDictionary();
			sysJsonData["res"] = (long)__data.res;
			sysJsonData["msg"] = __data.msg;
			sysJsonData["stat"] = (long)__data.stat;
			SimJsonPlayerData[] black_list = __data.black_list;
			for (int i = 0; i < black_list.Length; i++)
			{
				SimJsonPlayerData token = black_list[i];
				// Each player is added as its Serialize text; an empty list adds nothing.
				sysJsonData["black_list"].Add(SimJsonPlayerDataSerializer.Serialize(token));
			}
			return sysJsonData;
		}
	}
}
