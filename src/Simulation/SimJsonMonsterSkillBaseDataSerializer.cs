/*
 * Converts a monster skill definition: an id, a full and a short name, a max value, and a data
 * array of per-level entries. The scalar keys are read directly. The data array is read by an
 * inner loop that hands each element to SimJsonMonsterSkillLevelDataSerializer on the same reader.
 * Writing mirrors this and serializes every level entry into the "data" array.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMonsterSkillBaseDataSerializer
	{
		public static string Serialize(SimJsonMonsterSkillBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonMonsterSkillBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMonsterSkillBaseData __data = new SimJsonMonsterSkillBaseData();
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
				case "id":
					__data.id = (int)__reader.GetToken().GetLong();
					break;
				case "name":
					__data.name = __reader.GetToken().GetString();
					break;
				case "shortName":
					__data.shortName = __reader.GetToken().GetString();
					break;
				case "max":
					__data.max = (int)__reader.GetToken().GetLong();
					break;
				case "data":
					{
						// The list collects level entries in the order they appear in the stream.
						List<SimJsonMonsterSkillLevelData> __list = new List<SimJsonMonsterSkillLevelData>();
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
							// The level reader starts after the token the inner loop just consumed
							// and reads through that entry's ObjectEnd, then the inner loop looks
							// for the next element or ArrayEnd.
							__list.Add(SimJsonMonsterSkillLevelDataSerializer.DeserializeJsonReader(__reader));
						}
						// Three entries in the stream give a three-element array. An empty array
						// gives length zero.
						__data.data = __list.ToArray();
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterSkillBaseData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterSkillBaseData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["id"] = (long)__data.id;
			json["name"] = __data.name;
			json["shortName"] = __data.shortName;
			json["max"] = (long)__data.max;
			// The level entries are written in array order, so each entry keeps the position it
			// had on reading.
			foreach (SimJsonMonsterSkillLevelData v in __data.data)
			{
				json["data"].Add(SimJsonMonsterSkillLevelDataSerializer.SerializeJsonData(v));
			}
			return json;
		}
	}
}
