/*
 * Describes an entry with an icon number, a title, detail text and an array of reward items,
 * together with its JSON conversion. The deserializer fills the array by reading elements until
 * the array closes and delegates each element to the reward item serializer. Serialization appends
 * each item under the reward key.
 */
using System;
using System.Collections.Generic;


namespace Simulation
{
	public class SimJsonGvGRewardData
	{
		public int iconId = 0;
		public string title = string.Empty;
		public string detail = string.Empty;
		public SimJsonRewardData[] reward = new SimJsonRewardData[0];

	}

	
	// Serializer.
	public class SimJsonGvGRewardDataSerializer
	{
		public static string Serialize(SimJsonGvGRewardData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonGvGRewardData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonGvGRewardData();
			for (;;)
			{
				var tk = __reader.GetToken();
				if (tk.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				else if (tk.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				else if (tk.type == DRAROTEC.SysJsonToken.Type.Error)
				{
					break;
				}

				switch (tk.GetString())
				{
					case "iconId":
						data.iconId = (int)__reader.GetToken().GetLong();
						break;
					case "title":
						data.title = __reader.GetToken().GetString();
						break;
					case "detail":
						data.detail = __reader.GetToken().GetString();
						break;
					case "reward":
						{
							var __list = new List<SimJsonRewardData>();
							// ArrayBegin is skipped, ArrayEnd or Error stops the loop, and any
							// other token, normally an element's ObjectBegin, triggers one nested
							// parse; [{..},{..}] gives two elements, and [] leaves reward as a
							// zero-length array.
							for (;;)
							{
								var elementToken = __reader.GetToken();
								if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.Error)
								{
									break;
								}
								
								__list.Add(SimJsonRewardDataSerializer.DeserializeJsonReader(__reader));
							}
							data.reward = __list.ToArray();
						}
						break;
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGvGRewardData", tk.GetString(), __reader);
						break;
				}
			}
			return data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGvGRewardData __data)
		{
			var result = DRAROTEC.SysJsonData.CreateDictionary();
			result["iconId"] = __data.iconId;
			result["title"] = __data.title;
			result["detail"] = __data.detail;
			// For an empty reward array this loop never touches the reward key, so the output
			// omits it and a later read keeps the default empty array.
			foreach (var __item in __data.reward)
			{
				result["reward"].Add(SimJsonRewardDataSerializer.SerializeJsonData(__item));
			}
			return result;
		}
 }
}
