/*
 * Converts a level-up effect info record to and from JSON. It reads the id inline and hands each
 * of the three nested parameter objects to SimJsonBreedMonsterLvupEffectDataSerializer. Both share
 * one reader, so each nested call must consume exactly its own object, closing brace included,
 * before this loop reads the next key.
 */
namespace Simulation
{
	public class SimJsonBreedMonsterLvupEffectInfoSerializer
	{
		public static string Serialize(Simulation.SimJsonBreedMonsterLvupEffectInfo __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static Simulation.SimJsonBreedMonsterLvupEffectInfo DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var __self_data = new Simulation.SimJsonBreedMonsterLvupEffectInfo();
#region Variables
#endregion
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
					case "effectId":
						__self_data.effectId = (int)__reader.GetToken().GetLong();
						break;
					case "attack":
						// The nested reader consumes the object's braces itself. A null value here
						// returns a zeroed record instead of null.
						__self_data.attack = SimJsonBreedMonsterLvupEffectDataSerializer.DeserializeJsonReader(__reader);
						break;
					case "critical":
						__self_data.critical = SimJsonBreedMonsterLvupEffectDataSerializer.DeserializeJsonReader(__reader);
						break;
					case "hp":
						__self_data.hp = SimJsonBreedMonsterLvupEffectDataSerializer.DeserializeJsonReader(__reader);
						break;
#region Cases
#endregion
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonBreedMonsterLvupEffectInfo", __token.GetString(), __reader);
						break;
				}
			}
			return __self_data;
		}

		/// <summary>
		/// Nested records are added as their serialized json data.
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(Simulation.SimJsonBreedMonsterLvupEffectInfo __data)
		{
			var __json_array = DRAROTEC.SysJsonData.CreateDictionary();
#region Attributes
#endregion
			// The id is widened to long. The three nested parts are written every time, even when
			// all their parameters are zero.
			__json_array["effectId"] = (DRAROTEC.SysJsonData)((long)(__data.effectId));
			__json_array["attack"] = (SimJsonBreedMonsterLvupEffectDataSerializer.SerializeJsonData(__data.attack));
			__json_array["critical"] = (SimJsonBreedMonsterLvupEffectDataSerializer.SerializeJsonData(__data.critical));
			__json_array["hp"] = (SimJsonBreedMonsterLvupEffectDataSerializer.SerializeJsonData(__data.hp));
#region Out
#endregion
			return __json_array;
		}

	}
}
