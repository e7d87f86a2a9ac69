/*
 * Converts one level entry of a skill: its level, a passive id and a detail text. It is the
 * element type that SimJsonMonsterSkillBaseDataSerializer reads and writes for its data array.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMonsterSkillLevelDataSerializer
	{
		public static string Serialize(SimJsonMonsterSkillLevelData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonMonsterSkillLevelData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMonsterSkillLevelData __data = new SimJsonMonsterSkillLevelData();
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
				// Reading ends at the ObjectEnd of this entry, which returns control to the array
				// loop of the skill reader that called it.
				switch (token.GetString())
				{
				case "level":
					__data.level = (int)__reader.GetToken().GetLong();
					break;
				case "passiveId":
					__data.passiveId = (int)__reader.GetToken().GetLong();
					break;
				case "detail":
					__data.detail = __reader.GetToken().GetString();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterSkillLevelData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterSkillLevelData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			// level and passiveId are written as long, and detail is written as the string it
			// holds.
			json["level"] = (long)__data.level;
			json["passiveId"] = (long)__data.passiveId;
			json["detail"] = __data.detail;
			return json;
		}
	}
}
