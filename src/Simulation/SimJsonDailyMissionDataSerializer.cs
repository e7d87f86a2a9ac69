/*
 * Converts SimJsonDailyMissionData to and from JSON through the DRAROTEC reader and data types.
 * Serialize builds a dictionary tree with SerializeJsonData and renders it as text, while
 * DeserializeJsonReader pulls tokens one at a time into a fresh object. Each mission element goes
 * through SimJsonMissionDataSerializer in both directions, so the two serializers must agree on
 * the element layout.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonDailyMissionDataSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;
		public static string Serialize(SimJsonDailyMissionData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Keys missing from the input keep the defaults, time 0 and an empty mission array, and a
		/// repeated key overwrites the earlier value.
		/// </summary>
		public static SimJsonDailyMissionData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonDailyMissionData simJsonDailyMissionData = new SimJsonDailyMissionData();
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
				case "time":
					simJsonDailyMissionData.time = (int)__reader.GetToken().GetLong();
					break;
				case "mission":
					List<SimJsonMissionData> list = new List<SimJsonMissionData>();
					while (true)
					{
						// One token is read per element and dropped, so the element reader resumes
						// at the token after it; an input of [] yields an empty array.
						DRAROTEC.SysJsonToken elementToken = __reader.GetToken();
						if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if (elementToken.type == DRAROTEC.SysJsonToken.Type.End)
						{
							break;
						}
						list.Add(SimJsonMissionDataSerializer.DeserializeJsonReader(__reader));
					}
					simJsonDailyMissionData.mission = list.ToArray();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonDailyMissionData", token.GetString(), __reader);
					break;
				}
			}
			return simJsonDailyMissionData;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonDailyMissionData __data)
		{
			DRAROTEC.SysJsonData sysJsonData = DRAROTEC.SysJsonData.CreateDictionary();
			sysJsonData["time"] = __data.time;
			SimJsonMissionData[] array = __data.mission;
			for (int i = 0; i < array.Length; i++)
			{
				SimJsonMissionData data = array[i];
				// An empty array makes no Add call and leaves the "mission" key untouched; reading
				// that back still gives the empty default.
				sysJsonData["mission"].Add(SimJsonMissionDataSerializer.SerializeJsonData(data));
			}
			return sysJsonData;
		}
	}
}
