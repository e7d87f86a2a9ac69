/*
 * Converts the bred monster record between its object form and a SysJsonData tree or text.
 * DeserializeJsonReader walks reader tokens key by key and reads scalars inline. It collects the
 * three numeric arrays and the skill array with the same begin and end loop. The monster object
 * and each skill go to their own serializers, which continue on the same reader position.
 * SerializeJsonData mirrors this: it widens ints to long and floats to double and appends array
 * elements one by one under their key. Fields absent from the input keep the values set by the
 * record's initializers.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonBreedMonsterDataSerializer
	{
		public static string Serialize(Simulation.SimJsonBreedMonsterData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static Simulation.SimJsonBreedMonsterData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var __self_data = new Simulation.SimJsonBreedMonsterData();
#region Variables
#endregion
			// Reads until the object's closing brace. An initial ObjectBegin is skipped if
			// present, and a JSON null for the whole object ends the loop at once, returning the
			// default instance.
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
				// The key token selects the field. For scalars the value is the next token, read
				// inside the case, while the nested object and array readers consume their own
				// tokens.
				switch(__token.GetString()){
					case "id":
						__self_data.id = (int)__reader.GetToken().GetLong();
						break;
					case "level":
						__self_data.level = (int)__reader.GetToken().GetLong();
						break;
					case "exceedLimit":
						__self_data.exceedLimit = (int)__reader.GetToken().GetLong();
						break;
					case "attack":
						__self_data.attack = (int)__reader.GetToken().GetLong();
						break;
					case "hp":
						__self_data.hp = (int)__reader.GetToken().GetLong();
						break;
					case "defense":
						__self_data.defense = (int)__reader.GetToken().GetLong();
						break;
					case "exp":
						__self_data.exp = (int)__reader.GetToken().GetLong();
						break;
					case "sally":
					{
						var __list = new System.Collections.Generic.List<int>();
						// Integer array: ArrayBegin is skipped, ArrayEnd or null stops the loop,
						// and each remaining token is an element read as long and narrowed to int.
						// A null value therefore stores an empty array. For [3, 5] the loop sees
						// ArrayBegin, 3, 5, ArrayEnd and stores {3, 5}.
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
							__list.Add((int)__array_token.GetLong());
						}
						__self_data.sally = __list.ToArray();
					}
					break;
					case "defeat":
						__self_data.defeat = (int)__reader.GetToken().GetLong();
						break;
					case "isNew":
						__self_data.isNew = __reader.GetToken().GetBool();
						break;
					case "monster":
						// The monster reader gets the stream right after the key and consumes the
						// nested object's own braces. A null here yields a new default record, not
						// null.
						__self_data.monster = SimJsonMonsterpediaDataSerializer.DeserializeJsonReader(__reader);
						break;
					case "sortieNum":
						__self_data.sortieNum = (int)__reader.GetToken().GetLong();
						break;
					case "skill":
					{
						var __list = new System.Collections.Generic.List<Simulation.SimJsonMonsterSkillData>();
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
							// The token read just above is discarded before this call, so for an
							// object element the nested reader starts inside the object, after its
							// opening brace.
							__list.Add(SimJsonMonsterSkillDataSerializer.DeserializeJsonReader(__reader));
						}
						__self_data.skill = __list.ToArray();
					}
					break;
					case "maxSkill":
						__self_data.maxSkill = (int)__reader.GetToken().GetLong();
						break;
					case "pvpSally":
					{
						var __list = new System.Collections.Generic.List<int>();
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
							__list.Add((int)__array_token.GetLong());
						}
						__self_data.pvpSally = __list.ToArray();
					}
					break;
					case "pvpDefeat":
						__self_data.pvpDefeat = (int)__reader.GetToken().GetLong();
						break;
					case "pvpSortieNum":
						__self_data.pvpSortieNum = (int)__reader.GetToken().GetLong();
						break;
					case "position":
						__self_data.position = (int)__reader.GetToken().GetLong();
						break;
					case "name":
						__self_data.name = __reader.GetToken().GetString();
						break;
					case "isGvgMain":
						__self_data.isGvgMain = __reader.GetToken().GetBool();
						break;
					case "isExplore":
						__self_data.isExplore = __reader.GetToken().GetBool();
						break;
					case "isExploreSelected":
						__self_data.isExploreSelected = __reader.GetToken().GetBool();
						break;
					case "successRate":
					{
						var __list = new System.Collections.Generic.List<float>();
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
							// Values are read as double and narrowed, so 0.1 becomes the nearest
							// float, about 0.10000000149.
							__list.Add((float)__array_token.GetDouble());
						}
						__self_data.successRate = __list.ToArray();
					}
					break;
#region Cases
#endregion
					// Any key not matched above is passed to CheckOptionParams with the record's
					// name. A new field needs a case here and a write below to survive a round
					// trip.
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonBreedMonsterData", __token.GetString(), __reader);
						break;
				}
			}
			return __self_data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(Simulation.SimJsonBreedMonsterData __data)
		{
			// Scalars are stored through explicit SysJsonData casts after widening, int to long
			// and float to double. The reader narrows them back, and that is exact for any value
			// that started as an int or float.
			var __json_array = DRAROTEC.SysJsonData.CreateDictionary();
#region Attributes
#endregion
			__json_array["id"] = (DRAROTEC.SysJsonData)((long)(__data.id));
			__json_array["level"] = (DRAROTEC.SysJsonData)((long)(__data.level));
			__json_array["exceedLimit"] = (DRAROTEC.SysJsonData)((long)(__data.exceedLimit));
			__json_array["attack"] = (DRAROTEC.SysJsonData)((long)(__data.attack));
			__json_array["hp"] = (DRAROTEC.SysJsonData)((long)(__data.hp));
			__json_array["defense"] = (DRAROTEC.SysJsonData)((long)(__data.defense));
			__json_array["exp"] = (DRAROTEC.SysJsonData)((long)(__data.exp));
			// Array keys are referenced only inside these loops. An empty sally, skill, pvpSally
			// or successRate array never writes its key, and reading that output keeps the empty
			// default.
			foreach(var __elm in __data.sally){
				__json_array["sally"].Add((DRAROTEC.SysJsonData)((long)(__elm)));
			}
			__json_array["defeat"] = (DRAROTEC.SysJsonData)((long)(__data.defeat));
			__json_array["isNew"] = (DRAROTEC.SysJsonData)(__data.isNew);
			// The nested object is passed as its node, as the other nested fields are.
			__json_array["monster"] = SimJsonMonsterpediaDataSerializer.SerializeJsonData(__data.monster);
			__json_array["sortieNum"] = (DRAROTEC.SysJsonData)((long)(__data.sortieNum));
			// Each skill is added as the node its serializer returns, so it nests as a JSON
			// object.
			foreach(var __elm in __data.skill){
				__json_array["skill"].Add(SimJsonMonsterSkillDataSerializer.SerializeJsonData(__elm));
			}
			__json_array["maxSkill"] = (DRAROTEC.SysJsonData)((long)(__data.maxSkill));
			foreach(var __elm in __data.pvpSally){
				__json_array["pvpSally"].Add((DRAROTEC.SysJsonData)((long)(__elm)));
			}
			__json_array["pvpDefeat"] = (DRAROTEC.SysJsonData)((long)(__data.pvpDefeat));
			__json_array["pvpSortieNum"] = (DRAROTEC.SysJsonData)((long)(__data.pvpSortieNum));
			__json_array["position"] = (DRAROTEC.SysJsonData)((long)(__data.position));
			__json_array["name"] = (DRAROTEC.SysJsonData)(__data.name);
			__json_array["isGvgMain"] = (DRAROTEC.SysJsonData)(__data.isGvgMain);
			__json_array["isExplore"] = (DRAROTEC.SysJsonData)(__data.isExplore);
			__json_array["isExploreSelected"] = (DRAROTEC.SysJsonData)(__data.isExploreSelected);
			foreach(var __elm in __data.successRate){
				__json_array["successRate"].Add((DRAROTEC.SysJsonData)((double)(__elm)));
			}
#region Out
#endregion
			return __json_array;
		}

	}
}
