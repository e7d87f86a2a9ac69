/*
 * Converts the per-rarity level limits record to and from JSON. All four fields are integers, read
 * as long and narrowed to int, then written back widened to long, so values within int range
 * round-trip unchanged.
 */
namespace Simulation
{
	public class SimJsonBreedMonsterMaxLevelDataSerializer
	{
		public static string Serialize(Simulation.SimJsonBreedMonsterMaxLevelData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static Simulation.SimJsonBreedMonsterMaxLevelData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var __self_data = new Simulation.SimJsonBreedMonsterMaxLevelData();
#region Variables
#endregion
			// A leading ObjectBegin is skipped, and ObjectEnd or null ends reading. With null
			// every field stays zero.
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
				switch(__token.GetString()){
					case "rarity":
						__self_data.rarity = (int)__reader.GetToken().GetLong();
						break;
					case "levelMax":
						__self_data.levelMax = (int)__reader.GetToken().GetLong();
						break;
					case "levelDefault":
						__self_data.levelDefault = (int)__reader.GetToken().GetLong();
						break;
					case "maxLimitBreak":
						__self_data.maxLimitBreak = (int)__reader.GetToken().GetLong();
						break;
#region Cases
#endregion
					// Keys other than the four above are passed, with the reader, to
					// CheckOptionParams instead of setting a field.
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonBreedMonsterMaxLevelData", __token.GetString(), __reader);
						break;
				}
			}
			return __self_data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(Simulation.SimJsonBreedMonsterMaxLevelData __data)
		{
			var __json_array = DRAROTEC.SysJsonData.CreateDictionary();
#region Attributes
#endregion
			// Every field is written even when zero, so the output always has all four keys.
			__json_array["rarity"] = (DRAROTEC.SysJsonData)((long)(__data.rarity));
			__json_array["levelMax"] = (DRAROTEC.SysJsonData)((long)(__data.levelMax));
			__json_array["levelDefault"] = (DRAROTEC.SysJsonData)((long)(__data.levelDefault));
			__json_array["maxLimitBreak"] = (DRAROTEC.SysJsonData)((long)(__data.maxLimitBreak));
#region Out
#endregion
			return __json_array;
		}

	}
}
