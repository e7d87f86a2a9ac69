/*
 * Converts SimJsonGachaFeatureSetData to and from DRAROTEC JSON. Reading runs the shared token
 * loop and sends each gear-slot key to SimJsonGearDataSerializer on the same reader, which
 * consumes that slot's whole object; the other keys are int stats. Writing produces a dictionary
 * in which the four slots become nested dictionaries and every stat is a long.
 */
using DRAROTEC;

namespace Simulation {
	public class SimJsonGachaFeatureSetDataSerializer {
		public static string Serialize(SimJsonGachaFeatureSetData __data) {
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		public static SimJsonGachaFeatureSetData DeserializeJsonReader(SysJsonReader __reader) {
			var __ret = new SimJsonGachaFeatureSetData();
			while(true) {
				var __token = __reader.GetToken();
				// Skipping ObjectBegin lets this run whether the caller consumed the opening
				// brace, as the array loop in SimJsonGachaFeatureDataSerializer does, or not.
				if(__token.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				else if(__token.type == SysJsonToken.Type.ObjectEnd) {
					break;
				}
				
				if(__token.type == SysJsonToken.Type.end) {
					break;
				}
				
				switch(__token.GetString()) {
				case "weapon": {
					// The slot object's opening brace has not been read yet, so the nested reader
					// meets ObjectBegin first and skips it. The object it returns replaces the
					// default instance set at construction.
					__ret.weapon = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);
					break;
				}
				case "head": {
					__ret.head = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);
					break;
				}
				case "armor": {
					__ret.armor = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);
					break;
				}
				case "gauntlet": {
					__ret.gauntlet = SimJsonGearDataSerializer.DeserializeJsonReader(__reader);
					break;
				}
				case "hp": {
					// Every stat below follows this pattern: the next token is read as a long and
					// cast to int, so values outside the int range are not kept.
					__ret.hp = (int)__reader.GetToken().GetLong();
					break;
				}
				case "power": {
					__ret.power = (int)__reader.GetToken().GetLong();
					break;
				}
				case "totalPower": {
					__ret.totalPower = (int)__reader.GetToken().GetLong();
					break;
				}
				case "attackFire": {
					__ret.attackFire = (int)__reader.GetToken().GetLong();
					break;
				}
				case "attackWater": {
					__ret.attackWater = (int)__reader.GetToken().GetLong();
					break;
				}
				case "attackWood": {
					__ret.attackWood = (int)__reader.GetToken().GetLong();
					break;
				}
				case "attackDark": {
					__ret.attackDark = (int)__reader.GetToken().GetLong();
					break;
				}
				case "attackLight": {
					__ret.attackLight = (int)__reader.GetToken().GetLong();
					break;
				}
				case "defenceFire": {
					__ret.defenceFire = (int)__reader.GetToken().GetLong();
					break;
				}
				case "defenceWater": {
					__ret.defenceWater = (int)__reader.GetToken().GetLong();
					break;
				}
				case "defenceWood": {
					__ret.defenceWood = (int)__reader.GetToken().GetLong();
					break;
				}
				case "defenceDark": {
					__ret.defenceDark = (int)__reader.GetToken().GetLong();
					break;
				}
				case "defenceLight": {
					__ret.defenceLight = (int)__reader.GetToken().GetLong();
					break;
				}
					
				default: {
					// Unknown keys are reported under the name SimJsonGachaFeatureSetData, and the
					// next loop pass reads whatever token follows that call.
					SysJsonUtil.CheckOptionParams("SimJsonGachaFeatureSetData", __token.GetString(), __reader);
					break;
				}
				}
			}
			
			return __ret;
		}
		
		/// <summary>
		/// All four slots are written as nested JSON objects whether they are filled or still
		/// default.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonGachaFeatureSetData __data) {
			var __ret = SysJsonData.CreateDictionary();
			
			__ret["weapon"] = (SimJsonGearDataSerializer.SerializeJsonData(__data.weapon));
			__ret["head"] = (SimJsonGearDataSerializer.SerializeJsonData(__data.head));
			__ret["armor"] = (SimJsonGearDataSerializer.SerializeJsonData(__data.armor));
			__ret["gauntlet"] = (SimJsonGearDataSerializer.SerializeJsonData(__data.gauntlet));
			// Stats are widened to long, so writing loses nothing; only the (int) cast when
			// reading can narrow them.
			__ret["hp"] = (long)__data.hp;
			__ret["power"] = (long)__data.power;
			__ret["totalPower"] = (long)__data.totalPower;
			__ret["attackFire"] = (long)__data.attackFire;
			__ret["attackWater"] = (long)__data.attackWater;
			__ret["attackWood"] = (long)__data.attackWood;
			__ret["attackDark"] = (long)__data.attackDark;
			__ret["attackLight"] = (long)__data.attackLight;
			__ret["defenceFire"] = (long)__data.defenceFire;
			__ret["defenceWater"] = (long)__data.defenceWater;
			__ret["defenceWood"] = (long)__data.defenceWood;
			__ret["defenceDark"] = (long)__data.defenceDark;
			__ret["defenceLight"] = (long)__data.defenceLight;
			
			return __ret;
		}
		
	}
}
