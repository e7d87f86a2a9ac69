/*
 * Converts a SimJsonGearBaseData record to and from JSON through the DRAROTEC JSON types.
 * DeserializeJsonReader pulls tokens from a SysJsonReader. It takes each key token and then reads
 * the token after it as the value. It hands awake, evolution, orbSlotInfo and sellReward to their
 * own serializers on the same reader, so each nested call resumes where the outer loop stopped.
 * SerializeJsonData goes the other way and builds a SysJsonData dictionary key by key, which
 * Serialize turns into a string. A value survives a round trip only if its key string matches in
 * both methods.
 */
using System.Collections.Generic;

namespace Simulation
{
	/// <summary>
	/// jsonデータ保持用クラス
	/// </summary>
	public class SimJsonGearBaseDataSerializer
	{
		static Dictionary<string, int> keyTable;

		/// <summary>
		/// Text form of SerializeJsonData; the two boolean flags are passed straight to
		/// SysJsonData.ToString.
		/// </summary>
		public static string Serialize( SimJsonGearBaseData __data )
		{
			return	SerializeJsonData( __data ).ToString( true, true );
		}

		/// <summary>
		/// Returns after the object's ObjectEnd, or at an Unknown token, with whatever fields were
		/// filled by then. Keys absent from the input keep the values a new SimJsonGearBaseData
		/// starts with, and a key seen twice keeps its last value.
		/// </summary>
		public static SimJsonGearBaseData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			SimJsonGearBaseData obj = new SimJsonGearBaseData();

			while(true)
			{
				DRAROTEC.SysJsonToken	token = __reader.GetToken();

				// An ObjectBegin token is skipped without reading a key, so the method works
				// whether or not the caller has already consumed the opening token.
				if( token.type != DRAROTEC.SysJsonToken.Type.ObjectBegin )
				{
					if( token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd )
					{
						break;
					}
				
					if( token.type == DRAROTEC.SysJsonToken.Type.Unknown )
					{
						break;
					}

					// Any token other than ObjectBegin, ObjectEnd or Unknown is taken as a key.
					// Each case below then reads exactly one more token, or one nested structure,
					// as its value, which keeps the reader aligned on the next key.
					string key = token.GetString();

					switch(key)
					{
						case "id":
							// Integers arrive as long and are narrowed with an explicit cast;
							// outside a checked context a value beyond the int range keeps only
							// its low 32 bits, so 4294967297 becomes 1.
							obj.id = (int) __reader.GetToken().GetLong();
							break;
							
						case "name":
							obj.name = __reader.GetToken().GetString();
							break;
							
						case "cost":
							obj.cost = (int) __reader.GetToken().GetLong();
							break;
							
						case "attackType":
							obj.attackType = __reader.GetToken().GetString();
							break;
							
						case "rarity":
							obj.rarity = (int) __reader.GetToken().GetLong();
							break;
							
						case "type":
							obj.type = (int) __reader.GetToken().GetLong();
							break;
							
						case "typeText":
							obj.typeText = __reader.GetToken().GetString();
							break;
							
						case "gearBurstId":
								obj.gearBurstId = (int) __reader.GetToken().GetLong();
							break;
							
						case "gearBurstName":
							obj.gearBurstName = __reader.GetToken().GetString();
							break;
							
						case "gearBurstBattleName":
							obj.gearBurstBattleName = __reader.GetToken().GetString();
							break;
							
						case "text":
							obj.text = __reader.GetToken().GetString();
							break;
							
						case "exceedLimitMax":
							obj.exceedLimitMax = (int) __reader.GetToken().GetLong();
							break;
							
						case "monsterId":
							obj.monsterId = (int) __reader.GetToken().GetLong();
							break;
							
						case "classis":
							obj.classis = (int) __reader.GetToken().GetLong();
							break;
							
						case "classisText":
							obj.classisText = __reader.GetToken().GetString();
							break;
							
						case "familia":
							obj.familia = (int) __reader.GetToken().GetLong();
							break;
							
						case "familiaText":
							obj.familiaText = __reader.GetToken().GetString();
							break;
							
						case "purpose":
							obj.purpose = (int) __reader.GetToken().GetLong();
							break;
							
						case "exp":
							obj.exp = (int) __reader.GetToken().GetLong();
							break;
							
						case "price":
							obj.price = (int) __reader.GetToken().GetLong();
							break;
							
						case "breedExp":
							obj.breedExp = (int) __reader.GetToken().GetLong();
							break;
							
						case "power":
							// Reals arrive as double and are narrowed to float, so a value such as
							// 0.1 is stored as the nearest float, not the exact double.
							obj.power = (float) __reader.GetToken().GetDouble();
							break;
							
						case "critical":
							obj.critical = (float) __reader.GetToken().GetDouble();
							break;
							
						case "hp":
							obj.hp = (float) __reader.GetToken().GetDouble();
							break;
							
						case "fire":
							obj.fire = (float) __reader.GetToken().GetDouble();
							break;
							
						case "water":
							obj.water = (float) __reader.GetToken().GetDouble();
							break;
							
						case "wood":
							obj.wood = (float) __reader.GetToken().GetDouble();
							break;
							
						case "light":
							obj.light = (float) __reader.GetToken().GetDouble();
							break;
							
						case "dark":
							obj.dark = (float) __reader.GetToken().GetDouble();
							break;
							
						case "growth":
							obj.growth = (int) __reader.GetToken().GetLong();
							break;
							
						case "awake":
							// This array loop is used by every list key below. The first token
							// read is the ArrayBegin and is skipped, each further token that is
							// not ArrayEnd or Unknown starts one element, and ArrayEnd ends the
							// list. For object elements that token is the element's opening token,
							// already consumed, and the element deserializer reads the rest; for
							// two objects the loop itself sees ArrayBegin, ObjectBegin,
							// ObjectBegin, ArrayEnd and yields two entries. An empty array yields
							// a zero-length array, not null.
							List<SimJsonGearAwakeBaseData>	awakelist = new List<SimJsonGearAwakeBaseData>();
							while(true)
							{
								DRAROTEC.SysJsonToken	awakeToken = __reader.GetToken();

								if(awakeToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}

								if(awakeToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
				
								if(awakeToken.type == DRAROTEC.SysJsonToken.Type.Unknown)
								{
									break;
								}
								awakelist.Add( SimJsonGearAwakeBaseDataSerializer.DeserializeJsonReader( __reader ) );
							}
							obj.awake = awakelist.ToArray();
							break;
							
						case "evolution":
							List<SimJsonGearEvolutionBaseData>	evolutionlist = new List<SimJsonGearEvolutionBaseData>();
							while(true)
							{
								DRAROTEC.SysJsonToken	evolutionToken = __reader.GetToken();

								if(evolutionToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}

								if(evolutionToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
				
								if(evolutionToken.type == DRAROTEC.SysJsonToken.Type.Unknown)
								{
									break;
								}
								evolutionlist.Add( SimJsonGearEvolutionBaseDataSerializer.DeserializeJsonReader( __reader ) );
							}
							obj.evolution = evolutionlist.ToArray();
							break;
							
						case "medal":
							obj.medal = (int) __reader.GetToken().GetLong();
							break;
							
						case "sellReward":
							// Unlike the scalar cases, no value token is read here; the reader is
							// handed over with the value's first token still unread.
							obj.sellReward = SimJsonRewardDataSerializer.DeserializeJsonReader( __reader );
							break;
							
						case "affectId":
							obj.affectId = (int) __reader.GetToken().GetLong();
							break;
							
						case "orbSlot":
							obj.orbSlot = (int) __reader.GetToken().GetLong();
							break;
							
						case "orbSlotInfo":
							List<SimJsonOrbSlotInfoBaseData>	orbSlotInfolist = new List<SimJsonOrbSlotInfoBaseData>();
							while(true)
							{
								DRAROTEC.SysJsonToken	orbSlotInfoToken = __reader.GetToken();

								if(orbSlotInfoToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}

								if(orbSlotInfoToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
				
								if(orbSlotInfoToken.type == DRAROTEC.SysJsonToken.Type.Unknown)
								{
									break;
								}
								orbSlotInfolist.Add( SimJsonOrbSlotInfoBaseDataSerializer.DeserializeJsonReader( __reader ) );
							}
							obj.orbSlotInfo = orbSlotInfolist.ToArray();
							break;
							
						case "orbSlotStrRate":
							obj.orbSlotStrRate = (int) __reader.GetToken().GetLong();
							break;
							
						case "orbSlotExRate":
							obj.orbSlotExRate = (int) __reader.GetToken().GetLong();
							break;
							
						case "orbSlotLevelupId":
							obj.orbSlotLevelupId = (int) __reader.GetToken().GetLong();
							break;
							
						case "modelId":
							obj.modelId = (int) __reader.GetToken().GetLong();
							break;
							
						case "potentialIds":
							List<int>	potentialIdslist = new List<int>();
							while(true)
							{
								DRAROTEC.SysJsonToken	potentialIdToken = __reader.GetToken();

								if(potentialIdToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}

								if(potentialIdToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
				
								if(potentialIdToken.type == DRAROTEC.SysJsonToken.Type.Unknown)
								{
									break;
								}
								// For integer lists the loop token is itself the value, so no
								// extra token is read; each long is narrowed to int as for the
								// scalar keys.
								potentialIdslist.Add( (int) potentialIdToken.GetLong() );
							}
							obj.potentialIds = potentialIdslist.ToArray();
							break;
							
						case "gvgPotentialIds":
							List<int>	gvgPotentialIdslist = new List<int>();
							while(true)
							{
								DRAROTEC.SysJsonToken	gvgPotentialIdToken = __reader.GetToken();

								if(gvgPotentialIdToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}

								if(gvgPotentialIdToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
				
								if(gvgPotentialIdToken.type == DRAROTEC.SysJsonToken.Type.Unknown)
								{
									break;
								}
								gvgPotentialIdslist.Add( (int) gvgPotentialIdToken.GetLong() );
							}
							obj.gvgPotentialIds = gvgPotentialIdslist.ToArray();
							break;
							
						case "redirect":
							List<int>	redirectlist = new List<int>();
							while(true)
							{
								DRAROTEC.SysJsonToken	redirectToken = __reader.GetToken();

								if(redirectToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}

								if(redirectToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
				
								if(redirectToken.type == DRAROTEC.SysJsonToken.Type.Unknown)
								{
									break;
								}
								redirectlist.Add( (int) redirectToken.GetLong() );
							}
							obj.redirect = redirectlist.ToArray();
							break;
							
						case "skillLvup":
							obj.skillLvup = (int) __reader.GetToken().GetLong();
							break;
							
						case "sameMonsterIds":
							List<int>	sameMonsterIdslist = new List<int>();
							while(true)
							{
								DRAROTEC.SysJsonToken	sameMonsterIdToken = __reader.GetToken();

								if(sameMonsterIdToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}

								if(sameMonsterIdToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
				
								if(sameMonsterIdToken.type == DRAROTEC.SysJsonToken.Type.Unknown)
								{
									break;
								}
								sameMonsterIdslist.Add( (int) sameMonsterIdToken.GetLong() );
							}
							obj.sameMonsterIds = sameMonsterIdslist.ToArray();
							break;
							
						case "sameMonsterOrbIds":
							List<int>	sameMonsterOrbIdslist = new List<int>();
							while(true)
							{
								DRAROTEC.SysJsonToken	sameMonsterOrbIdToken = __reader.GetToken();

								if(sameMonsterOrbIdToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}

								if(sameMonsterOrbIdToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
				
								if(sameMonsterOrbIdToken.type == DRAROTEC.SysJsonToken.Type.Unknown)
								{
									break;
								}
								sameMonsterOrbIdslist.Add( (int) sameMonsterOrbIdToken.GetLong() );
							}
							obj.sameMonsterOrbIds = sameMonsterOrbIdslist.ToArray();
							break;
							
						case "categoryId":
							obj.categoryId = (int) __reader.GetToken().GetLong();
							break;
							
						case "gearExAffect":
							obj.gearExAffect = (int) __reader.GetToken().GetLong();
							break;
							
						case "startTime":
							// startTime and endTime stay long without narrowing, unlike the other
							// integer keys.
							obj.startTime = __reader.GetToken().GetLong();
							break;
							
						case "endTime":
							obj.endTime = __reader.GetToken().GetLong();
							break;
							
						default:
							// Keys not matched above are passed, with the type name and the
							// reader, to CheckOptionParams. Their value token is not read here, so
							// keeping the reader aligned depends on that call.
							DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGearBaseData", token.GetString(), __reader );
							break;
					}
				}
			}

			return obj;
		}

		/// <summary>
		/// Builds a SysJsonData dictionary whose keys mirror the deserializer's cases one for one,
		/// assigning scalars directly.
		/// </summary>
		public static DRAROTEC.SysJsonData	SerializeJsonData( SimJsonGearBaseData __data )
		{
			DRAROTEC.SysJsonData	json = DRAROTEC.SysJsonData.CreateDictionary();
			json["id"] = __data.id;
			json["name"] = __data.name;
			json["cost"] = __data.cost;
			json["attackType"] = __data.attackType;
			json["rarity"] = __data.rarity;
			json["type"] = __data.type;
			json["typeText"] = __data.typeText;
			json["gearBurstId"] = __data.gearBurstId;
			json["gearBurstName"] = __data.gearBurstName;
			json["gearBurstBattleName"] = __data.gearBurstBattleName;
			json["text"] = __data.text;
			json["exceedLimitMax"] = __data.exceedLimitMax;
			json["monsterId"] = __data.monsterId;
			json["classis"] = __data.classis;
			json["classisText"] = __data.classisText;
			json["familia"] = __data.familia;
			json["familiaText"] = __data.familiaText;
			json["purpose"] = __data.purpose;
			json["exp"] = __data.exp;
			json["price"] = __data.price;
			json["breedExp"] = __data.breedExp;
			json["power"] = __data.power;
			json["critical"] = __data.critical;
			json["hp"] = __data.hp;
			json["fire"] = __data.fire;
			json["water"] = __data.water;
			json["wood"] = __data.wood;
			json["light"] = __data.light;
			json["dark"] = __data.dark;
			json["growth"] = __data.growth;
			// Each array field is written by appending to its key one element at a time; the
			// element is the string returned by Serialize, not a SysJsonData. A null array makes
			// foreach throw NullReferenceException. With a zero-length array the loop body never
			// runs, so this key is never accessed.
			foreach(var o in __data.awake)
			{
				json["awake"].Add(SimJsonGearAwakeBaseDataSerializer.Serialize(o));
			}
			foreach(var o in __data.evolution)
			{
				json["evolution"].Add(SimJsonGearEvolutionBaseDataSerializer.Serialize(o));
			}
			json["medal"] = __data.medal;
			// sellReward is likewise stored as the string from Serialize.
			json["sellReward"] = SimJsonRewardDataSerializer.Serialize(__data.sellReward);
			json["affectId"] = __data.affectId;
			json["orbSlot"] = __data.orbSlot;
			foreach(var o in __data.orbSlotInfo)
			{
				json["orbSlotInfo"].Add(SimJsonOrbSlotInfoBaseDataSerializer.Serialize(o));
			}
			json["orbSlotStrRate"] = __data.orbSlotStrRate;
			json["orbSlotExRate"] = __data.orbSlotExRate;
			json["orbSlotLevelupId"] = __data.orbSlotLevelupId;
			json["modelId"] = __data.modelId;
			foreach(var o in __data.potentialIds)
			{
				// Ints are widened to long before Add, matching the long the deserializer reads
				// back with GetLong.
				json["potentialIds"].Add((long)o);
			}
			foreach(var o in __data.gvgPotentialIds)
			{
				json["gvgPotentialIds"].Add((long)o);
			}
			foreach(var o in __data.redirect)
			{
				json["redirect"].Add((long)o);
			}
			json["skillLvup"] = __data.skillLvup;
			foreach(var o in __data.sameMonsterIds)
			{
				json["sameMonsterIds"].Add((long)o);
			}
			foreach(var o in __data.sameMonsterOrbIds)
			{
				json["sameMonsterOrbIds"].Add((long)o);
			}
			json["categoryId"] = __data.categoryId;
			json["gearExAffect"] = __data.gearExAffect;
			// startTime and endTime are written as long, so no narrowing happens on either side of
			// the round trip.
			json["startTime"] = __data.startTime;
			json["endTime"] = __data.endTime;
	
			return json;
		}
	}
}
