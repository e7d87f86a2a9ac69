/*
 * Converts a SimJsonLoginBonusRewardData entry (a day, a status and an array of SimJsonRewardData)
 * to and from DRAROTEC JSON, with each reward handled by SimJsonRewardDataSerializer on the same
 * reader.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonLoginBonusRewardDataSerializer
	{
		public static string Serialize(SimJsonLoginBonusRewardData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Stops at the entry's closing brace. day and status are narrowed from long to int, and an
		/// unknown key goes to CheckOptionParams.
		/// </summary>
		public static SimJsonLoginBonusRewardData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonLoginBonusRewardData __data = new SimJsonLoginBonusRewardData();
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
				case "day":
					__data.day = (int)__reader.GetToken().GetLong();
					break;
				case "status":
					__data.status = (int)__reader.GetToken().GetLong();
					break;
				case "rewards":
					{
						List<SimJsonRewardData> list = new List<SimJsonRewardData>();
						while (true)
						{
							DRAROTEC.SysJsonToken elem = __reader.GetToken();
							if (elem.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							if (elem.type == DRAROTEC.SysJsonToken.Type.ArrayEnd || elem.type == DRAROTEC.SysJsonToken.Type.End)
							{
								break;
							}
							// The reward deserializer reads one reward object and returns after
							// its closing brace, so this loop next sees either another element or
							// ArrayEnd.
							list.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
						}
						__data.rewards = list.ToArray();
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonLoginBonusRewardData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonLoginBonusRewardData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["day"] = __data.day;
			json["status"] = __data.status;
			// Rewards are added in array order, and rewards must be non-null for the foreach.
			foreach (SimJsonRewardData __v in __data.rewards)
			{
				json["rewards"].Add(SimJsonRewardDataSerializer.SerializeJsonData(__v));
			}
			return json;
		}
	}
}
