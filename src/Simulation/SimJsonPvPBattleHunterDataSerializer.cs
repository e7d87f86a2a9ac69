// JSON_DATA_SOURCE_GENERATOR
using System.Collections.Generic;
using DRAROTEC;


namespace Simulation
{
	/// <summary>
	/// Holds one PvP battle hunter entry; every field starts at a non-null default, so a key
	/// missing from the JSON leaves 0, an empty string, an empty array or a fresh nested object in
	/// place.
	/// </summary>
	public class SimJsonPvPBattleHunterData
	{
		public int id = 0;
		public int rank = 0;
		public int limit = 0;
		public string name = string.Empty;
		public string rate = string.Empty;
		public SimJsonPvPFormationData[] formation = new SimJsonPvPFormationData[0];
		public SimJsonPvPQuestMonsterInfo[] monster = new SimJsonPvPQuestMonsterInfo[0];
		public SimJsonPvPRivalQuestData rivalQuestData = new SimJsonPvPRivalQuestData();
		
	}
	
	public class SimJsonPvPBattleHunterDataSerializer
	{
		public static string Serialize( SimJsonPvPBattleHunterData __data )
		{
			// Builds the dictionary tree with SerializeJsonData, then renders it to text.
			return SerializeJsonData( __data ).ToString( true, true );
		}
		
		/// <summary>
		/// Fills a new instance key by key; keys may come in any order and absent keys keep their
		/// defaults.
		/// </summary>
		public static SimJsonPvPBattleHunterData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			var __data = new SimJsonPvPBattleHunterData();
			while (true) {
				var token_ = __reader.GetToken();
				// An opening brace is skipped, so this works whether or not the caller already
				// consumed it; a closing brace or a System0 token ends the object.
				if (token_.type == SysJsonToken.Type.ObjectBegin) continue;
				if (token_.type == SysJsonToken.Type.ObjectEnd) break;
				if (token_.type == SysJsonToken.Type.System0) break;
				switch (token_.GetString()) {
														case "id":
					{
								 						// Numbers are read as long and cast to int; in an
								 						// unchecked context only the low 32 bits stay, so
								 						// 4294967297 becomes 1.
								 						__data.id = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "name":
					{
								 						__data.name = __reader.GetToken().GetString();
		
									break;
					}
										case "rank":
					{
								 						__data.rank = (int)__reader.GetToken().GetLong();
		
									break;
					}
										case "rate":
					{
								 						__data.rate = __reader.GetToken().GetString();
		
									break;
					}
										case "formation":
					{
								 						var array_ = new List<SimJsonPvPFormationData>();
						while (true) {
							// The token opening each element is taken here, so the element
							// deserializer starts at that element's first key; ArrayEnd or System0
							// stops the list.
							var token0_ = __reader.GetToken();
							if (token0_.type == SysJsonToken.Type.ArrayBegin) { continue; }
							if (token0_.type == SysJsonToken.Type.ArrayEnd) { break; }
							if (token0_.type == SysJsonToken.Type.System0) { break; }
							array_.Add(SimJsonPvPFormationDataSerializer.DeserializeJsonReader( __reader ));
						}
						// The default array is replaced, so an empty JSON array gives a length-0
						// array.
						__data.formation = array_.ToArray();
		
									break;
					}
										case "monster":
					{
								 						var array_ = new List<SimJsonPvPQuestMonsterInfo>();
						while (true) {
							var token0_ = __reader.GetToken();
							if (token0_.type == SysJsonToken.Type.ArrayBegin) { continue; }
							if (token0_.type == SysJsonToken.Type.ArrayEnd) { break; }
							if (token0_.type == SysJsonToken.Type.System0) { break; }
							array_.Add(SimJsonPvPQuestMonsterInfoSerializer.DeserializeJsonReader( __reader ));
						}
						__data.monster = array_.ToArray();
		
									break;
					}
										case "rivalQuestData":
					{
								 						// No value token is read here: the reader is passed
								 						// on at the nested object's opening brace.
								 						__data.rivalQuestData = SimJsonPvPRivalQuestDataSerializer.DeserializeJsonReader( __reader );
		
									break;
					}
										case "limit":
					{
								 						__data.limit = (int)__reader.GetToken().GetLong();
		
									break;
					}
										
				default:
					// Unknown keys go to SysJsonUtil.CheckOptionParams with this type's name and
					// the reader.
					SysJsonUtil.CheckOptionParams("SimJsonPvPBattleHunterData", token_.GetString(), __reader);
					break;
				}
			}
			return __data;
		}
		
		/// <summary>
		/// Writes each field under its JSON key, widening ints to long; the key order differs from
		/// the declaration, but DeserializeJsonReader matches keys by name.
		/// </summary>
		public static SysJsonData SerializeJsonData( SimJsonPvPBattleHunterData __data )
		{
			var __out = SysJsonData.CreateDictionary();
					__out["id"] = (long)__data.id;
								__out["name"] = __data.name;
								__out["rank"] = (long)__data.rank;
								__out["rate"] = __data.rate;
								{
						// For an empty array the loop never runs, so nothing is written under
						// "formation"; otherwise each element is serialized and appended in order.
						int childcnt = __data.formation.Length;
						for (int i = 0; i < childcnt; ++i) {
							__out["formation"].Add(SimJsonPvPFormationDataSerializer.SerializeJsonData( __data.formation[i] ));
						}
					}
										{
						int childcnt = __data.monster.Length;
						for (int i = 0; i < childcnt; ++i) {
							__out["monster"].Add(SimJsonPvPQuestMonsterInfoSerializer.SerializeJsonData( __data.monster[i] ));
						}
					}
										__out["rivalQuestData"] = SimJsonPvPRivalQuestDataSerializer.SerializeJsonData( __data.rivalQuestData );
								__out["limit"] = (long)__data.limit;
												return __out;
		}
		
	}
}
