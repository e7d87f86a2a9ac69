/*
 * Converts a breed monster base record between the object and a SysJsonData tree or its text.
 * Reading pulls tokens from a SysJsonReader one key at a time, reads the value token right after
 * each key, and hands skill entries to the skill level-up serializer on the same reader. Writing
 * builds a dictionary field by field. Ints travel as long and floats as double, so a float written
 * and read back is unchanged, while an out-of-range long read into an int keeps only its low 32
 * bits in the default unchecked context: 4294967297 becomes 1.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonBreedMonsterBaseDataSerializer
	{
		public static string Serialize(Simulation.SimJsonBreedMonsterBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static Simulation.SimJsonBreedMonsterBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var __self_data = new Simulation.SimJsonBreedMonsterBaseData();
#region Variables
#endregion
			// The loop ends on the closing brace or on a null value, so a JSON null gives a
			// default object with an empty skill array. A leading ObjectBegin is skipped only when
			// present, so a caller that already consumed the brace can call straight in.
			while(true){
				var __token = __reader.GetToken();
				if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin){
					continue;
				}
				if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd){
					break;
				}
				if(__token.type == DRAROTEC.SysJsonToken.Type.Null){
					break;
				}
				// Each other token is taken as a key, and the matching case reads its value with
				// the next GetToken call. A case that read no value would shift every later key by
				// one token.
				switch(__token.GetString()){
					case "monsterId":
						__self_data.monsterId = (int)__reader.GetToken().GetLong();
						break;
					case "rarity":
						__self_data.rarity = (int)__reader.GetToken().GetLong();
						break;
					case "power":
						// Double is narrowed to float here, so 16777217 reads back as 16777216.
						__self_data.power = (float)__reader.GetToken().GetDouble();
						break;
					case "critical":
						__self_data.critical = (float)__reader.GetToken().GetDouble();
						break;
					case "hp":
						__self_data.hp = (float)__reader.GetToken().GetDouble();
						break;
					case "eggId":
						__self_data.eggId = (int)__reader.GetToken().GetLong();
						break;
					case "levelTblNo":
						__self_data.levelTblNo = (int)__reader.GetToken().GetLong();
						break;
					case "hpMag":
						__self_data.hpMag = (float)__reader.GetToken().GetDouble();
						break;
					case "attMag":
						__self_data.attMag = (float)__reader.GetToken().GetDouble();
						break;
					case "skillLvup":
					{
						var __list = new System.Collections.Generic.List<Simulation.SimJsonMonsterSkillLvupInfo>();
						// ArrayBegin is skipped, and ArrayEnd or null stops the loop, so a null
						// value stores an empty array, not null. Any other token read here is
						// dropped before the nested call, so an element reader starts just past
						// its opening brace.
						while(true){
							var __array_token = __reader.GetToken();
							if(__array_token.type == DRAROTEC.SysJsonToken.Type.ArrayBegin){
								continue;
							}
							if(__array_token.type == DRAROTEC.SysJsonToken.Type.ArrayEnd){
								break;
							}
							if(__array_token.type == DRAROTEC.SysJsonToken.Type.Null){
								break;
							}
							__list.Add(SimJsonMonsterSkillLvupInfoSerializer.DeserializeJsonReader(__reader));
						}
						__self_data.skillLvup = __list.ToArray();
					}
					break;
					case "startTime":
						__self_data.startTime = __reader.GetToken().GetLong();
						break;
#region Cases
#endregion
					default:
						// Keys with no case above end up here. A new field needs a case here and a
						// write in SerializeJsonData to survive a round trip.
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonBreedMonsterBaseData", __token.GetString(), __reader);
						break;
				}
			}
			return __self_data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(Simulation.SimJsonBreedMonsterBaseData __data)
		{
			var __json_array = DRAROTEC.SysJsonData.CreateDictionary();
#region Attributes
#endregion
			__json_array["monsterId"] = (DRAROTEC.SysJsonData)((long)(__data.monsterId));
			__json_array["rarity"] = (DRAROTEC.SysJsonData)((long)(__data.rarity));
			__json_array["power"] = (DRAROTEC.SysJsonData)((double)(__data.power));
			__json_array["critical"] = (DRAROTEC.SysJsonData)((double)(__data.critical));
			__json_array["hp"] = (DRAROTEC.SysJsonData)((double)(__data.hp));
			__json_array["eggId"] = (DRAROTEC.SysJsonData)((long)(__data.eggId));
			__json_array["levelTblNo"] = (DRAROTEC.SysJsonData)((long)(__data.levelTblNo));
			__json_array["hpMag"] = (DRAROTEC.SysJsonData)((double)(__data.hpMag));
			__json_array["attMag"] = (DRAROTEC.SysJsonData)((double)(__data.attMag));
			// With an empty skillLvup this key is never touched, so the output has no skillLvup
			// entry, and reading it back keeps the default empty array.
			foreach(var __elm in __data.skillLvup){
				__json_array["skillLvup"].Add((DRAROTEC.SysJsonData)(SimJsonMonsterSkillLvupInfoSerializer.Serialize(__elm)));
			}
			__json_array["startTime"] = (DRAROTEC.SysJsonData)(__data.startTime);
#region Out
#endregion
			return __json_array;
		}

	}
}
