/*
 * Converts a type whose only field is rate, an array of floats. Reading gathers numeric tokens
 * from the array and narrows each one to float. Writing appends each value, widened to double,
 * under "rate".
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMonsterSkillLvupDataSerializer
	{
		public static string Serialize(SimJsonMonsterSkillLvupData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonMonsterSkillLvupData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMonsterSkillLvupData __data = new SimJsonMonsterSkillLvupData();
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
				case "rate":
					{
						// Values are collected in stream order, so rate[0] is the first number in
						// the JSON array.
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
							// Each element is a scalar sub-token, narrowed from double to float.
							// For example, 1.5 survives exactly, while 0.1 becomes the nearest
							// float.
							__list.Add((float)subToken.GetDouble());
						}
						__data.rate = __list.ToArray();
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterSkillLvupData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterSkillLvupData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			// Each float is widened back to double before it is appended, and array order is kept.
			foreach (float v in __data.rate)
			{
				json["rate"].Add((double)v);
			}
			return json;
		}
	}
}
