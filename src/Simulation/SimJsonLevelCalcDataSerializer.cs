/*
 * Converts a SimJsonLevelCalcData record, an int growth value plus a float array, to and from
 * DRAROTEC JSON.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonLevelCalcDataSerializer
	{
		public static string Serialize(SimJsonLevelCalcData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonLevelCalcData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonLevelCalcData __data = new SimJsonLevelCalcData();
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
				case "growth":
					__data.growth = (int)__reader.GetToken().GetLong();
					break;
				// Elements here are bare numbers, so each token that is not ArrayBegin, ArrayEnd
				// or End is itself the value, and no nested reader is called.
				case "param":
					{
						List<float> __list = new List<float>();
						while (true)
						{
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if (subToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							if (subToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd || subToken.type == DRAROTEC.SysJsonToken.Type.End)
							{
								break;
							}
							// Each number is read as double and narrowed to float, so digits
							// beyond float precision are lost; an empty array yields a zero-length
							// array.
							__list.Add((float)subToken.GetDouble());
						}
						__data.param = __list.ToArray();
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonLevelCalcData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonLevelCalcData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["growth"] = (long)__data.growth;
			// Each float widens exactly to double. param must be non-null for the loop, and an
			// empty array writes nothing under its key.
			foreach (float v in __data.param)
			{
				json["param"].Add((double)v);
			}
			return json;
		}
	}
}
