/*
 * Reads and writes the breed reply: result code, message, status, a flag, the updated bred
 * monster, a reward list, three text fields and a list of skill ids.
 * SimSeqHttpRequestBreedMonster.Deserialize feeds it the whole response text through a new
 * SysJsonReader. The nested monster and reward readers continue on that same reader. Writing
 * builds the matching dictionary and hands breedData and each reward to their serializers.
 */
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// Maps the breed reply object to and from JSON through the DRAROTEC reader and data types; only the
	/// listed keys get fields.
	/// </summary>
	public class SimJsonBreedMonsterSerializer
	{
		public static string Serialize(Simulation.SimJsonBreedMonster __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static Simulation.SimJsonBreedMonster DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var __self_data = new Simulation.SimJsonBreedMonster();
#region Variables
#endregion
			// The reply object is read until its closing brace. A body of null stops at once and
			// returns a reply left at its initial values, whose res then becomes the request's
			// result code.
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
					case "res":
						// res and stat come back through the request's GetResCode and
						// GetResStatus, so their narrowing from long to int also shapes what
						// callers of the request see.
						__self_data.res = (int)__reader.GetToken().GetLong();
						break;
					case "msg":
						__self_data.msg = __reader.GetToken().GetString();
						break;
					case "stat":
						__self_data.stat = (int)__reader.GetToken().GetLong();
						break;
					case "isGreate":
						__self_data.isGreate = __reader.GetToken().GetBool();
						break;
					case "breedData":
						// breedData goes to the bred monster reader on the same stream, which
						// consumes the nested braces. A JSON null yields a default record.
						__self_data.breedData = SimJsonBreedMonsterDataSerializer.DeserializeJsonReader(__reader);
						break;
					case "multiReward":
					{
						var __list = new System.Collections.Generic.List<Simulation.SimJsonMultiRewardData>();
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
							// The loop drops the token it just read before this call, so each
							// reward reader starts inside its object. A null multiReward ends the
							// loop at once and stores an empty array.
							__list.Add(SimJsonMultiRewardDataSerializer.DeserializeJsonReader(__reader));
						}
						__self_data.multiReward = __list.ToArray();
					}
					break;
					case "skillGain":
						// skillGain, skillLvup and noSkillItem are each read as a single string
						// token.
						__self_data.skillGain = __reader.GetToken().GetString();
						break;
					case "skillLvup":
						__self_data.skillLvup = __reader.GetToken().GetString();
						break;
					case "noSkillItem":
						__self_data.noSkillItem = __reader.GetToken().GetString();
						break;
					case "getSkillId":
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
							// Skill ids are array elements read as long and narrowed, so [101,
							// 205] stores {101, 205}.
							__list.Add((int)__array_token.GetLong());
						}
						__self_data.getSkillId = __list.ToArray();
					}
					break;
#region Cases
#endregion
					default:
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonBreedMonster", __token.GetString(), __reader);
						break;
				}
			}
			return __self_data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(Simulation.SimJsonBreedMonster __data)
		{
			var __json_array = DRAROTEC.SysJsonData.CreateDictionary();
#region Attributes
#endregion
			__json_array["res"] = (DRAROTEC.SysJsonData)((long)(__data.res));
			__json_array["msg"] = (DRAROTEC.SysJsonData)(__data.msg);
			__json_array["stat"] = (DRAROTEC.SysJsonData)((long)(__data.stat));
			__json_array["isGreate"] = (DRAROTEC.SysJsonData)(__data.isGreate);
			// breedData is written as the node from its serializer, so it nests as an object.
			__json_array["breedData"] = SimJsonBreedMonsterDataSerializer.SerializeJsonData(__data.breedData);
			// Array keys appear only when the array has elements. An empty multiReward or
			// getSkillId omits the key, and reading that output leaves the field at its initial
			// value.
			foreach(var __elm in __data.multiReward){
				__json_array["multiReward"].Add(SimJsonMultiRewardDataSerializer.SerializeJsonData(__elm));
			}
			__json_array["skillGain"] = (DRAROTEC.SysJsonData)(__data.skillGain);
			__json_array["skillLvup"] = (DRAROTEC.SysJsonData)(__data.skillLvup);
			__json_array["noSkillItem"] = (DRAROTEC.SysJsonData)(__data.noSkillItem);
			foreach(var __elm in __data.getSkillId){
				__json_array["getSkillId"].Add((DRAROTEC.SysJsonData)((long)(__elm)));
			}
#region Out
#endregion
			return __json_array;
		}

	}
}
