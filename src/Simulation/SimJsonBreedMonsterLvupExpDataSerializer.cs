/*
 * Converts the rarity, level and experience record to and from JSON. It reads each key and its
 * following value token from a SysJsonReader, and writes a dictionary with the integers widened to
 * long and the experience widened to double.
 */
namespace Simulation
{
	public class SimJsonBreedMonsterLvupExpDataSerializer
	{
		public static string Serialize(Simulation.SimJsonBreedMonsterLvupExpData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static Simulation.SimJsonBreedMonsterLvupExpData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var __self_data = new Simulation.SimJsonBreedMonsterLvupExpData();
#region Variables
#endregion
			// Ends at ObjectEnd or at a null value.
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
					case "lv":
						__self_data.lv = (int)__reader.GetToken().GetLong();
						break;
					case "exp":
						// Exp arrives as double and is narrowed, so large values lose digits:
						// 16777217 is stored as 16777216.
						__self_data.exp = (float)__reader.GetToken().GetDouble();
						break;
#region Cases
#endregion
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonBreedMonsterLvupExpData", __token.GetString(), __reader);
						break;
				}
			}
			return __self_data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(Simulation.SimJsonBreedMonsterLvupExpData __data)
		{
			var __json_array = DRAROTEC.SysJsonData.CreateDictionary();
#region Attributes
#endregion
			// All three keys are written every time, zero values included.
			__json_array["rarity"] = (DRAROTEC.SysJsonData)((long)(__data.rarity));
			__json_array["lv"] = (DRAROTEC.SysJsonData)((long)(__data.lv));
			__json_array["exp"] = (DRAROTEC.SysJsonData)((double)(__data.exp));
#region Out
#endregion
			return __json_array;
		}

	}
}
