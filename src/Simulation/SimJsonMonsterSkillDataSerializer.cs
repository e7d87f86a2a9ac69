/*
 * Converts a monster's skill slot state: a skill id, its level, and the set flag. It has a plain
 * key dispatch on reading and three keys on writing.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMonsterSkillDataSerializer
	{
		public static string Serialize(SimJsonMonsterSkillData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonMonsterSkillData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMonsterSkillData __data = new SimJsonMonsterSkillData();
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
				case "level":
					__data.level = (int)__reader.GetToken().GetLong();
					break;
				case "set":
					// set is the only bool and is read with GetBool. The two ints go through
					// GetLong and a cast.
					__data.set = __reader.GetToken().GetBool();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterSkillData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterSkillData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["id"] = (long)__data.id;
			json["level"] = (long)__data.level;
			// The bool is stored as is, while id and level are widened to long.
			json["set"] = __data.set;
			return json;
		}
	}
}
