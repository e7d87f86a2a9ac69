/*
 * Converts SimJsonGachaFeatureData to and from DRAROTEC JSON with the same token loop as
 * SimJsonGachaDataSerializer. Brace tokens are skipped or end the object, every other token names
 * a field, and array keys are read element by element until ArrayEnd. Elements of gearSet and gear
 * go to SimJsonGachaFeatureSetDataSerializer and SimJsonGearDataSerializer on the shared reader,
 * so the reader's position carries from one call to the next.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	public class SimJsonGachaFeatureDataSerializer {
		public static string Serialize(SimJsonGachaFeatureData __data) {
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		public static SimJsonGachaFeatureData DeserializeJsonReader(SysJsonReader __reader) {
			var __ret = new SimJsonGachaFeatureData();
			while(true) {
				var __token = __reader.GetToken();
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
				case "title": {
					__ret.title = __reader.GetToken().GetString();
					break;
				}
				case "rateUp": {
					__ret.rateUp = __reader.GetToken().GetString();
					break;
				}
				case "cell": {
					__ret.cell = (int)__reader.GetToken().GetLong();
					break;
				}
				case "rarity": {
					__ret.rarity = (int)__reader.GetToken().GetLong();
					break;
				}
				case "name": {
					__ret.name = __reader.GetToken().GetString();
					break;
				}
				case "gearSet": {
					var __list = new List<SimJsonGachaFeatureSetData>();
					while(true) {
						var __token2nd = __reader.GetToken();
						if(__token2nd.type == SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						else if(__token2nd.type == SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(__token2nd.type == SysJsonToken.Type.end) {
							break;
						}
						// The loop above has already consumed the element's opening token. The
						// nested reader skips ObjectBegin in any case, reads from the first key,
						// and returns once it has consumed the element's ObjectEnd.
						__list.Add(SimJsonGachaFeatureSetDataSerializer.DeserializeJsonReader(__reader));
					}
					__ret.gearSet = __list.ToArray();
					break;
				}
				case "gear": {
					var __list = new List<SimJsonGearData>();
					while(true) {
						var __token2nd = __reader.GetToken();
						if(__token2nd.type == SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						else if(__token2nd.type == SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(__token2nd.type == SysJsonToken.Type.end) {
							break;
						}
						__list.Add(SimJsonGearDataSerializer.DeserializeJsonReader(__reader));
					}
					__ret.gear = __list.ToArray();
					break;
				}
				case "id": {
					__ret.id = (int)__reader.GetToken().GetLong();
					break;
				}
				case "num": {
					__ret.num = (int)__reader.GetToken().GetLong();
					break;
				}
				case "level": {
					__ret.level = (int)__reader.GetToken().GetLong();
					break;
				}
				case "text": {
					__ret.text = __reader.GetToken().GetString();
					break;
				}
					
				default: {
					// Unknown keys are reported under the name SimJsonGachaFeatureData, and the
					// next loop pass reads whatever token follows that call.
					SysJsonUtil.CheckOptionParams("SimJsonGachaFeatureData", __token.GetString(), __reader);
					break;
				}
				}
			}
			
			return __ret;
		}
		
		/// <summary>
		/// Keys are set in a fixed order that differs from the field declarations, with title first
		/// and id, num and level after the nested arrays. An empty gearSet or gear leaves its key
		/// out entirely.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonGachaFeatureData __data) {
			var __ret = SysJsonData.CreateDictionary();
			
			__ret["title"] = __data.title;
			__ret["rateUp"] = __data.rateUp;
			__ret["cell"] = (long)__data.cell;
			__ret["rarity"] = (long)__data.rarity;
			__ret["name"] = __data.name;
			foreach(var __cur in __data.gearSet) {
				__ret["gearSet"].Add((SimJsonGachaFeatureSetDataSerializer.SerializeJsonData(__cur)));
			}
			
			foreach(var __cur in __data.gear) {
				__ret["gear"].Add((SimJsonGearDataSerializer.SerializeJsonData(__cur)));
			}
			
			__ret["id"] = (long)__data.id;
			__ret["num"] = (long)__data.num;
			__ret["level"] = (long)__data.level;
			__ret["text"] = __data.text;
			
			return __ret;
		}
		
	}
}
