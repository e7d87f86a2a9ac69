/*
 * Converts the five-parameter level-up effect record to and from JSON. Reading takes each key and
 * its following value token from a SysJsonReader until the object closes. Writing builds a
 * dictionary with every parameter as a double. SimJsonBreedMonsterLvupEffectInfoSerializer calls
 * it for its attack, critical and hp parts.
 */
namespace Simulation
{
	public class SimJsonBreedMonsterLvupEffectDataSerializer
	{
		public static string Serialize(Simulation.SimJsonBreedMonsterLvupEffectData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static Simulation.SimJsonBreedMonsterLvupEffectData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var __self_data = new Simulation.SimJsonBreedMonsterLvupEffectData();
#region Variables
#endregion
			// Stops at ObjectEnd or at a null value. A null gives an object with all five
			// parameters at zero.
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
					case "param1":
						// Narrowing double to float rounds, so 1.23456789 is stored as about
						// 1.2345679.
						__self_data.param1 = (float)__reader.GetToken().GetDouble();
						break;
					case "param2":
						__self_data.param2 = (float)__reader.GetToken().GetDouble();
						break;
					case "param3":
						__self_data.param3 = (float)__reader.GetToken().GetDouble();
						break;
					case "param4":
						__self_data.param4 = (float)__reader.GetToken().GetDouble();
						break;
					case "param5":
						__self_data.param5 = (float)__reader.GetToken().GetDouble();
						break;
#region Cases
#endregion
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonBreedMonsterLvupEffectData", __token.GetString(), __reader);
						break;
				}
			}
			return __self_data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(Simulation.SimJsonBreedMonsterLvupEffectData __data)
		{
			var __json_array = DRAROTEC.SysJsonData.CreateDictionary();
#region Attributes
#endregion
			// All five keys are written every time, so the output holds zeros for parameters never
			// set.
			__json_array["param1"] = (DRAROTEC.SysJsonData)((double)(__data.param1));
			__json_array["param2"] = (DRAROTEC.SysJsonData)((double)(__data.param2));
			__json_array["param3"] = (DRAROTEC.SysJsonData)((double)(__data.param3));
			__json_array["param4"] = (DRAROTEC.SysJsonData)((double)(__data.param4));
			__json_array["param5"] = (DRAROTEC.SysJsonData)((double)(__data.param5));
#region Out
#endregion
			return __json_array;
		}

	}
}
