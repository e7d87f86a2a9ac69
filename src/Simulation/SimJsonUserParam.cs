/*
 * Holds the player's status snapshot and converts it between this class and the DRAROTEC JSON
 * types. DeserializeJsonReader reads key tokens one at a time and dispatches on the key. Scalar
 * keys take the next token. The two array keys run an inner token loop that builds each element
 * with that element type's own serializer. activeSupportItem is read as one nested object.
 * SerializeJsonData writes every field back under the same key names, and Serialize renders that
 * dictionary as text.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// レスポンスデータ
	/// </summary>
	public class SimJsonUserParam {
		public int userId;
		public int level;
		/// <summary>
		/// Starts as an empty string, so a response without a name key yields empty text rather
		/// than null.
		/// </summary>
		public string name = string.Empty;
		public int exp;
		public int expNext;
		public int stamina;
		public int staminaMax;
		public int staminaStepTime;
		public int staminaNextTime;
		public int coin;
		public int gold;
		public int cp;
		public int fp;
		public int license;
		public int licenseMax;
		public int licenseStepTime;
		public int licenseNextTime;
		public int gift;
		public int info;
		public int friendRequest;
		public int degree;
		public int mission;
		public int missionNo;
		public int newMonster;
		/// <summary>
		/// Starts as an empty array so that code iterating it, including SerializeJsonData, works
		/// when the response has no newDegrees key.
		/// </summary>
		public SimJsonDegreeData[] newDegrees = new SimJsonDegreeData[]{};
		public int ticket;
		public int competition;
		public int gear;
		public int gearMax;
		public int friendNum;
		public int friendMax;
		public int deckNo;
		public string friendcode = string.Empty;
		public int rainbowGearPaid;
		public int rainbowGearFree;
		/// <summary>
		/// 体力回復促進ポーション所持数
		/// </summary>
		public int potStamina;
		/// <summary>
		/// 攻撃力促進ポーション所持数
		/// </summary>
		public int potPower;
		/// <summary>
		/// オーブとーれん所持数
		/// </summary>
		public int orbToreru;
		/// <summary>
		/// Defaults to an empty array for the same reason as newDegrees; the response replaces it
		/// only when the key is present.
		/// </summary>
		public SimJsonMonsterpediaRewardData[] monsterpediaReward = new SimJsonMonsterpediaRewardData[]{};
		/// <summary>
		/// Created up front so the field is non-null when the response lacks activeSupportItem;
		/// SerializeJsonData then serializes this default object.
		/// </summary>
		public SimJsonActiveSupportItemData activeSupportItem = new SimJsonActiveSupportItemData();
	}
	public class SimJsonUserParamSerializer {
		private static Dictionary<string,int> Optionparam;

		/// <summary>
		/// JSON化
		/// </summary>
		public static string Serialize( SimJsonUserParam __data ) {
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		/// <summary>
		/// SysJsonReaderクラスからデータを復元
		/// </summary>
		public static SimJsonUserParam DeserializeJsonReader( SysJsonReader __reader ) {
			SimJsonUserParam __data = new SimJsonUserParam();
			// Each pass reads one key token. ObjectBegin is skipped and ObjectEnd ends the object.
			// An Invalid token also stops the loop, returning the fields filled so far with the
			// rest at their defaults.
			while (true) {
				SysJsonToken __token = __reader.GetToken();

				if(__token.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				if (__token.type == SysJsonToken.Type.ObjectEnd) {
					break;
				}
				if (__token.type == SysJsonToken.Type.Invalid) {
					break;
				}
				
				// If a key appears twice, the later value overwrites the earlier one; for the
				// array keys the whole array is replaced, not appended to.
				switch ( __token.GetString() ) {
				case "userId":
					// Numeric values are read as long and narrowed to int by the cast.
					__data.userId = (int)__reader.GetToken().GetLong();
					break;
				case "level":
					__data.level = (int)__reader.GetToken().GetLong();
					break;
				case "name":
					__data.name = __reader.GetToken().GetString();
					break;
				case "exp":
					__data.exp = (int)__reader.GetToken().GetLong();
					break;
				case "expNext":
					__data.expNext = (int)__reader.GetToken().GetLong();
					break;
				case "stamina":
					__data.stamina = (int)__reader.GetToken().GetLong();
					break;
				case "staminaMax":
					__data.staminaMax = (int)__reader.GetToken().GetLong();
					break;
				case "staminaStepTime":
					__data.staminaStepTime = (int)__reader.GetToken().GetLong();
					break;
				case "staminaNextTime":
					__data.staminaNextTime = (int)__reader.GetToken().GetLong();
					break;
				case "coin":
					__data.coin = (int)__reader.GetToken().GetLong();
					break;
				case "gold":
					__data.gold = (int)__reader.GetToken().GetLong();
					break;
				case "cp":
					__data.cp = (int)__reader.GetToken().GetLong();
					break;
				case "fp":
					__data.fp = (int)__reader.GetToken().GetLong();
					break;
				case "license":
					__data.license = (int)__reader.GetToken().GetLong();
					break;
				case "licenseMax":
					__data.licenseMax = (int)__reader.GetToken().GetLong();
					break;
				case "licenseStepTime":
					__data.licenseStepTime = (int)__reader.GetToken().GetLong();
					break;
				case "licenseNextTime":
					__data.licenseNextTime = (int)__reader.GetToken().GetLong();
					break;
				case "gift":
					__data.gift = (int)__reader.GetToken().GetLong();
					break;
				case "info":
					__data.info = (int)__reader.GetToken().GetLong();
					break;
				case "friendRequest":
					__data.friendRequest = (int)__reader.GetToken().GetLong();
					break;
				case "degree":
					__data.degree = (int)__reader.GetToken().GetLong();
					break;
				case "mission":
					__data.mission = (int)__reader.GetToken().GetLong();
					break;
				case "missionNo":
					__data.missionNo = (int)__reader.GetToken().GetLong();
					break;
				case "newMonster":
					__data.newMonster = (int)__reader.GetToken().GetLong();
					break;
				case "newDegrees":
					{
						// Reads the array element by element. For [{…},{…}], ArrayBegin is skipped
						// and each element's ObjectBegin is consumed here. The element
						// deserializer then reads the rest of that element. After two elements,
						// ArrayEnd ends the loop and newDegrees has length 2. This relies on the
						// element deserializer consuming tokens through the end of its element; an
						// empty [] yields a zero-length array.
						List<SimJsonDegreeData> list = new List<SimJsonDegreeData>();
						while (true) {
							SysJsonToken optionToken = __reader.GetToken();
							if(optionToken.type == SysJsonToken.Type.ArrayBegin) {
								continue;
							}
							if (optionToken.type == SysJsonToken.Type.ArrayEnd) {
								break;
							}
							// An Invalid token ends the array early, and the elements collected so
							// far are still stored.
							if (optionToken.type == SysJsonToken.Type.Invalid) {
								break;
							}
							list.Add(SimJsonDegreeDataSerializer.DeserializeJsonReader(__reader));
						}
						__data.newDegrees = list.ToArray();
					}
					break;
				case "ticket":
					__data.ticket = (int)__reader.GetToken().GetLong();
					break;
				case "competition":
					__data.competition = (int)__reader.GetToken().GetLong();
					break;
				case "gear":
					__data.gear = (int)__reader.GetToken().GetLong();
					break;
				case "gearMax":
					__data.gearMax = (int)__reader.GetToken().GetLong();
					break;
				case "friendNum":
					__data.friendNum = (int)__reader.GetToken().GetLong();
					break;
				case "friendMax":
					__data.friendMax = (int)__reader.GetToken().GetLong();
					break;
				case "deckNo":
					__data.deckNo = (int)__reader.GetToken().GetLong();
					break;
				case "friendcode":
					__data.friendcode = __reader.GetToken().GetString();
					break;
				case "rainbowGearPaid":
					__data.rainbowGearPaid = (int)__reader.GetToken().GetLong();
					break;
				case "rainbowGearFree":
					__data.rainbowGearFree = (int)__reader.GetToken().GetLong();
					break;
				case "potStamina":
					__data.potStamina = (int)__reader.GetToken().GetLong();
					break;
				case "potPower":
					__data.potPower = (int)__reader.GetToken().GetLong();
					break;
				case "orbToreru":
					__data.orbToreru = (int)__reader.GetToken().GetLong();
					break;
				case "monsterpediaReward":
					{
						// Same array pattern as newDegrees, using the monsterpedia reward element
						// serializer; an empty array yields a zero-length result.
						List<SimJsonMonsterpediaRewardData> list = new List<SimJsonMonsterpediaRewardData>();
						while (true) {
							SysJsonToken optionToken = __reader.GetToken();
							if(optionToken.type == SysJsonToken.Type.ArrayBegin) {
								continue;
							}
							if (optionToken.type == SysJsonToken.Type.ArrayEnd) {
								break;
							}
							if (optionToken.type == SysJsonToken.Type.Invalid) {
								break;
							}
							list.Add(SimJsonMonsterpediaRewardDataSerializer.DeserializeJsonReader(__reader));
						}
						__data.monsterpediaReward = list.ToArray();
					}
					break;
				case "activeSupportItem":
					// Unlike the array elements, no token is consumed before this call, so the
					// nested deserializer receives the object's opening token itself.
					__data.activeSupportItem = SimJsonActiveSupportItemDataSerializer.DeserializeJsonReader(__reader);
					break;
				default :
					// Any other key goes, with the reader, to SysJsonUtil.CheckOptionParams under
					// this class name.
					SysJsonUtil.CheckOptionParams("SimJsonUserParam", __token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		/// <summary>
		/// SysJsonDataクラスにデータを格納
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonUserParam __data ) {
			SysJsonData retJson = SysJsonData.CreateDictionary();
			// Each int is widened to long before storing, which reverses the narrowing cast used
			// when reading.
			retJson["userId"] = (long)__data.userId;
			retJson["level"] = (long)__data.level;
			retJson["name"] = __data.name;
			retJson["exp"] = (long)__data.exp;
			retJson["expNext"] = (long)__data.expNext;
			retJson["stamina"] = (long)__data.stamina;
			retJson["staminaMax"] = (long)__data.staminaMax;
			retJson["staminaStepTime"] = (long)__data.staminaStepTime;
			retJson["staminaNextTime"] = (long)__data.staminaNextTime;
			retJson["coin"] = (long)__data.coin;
			retJson["gold"] = (long)__data.gold;
			retJson["cp"] = (long)__data.cp;
			retJson["fp"] = (long)__data.fp;
			retJson["license"] = (long)__data.license;
			retJson["licenseMax"] = (long)__data.licenseMax;
			retJson["licenseStepTime"] = (long)__data.licenseStepTime;
			retJson["licenseNextTime"] = (long)__data.licenseNextTime;
			retJson["gift"] = (long)__data.gift;
			retJson["info"] = (long)__data.info;
			retJson["friendRequest"] = (long)__data.friendRequest;
			retJson["degree"] = (long)__data.degree;
			retJson["mission"] = (long)__data.mission;
			retJson["missionNo"] = (long)__data.missionNo;
			retJson["newMonster"] = (long)__data.newMonster;
			// With an empty newDegrees the loop body never runs, so this method does not touch the
			// newDegrees key at all; a null array would throw here.
			foreach( var value in __data.newDegrees ) {
				// Each element is added as a nested SysJsonData.
				retJson["newDegrees"].Add(SimJsonDegreeDataSerializer.SerializeJsonData( value ));
			}
			retJson["ticket"] = (long)__data.ticket;
			retJson["competition"] = (long)__data.competition;
			retJson["gear"] = (long)__data.gear;
			retJson["gearMax"] = (long)__data.gearMax;
			retJson["friendNum"] = (long)__data.friendNum;
			retJson["friendMax"] = (long)__data.friendMax;
			retJson["deckNo"] = (long)__data.deckNo;
			retJson["friendcode"] = __data.friendcode;
			retJson["rainbowGearPaid"] = (long)__data.rainbowGearPaid;
			retJson["rainbowGearFree"] = (long)__data.rainbowGearFree;
			retJson["potStamina"] = (long)__data.potStamina;
			retJson["potPower"] = (long)__data.potPower;
			retJson["orbToreru"] = (long)__data.orbToreru;
			// Same element-by-element pattern as newDegrees, with the same behaviour when the
			// array is empty.
			foreach( var value in __data.monsterpediaReward ) {
				retJson["monsterpediaReward"].Add(SimJsonMonsterpediaRewardDataSerializer.SerializeJsonData( value ));
			}
			// activeSupportItem is stored as a nested SysJsonData object.
			retJson["activeSupportItem"] = SimJsonActiveSupportItemDataSerializer.SerializeJsonData( __data.activeSupportItem );
			return retJson;
		}
	}
}
