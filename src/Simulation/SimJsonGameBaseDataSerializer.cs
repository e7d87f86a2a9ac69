/*
 * Converts a SimJsonGameBaseData aggregate to and from the DRAROTEC JSON types, handing every
 * nested record to that record's own serializer. Reading is token-driven. DeserializeJsonReader
 * pulls a key token and switches on its text. Depending on the key, it reads one scalar token,
 * passes the reader to a nested object serializer, or runs an inner loop that calls an element
 * serializer once per array element. Writing goes the other way: SerializeJsonData fills a
 * dictionary under the same key names, and Serialize formats that dictionary as text. The methods
 * are static and keep no state of their own; the reader's position is the only thing carried from
 * call to call.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// Holds only static methods and no fields, so callers use it without creating an instance.
    /// </summary>
    public class SimJsonGameBaseDataSerializer
    {
        /// <summary>
        /// Produces text by building the whole SysJsonData tree through SerializeJsonData and then
        /// formatting it with ToString. The two boolean arguments are passed unchanged, and what
        /// they control is defined by SysJsonData. An exception raised while the tree is built,
        /// such as one from a null array field, surfaces here before any text exists.
        /// </summary>
        public static string Serialize(SimJsonGameBaseData __data)
        {
			return SerializeJsonData(__data).ToString(true, true);
        }

        /// <summary>
        /// Reads one object from the reader's current position and always returns a new instance,
        /// even when no key matches. The caller may position the reader before the object's opening
        /// brace or just after it, because a leading ObjectBegin is skipped. Keys may arrive in any
        /// order. A field whose key never appears keeps whatever value a new SimJsonGameBaseData
        /// starts with.
        /// </summary>
        public static SimJsonGameBaseData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
        {
        	// Created before the loop so that an empty object, or a reader that reports Invalid at
        	// once, still yields a non-null result.
        	SimJsonGameBaseData data = new SimJsonGameBaseData();
									
        	// Each pass consumes one key token, and then the switch consumes that key's value, so
        	// the next pass starts at the following key. Only ObjectEnd or Invalid leaves the
        	// loop. No depth is tracked, so every nested reader called below must consume its
        	// whole value; if it stopped early, a leftover token would be read here as a key.
        	while (true) {
				// This token is expected to be a key or a structural marker. Values are never read
				// here; they are read inside the matching case.
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				
				// Skipped rather than counted. Any ObjectBegin at key position is ignored,
				// including this object's own opening brace when the caller has not consumed it.
				if ( token.type == SysJsonToken.Type.ObjectBegin )
					continue;
				
				// The closing brace is consumed before the break, so the reader is left just past
				// this object. A caller looping over an array of these objects then sees the next
				// element or the ArrayEnd.
				if ( token.type == SysJsonToken.Type.ObjectEnd )
					break;
				
				// No exception is thrown here. When the reader reports Invalid, the fields filled
				// in so far are returned as they are; if res had already been read, only res
				// carries input data and every other field keeps its initial value.
				if ( token.type == SysJsonToken.Type.Invalid )
					break;
				
				// The token text is used as the key. A C# string switch matches exactly and is
				// case-sensitive, so a key such as "Res" or "gearbase" falls to the default
				// branch.
				switch ( token.GetString() )
				{
				    // A scalar key reads its value with exactly one more GetToken call, so the
				    // value must be the very next token after the key.
				    case "res":
				    // The value is read as a 64-bit integer and narrowed to int. In the default
				    // unchecked context a value outside the int range keeps only its low 32 bits;
				    // for example 4294967297, which is 2^32 + 1, becomes 1.
				    data.res = (int)__reader.GetToken().GetLong();
				    break;
				    
				    case "msg":
				    // The text is stored exactly as GetString returns it; nothing here trims,
				    // checks or defaults it.
				    data.msg = __reader.GetToken().GetString();
				    break;
				    
				    case "stat":
				    // Read like res: a 64-bit read followed by the same narrowing to int, with the
				    // same wrap on out-of-range values.
				    data.stat = (int)__reader.GetToken().GetLong();
				    break;
				    
				    case "hash":
				    // A repeated "hash" key overwrites the earlier value, and the same is true of
				    // every key in this switch, because each case assigns instead of merging.
				    data.hash = __reader.GetToken().GetString();
				    break;
				    
				    // Every array-valued key follows this pattern: a fresh list for each
				    // occurrence, an inner loop that reads one token per element, and a final
				    // ToArray. Because the list is new each time, a key that appears twice
				    // replaces the earlier array instead of adding to it.
				    case "monster":
				    	// All sections of a C# switch share one scope, so each case's list needs a
				    	// name no other case uses. subToken can repeat across cases only because
				    	// it is declared inside each while body.
				    	List<Simulation.SimJsonMonsterBaseData> monsterlist = new List<Simulation.SimJsonMonsterBaseData>();
						// Trace for [ {a}, {b} ]: ArrayBegin is skipped. The first ObjectBegin is
						// consumed and the element reader is called from the token after it, and
						// the second element is handled the same way. ArrayEnd then stops the loop
						// with two entries in the list.
						while (true) {
							// Each pass reads exactly one token before deciding whether to stop or
							// to read an element, so the element reader never sees the token
							// checked here.
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							// The opening bracket is skipped and not counted. Like ObjectBegin in
							// the outer loop, an ArrayBegin met at element position would also
							// just be skipped.
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							// ArrayEnd is consumed here, so the next token the outer loop reads is
							// the following key or the object's ObjectEnd.
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							// Invalid stops element reading without an error. The elements read so
							// far are still stored below, and the outer loop then asks the reader
							// for another token.
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							// The token that passed the checks above has already been consumed, so
							// the element reader starts from the token after it. For an object
							// element, that consumed token is the element's opening brace.
							monsterlist.Add (SimJsonMonsterBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						// An empty JSON array, which gives ArrayBegin and then ArrayEnd, produces
						// a zero-length array, not null.
						data.monster = monsterlist.ToArray();
				    break;
				    
				    // Element types are fixed per key. A change to this element type needs this
				    // list type, this reader call and the matching loop in SerializeJsonData to
				    // change together.
				    case "monsterPassiveBase":
				    	List<Simulation.SimJsonMonsterPassiveBaseData> monsterPassiveBaselist = new List<Simulation.SimJsonMonsterPassiveBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							monsterPassiveBaselist.Add (SimJsonMonsterPassiveBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						// The assignment happens however the inner loop ended, so after an Invalid
						// token this field holds a shorter array instead of keeping its old value.
						data.monsterPassiveBase = monsterPassiveBaselist.ToArray();
				    break;
				    
				    // gearBase and gearBurstBase are separate keys with separate element types.
				    // Data under one key is never read into the other's array.
				    case "gearBase":
				    	List<Simulation.SimJsonGearBaseData> gearBaselist = new List<Simulation.SimJsonGearBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							gearBaselist.Add (SimJsonGearBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.gearBase = gearBaselist.ToArray();
				    break;
				    
				    // Read only by its own exact label. The shared "gear" prefix with gearBase
				    // plays no part, because string case labels never match on prefixes.
				    case "gearBurstBase":
				    	List<Simulation.SimJsonGearBurstBaseData> gearBurstBaselist = new List<Simulation.SimJsonGearBurstBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							gearBurstBaselist.Add (SimJsonGearBurstBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.gearBurstBase = gearBurstBaselist.ToArray();
				    break;
				    
				    // abilityBase and abilityMoncoreBase run the same inner loop but call
				    // different element readers, so their arrays hold different types even though
				    // the JSON shapes may look alike.
				    case "abilityBase":
				    	List<Simulation.SimJsonAbilityBaseData> abilityBaselist = new List<Simulation.SimJsonAbilityBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							abilityBaselist.Add (SimJsonAbilityBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.abilityBase = abilityBaselist.ToArray();
				    break;
				    
				    // The element reader is handed the reader directly and returns one element per
				    // call. After each call this loop reads the next token itself, so the element
				    // reader must leave the reader just past its element.
				    case "abilityMoncoreBase":
				    	List<Simulation.SimJsonAbilityMoncoreBaseData> abilityMoncoreBaselist = new List<Simulation.SimJsonAbilityMoncoreBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							abilityMoncoreBaselist.Add (SimJsonAbilityMoncoreBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.abilityMoncoreBase = abilityMoncoreBaselist.ToArray();
				    break;
				    
				    // A new array key needs a case here and a loop in SerializeJsonData. A key
				    // present only here is read but never written; a key present only there is
				    // written but goes to the default branch when read back.
				    case "gearPotentialBase":
				    	List<Simulation.SimJsonGearPotentialBaseData> gearPotentialBaselist = new List<Simulation.SimJsonGearPotentialBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							gearPotentialBaselist.Add (SimJsonGearPotentialBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.gearPotentialBase = gearPotentialBaselist.ToArray();
				    break;
				    
				    // Trace for a one-element array [ {x} ]: ArrayBegin is skipped, ObjectBegin is
				    // consumed and one element is read, and ArrayEnd ends the loop, so gemBase
				    // gets length 1.
				    case "gemBase":
				    	List<Simulation.SimJsonGemBaseData> gemBaselist = new List<Simulation.SimJsonGemBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							gemBaselist.Add (SimJsonGemBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.gemBase = gemBaselist.ToArray();
				    break;
				    
				    case "orbBase":
				    	List<Simulation.SimJsonOrbBaseData> orbBaselist = new List<Simulation.SimJsonOrbBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							orbBaselist.Add (SimJsonOrbBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.orbBase = orbBaselist.ToArray();
				    break;
				    
				    case "soulBase":
				    	List<Simulation.SimJsonSoulBaseData> soulBaselist = new List<Simulation.SimJsonSoulBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							soulBaselist.Add (SimJsonSoulBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.soulBase = soulBaselist.ToArray();
				    break;
				    
				    // Last array before the single-object case below; the following key shows how
				    // a nested non-array value is handed off.
				    case "worldBase":
				    	List<Simulation.SimJsonWorldBaseData> worldBaselist = new List<Simulation.SimJsonWorldBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							worldBaselist.Add (SimJsonWorldBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.worldBase = worldBaselist.ToArray();
				    break;
				    
				    // levelBaseData is one nested object, not an array. The reader is passed on
				    // without any token being read first, so the nested reader sees the value from
				    // its opening brace onward.
				    case "levelBaseData":
				    data.levelBaseData = SimJsonLevelBaseDataSerializer.DeserializeJsonReader(__reader);
				    break;
				    
				    // The quest keys from here through contestQuestData all hold
				    // SimJsonQuestBaseData and share one element reader. Only the key decides
				    // which field receives the array, so a quest filed under the wrong key is read
				    // without complaint.
				    case "gachaQuestData":
				    	List<Simulation.SimJsonQuestBaseData> gachaQuestDatalist = new List<Simulation.SimJsonQuestBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							gachaQuestDatalist.Add (SimJsonQuestBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						// Each quest key builds its own list, so no two quest arrays share a list
						// even though their element type is the same.
						data.gachaQuestData = gachaQuestDatalist.ToArray();
				    break;
				    
				    // Reads into eventQuestData alone; an earlier gachaQuestData array is left
				    // unchanged because each case assigns only its own field.
				    case "eventQuestData":
				    	List<Simulation.SimJsonQuestBaseData> eventQuestDatalist = new List<Simulation.SimJsonQuestBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							eventQuestDatalist.Add (SimJsonQuestBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.eventQuestData = eventQuestDatalist.ToArray();
				    break;
				    
				    case "compeQuestData":
				    	List<Simulation.SimJsonQuestBaseData> compeQuestDatalist = new List<Simulation.SimJsonQuestBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							compeQuestDatalist.Add (SimJsonQuestBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.compeQuestData = compeQuestDatalist.ToArray();
				    break;
				    
				    case "adventQuestData":
				    	List<Simulation.SimJsonQuestBaseData> adventQuestDatalist = new List<Simulation.SimJsonQuestBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							adventQuestDatalist.Add (SimJsonQuestBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.adventQuestData = adventQuestDatalist.ToArray();
				    break;
				    
				    case "gvgQuestData":
				    	List<Simulation.SimJsonQuestBaseData> gvgQuestDatalist = new List<Simulation.SimJsonQuestBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							gvgQuestDatalist.Add (SimJsonQuestBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.gvgQuestData = gvgQuestDatalist.ToArray();
				    break;
				    
				    case "towerQuestData":
				    	List<Simulation.SimJsonQuestBaseData> towerQuestDatalist = new List<Simulation.SimJsonQuestBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							towerQuestDatalist.Add (SimJsonQuestBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.towerQuestData = towerQuestDatalist.ToArray();
				    break;
				    
				    case "regionQuestData":
				    	List<Simulation.SimJsonQuestBaseData> regionQuestDatalist = new List<Simulation.SimJsonQuestBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							regionQuestDatalist.Add (SimJsonQuestBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.regionQuestData = regionQuestDatalist.ToArray();
				    break;
				    
				    case "pvpQuestData":
				    	List<Simulation.SimJsonQuestBaseData> pvpQuestDatalist = new List<Simulation.SimJsonQuestBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							pvpQuestDatalist.Add (SimJsonQuestBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.pvpQuestData = pvpQuestDatalist.ToArray();
				    break;
				    
				    // Last of the keys that share SimJsonQuestBaseData; hunterRank below goes back
				    // to a dedicated element type.
				    case "contestQuestData":
				    	List<Simulation.SimJsonQuestBaseData> contestQuestDatalist = new List<Simulation.SimJsonQuestBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							contestQuestDatalist.Add (SimJsonQuestBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.contestQuestData = contestQuestDatalist.ToArray();
				    break;
				    
				    // Each rank entry comes from SimJsonHunterRankBaseDataSerializer; an empty
				    // array here yields zero entries, not null.
				    case "hunterRank":
				    	List<Simulation.SimJsonHunterRankBaseData> hunterRanklist = new List<Simulation.SimJsonHunterRankBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							hunterRanklist.Add (SimJsonHunterRankBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.hunterRank = hunterRanklist.ToArray();
				    break;
				    
				    case "tickerData":
				    	List<Simulation.SimJsonTickerBaseData> tickerDatalist = new List<Simulation.SimJsonTickerBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							tickerDatalist.Add (SimJsonTickerBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.tickerData = tickerDatalist.ToArray();
				    break;
				    
				    // The key is monsterAffectBase, but the element type and reader are
				    // SimJsonMonsterAffectData ones, without "Base". Search the JSON by the key
				    // text, not the type name.
				    case "monsterAffectBase":
				    	List<Simulation.SimJsonMonsterAffectData> monsterAffectBaselist = new List<Simulation.SimJsonMonsterAffectData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							monsterAffectBaselist.Add (SimJsonMonsterAffectDataSerializer.DeserializeJsonReader(__reader));
						}
						data.monsterAffectBase = monsterAffectBaselist.ToArray();
				    break;
				    
				    case "tipsBaseData":
				    	List<Simulation.SimJsonTipsBaseData> tipsBaseDatalist = new List<Simulation.SimJsonTipsBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							tipsBaseDatalist.Add (SimJsonTipsBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.tipsBaseData = tipsBaseDatalist.ToArray();
				    break;
				    
				    case "webBaseData":
				    	List<Simulation.SimJsonWebBaseData> webBaseDatalist = new List<Simulation.SimJsonWebBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							webBaseDatalist.Add (SimJsonWebBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.webBaseData = webBaseDatalist.ToArray();
				    break;
				    
				    // Options are read as a plain array like the others; nothing here checks for
				    // duplicate entries, so every element read is kept in order.
				    case "optionSettingBase":
				    	List<Simulation.SimJsonOptionSettingBaseData> optionSettingBaselist = new List<Simulation.SimJsonOptionSettingBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							optionSettingBaselist.Add (SimJsonOptionSettingBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.optionSettingBase = optionSettingBaselist.ToArray();
				    break;
				    
				    // gearAffectBaseData, gearAffectEx and gearAffectExInfo are three distinct
				    // keys with three distinct element types and readers.
				    case "gearAffectBaseData":
				    	List<Simulation.SimJsonGearAffectBaseData> gearAffectBaseDatalist = new List<Simulation.SimJsonGearAffectBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							gearAffectBaseDatalist.Add (SimJsonGearAffectBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.gearAffectBaseData = gearAffectBaseDatalist.ToArray();
				    break;
				    
				    case "socialAchievementBaseData":
				    	List<Simulation.SimJsonSocialAchievementBaseData> socialAchievementBaseDatalist = new List<Simulation.SimJsonSocialAchievementBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							socialAchievementBaseDatalist.Add (SimJsonSocialAchievementBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.socialAchievementBaseData = socialAchievementBaseDatalist.ToArray();
				    break;
				    
				    // itemBase and itemGroupBase below are unrelated labels; itemGroupBase is
				    // never matched by this case.
				    case "itemBase":
				    	List<Simulation.SimJsonItemBaseData> itemBaselist = new List<Simulation.SimJsonItemBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							itemBaselist.Add (SimJsonItemBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.itemBase = itemBaselist.ToArray();
				    break;
				    
				    case "requirementBase":
				    	List<Simulation.SimJsonRequirementBaseData> requirementBaselist = new List<Simulation.SimJsonRequirementBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							requirementBaselist.Add (SimJsonRequirementBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.requirementBase = requirementBaselist.ToArray();
				    break;
				    
				    case "questCategoryBase":
				    	List<Simulation.SimJsonQuestCategoryBaseData> questCategoryBaselist = new List<Simulation.SimJsonQuestCategoryBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							questCategoryBaselist.Add (SimJsonQuestCategoryBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.questCategoryBase = questCategoryBaselist.ToArray();
				    break;
				    
				    // The key ends in "Base", but the element type and reader are the
				    // SimJsonItemGroupData ones.
				    case "itemGroupBase":
				    	List<Simulation.SimJsonItemGroupData> itemGroupBaselist = new List<Simulation.SimJsonItemGroupData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							itemGroupBaselist.Add (SimJsonItemGroupDataSerializer.DeserializeJsonReader(__reader));
						}
						data.itemGroupBase = itemGroupBaselist.ToArray();
				    break;
				    
				    // premiumPackBase and premiumPackParamBaseData are separate keys; each keeps
				    // its own element type and its own array.
				    case "premiumPackBase":
				    	List<Simulation.SimJsonPremiumPackBaseData> premiumPackBaselist = new List<Simulation.SimJsonPremiumPackBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							premiumPackBaselist.Add (SimJsonPremiumPackBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.premiumPackBase = premiumPackBaselist.ToArray();
				    break;
				    
				    case "premiumPackParamBaseData":
				    	List<Simulation.SimJsonPremiumPackParamBaseData> premiumPackParamBaseDatalist = new List<Simulation.SimJsonPremiumPackParamBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							premiumPackParamBaseDatalist.Add (SimJsonPremiumPackParamBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.premiumPackParamBaseData = premiumPackParamBaseDatalist.ToArray();
				    break;
				    
				    // Like levelBaseData, guildBase is one nested object passed straight to its
				    // reader, with no array loop and no token read first.
				    case "guildBase":
				    data.guildBase = SimJsonGuildBaseDataSerializer.DeserializeJsonReader(__reader);
				    break;
				    
				    case "breedMonsterBaseData":
				    	List<Simulation.SimJsonBreedMonsterBaseData> breedMonsterBaseDatalist = new List<Simulation.SimJsonBreedMonsterBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							breedMonsterBaseDatalist.Add (SimJsonBreedMonsterBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.breedMonsterBaseData = breedMonsterBaseDatalist.ToArray();
				    break;
				    
				    case "breedMonsterMaxLevelData":
				    	List<Simulation.SimJsonBreedMonsterMaxLevelData> breedMonsterMaxLevelDatalist = new List<Simulation.SimJsonBreedMonsterMaxLevelData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							breedMonsterMaxLevelDatalist.Add (SimJsonBreedMonsterMaxLevelDataSerializer.DeserializeJsonReader(__reader));
						}
						data.breedMonsterMaxLevelData = breedMonsterMaxLevelDatalist.ToArray();
				    break;
				    
				    // The JSON key is spelled monsterLevelUpParamData, while the key at
				    // breedMonsterLvupEffectInfo uses "Lvup". Each label must match its JSON text
				    // exactly, or the value goes to the default branch.
				    case "monsterLevelUpParamData":
				    	List<Simulation.SimJsonMonsterLevelUpParamData> monsterLevelUpParamDatalist = new List<Simulation.SimJsonMonsterLevelUpParamData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							monsterLevelUpParamDatalist.Add (SimJsonMonsterLevelUpParamDataSerializer.DeserializeJsonReader(__reader));
						}
						data.monsterLevelUpParamData = monsterLevelUpParamDatalist.ToArray();
				    break;
				    
				    case "breedMonsterLvupEffectInfo":
				    	List<Simulation.SimJsonBreedMonsterLvupEffectInfo> breedMonsterLvupEffectInfolist = new List<Simulation.SimJsonBreedMonsterLvupEffectInfo>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							breedMonsterLvupEffectInfolist.Add (SimJsonBreedMonsterLvupEffectInfoSerializer.DeserializeJsonReader(__reader));
						}
						data.breedMonsterLvupEffectInfo = breedMonsterLvupEffectInfolist.ToArray();
				    break;
				    
				    // The field, the list and the element reader are all named rodInfo here, and
				    // SerializeJsonData writes the same key, so reading and writing stay paired.
				    case "rodInfo":
				    	List<Simulation.SimJsonRodInfo> rodInfolist = new List<Simulation.SimJsonRodInfo>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							rodInfolist.Add (SimJsonRodInfoSerializer.DeserializeJsonReader(__reader));
						}
						data.rodInfo = rodInfolist.ToArray();
				    break;
				    
				    case "orbSlotLevelupBaseData":
				    	List<Simulation.SimJsonOrbSlotLevelupBaseData> orbSlotLevelupBaseDatalist = new List<Simulation.SimJsonOrbSlotLevelupBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							orbSlotLevelupBaseDatalist.Add (SimJsonOrbSlotLevelupBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.orbSlotLevelupBaseData = orbSlotLevelupBaseDatalist.ToArray();
				    break;
				    
				    // monsterSkill, monsterSkillLvup and monsterSkillLvupGear are three exact
				    // labels. A string switch has no prefix matching, so the longer keys never
				    // land in this case.
				    case "monsterSkill":
				    	List<Simulation.SimJsonMonsterSkillBaseData> monsterSkilllist = new List<Simulation.SimJsonMonsterSkillBaseData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							monsterSkilllist.Add (SimJsonMonsterSkillBaseDataSerializer.DeserializeJsonReader(__reader));
						}
						data.monsterSkill = monsterSkilllist.ToArray();
				    break;
				    
				    case "monsterSkillLvup":
				    	List<Simulation.SimJsonMonsterSkillLvupData> monsterSkillLvuplist = new List<Simulation.SimJsonMonsterSkillLvupData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							monsterSkillLvuplist.Add (SimJsonMonsterSkillLvupDataSerializer.DeserializeJsonReader(__reader));
						}
						data.monsterSkillLvup = monsterSkillLvuplist.ToArray();
				    break;
				    
				    case "monsterSkillLvupGear":
				    	List<Simulation.SimJsonMonsterSkillLvupGearData> monsterSkillLvupGearlist = new List<Simulation.SimJsonMonsterSkillLvupGearData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							monsterSkillLvupGearlist.Add (SimJsonMonsterSkillLvupGearDataSerializer.DeserializeJsonReader(__reader));
						}
						data.monsterSkillLvupGear = monsterSkillLvupGearlist.ToArray();
				    break;
				    
				    case "rarityData":
				    	List<Simulation.SimJsonRarityData> rarityDatalist = new List<Simulation.SimJsonRarityData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							rarityDatalist.Add (SimJsonRarityDataSerializer.DeserializeJsonReader(__reader));
						}
						data.rarityData = rarityDatalist.ToArray();
				    break;
				    
				    case "gimmickOpenData":
				    	List<Simulation.SimJsonGimmickOpenData> gimmickOpenDatalist = new List<Simulation.SimJsonGimmickOpenData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							gimmickOpenDatalist.Add (SimJsonGimmickOpenDataSerializer.DeserializeJsonReader(__reader));
						}
						data.gimmickOpenData = gimmickOpenDatalist.ToArray();
				    break;
				    
				    case "abilitySearchData":
				    	List<Simulation.SimJsonAbilitySearchData> abilitySearchDatalist = new List<Simulation.SimJsonAbilitySearchData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							abilitySearchDatalist.Add (SimJsonAbilitySearchDataSerializer.DeserializeJsonReader(__reader));
						}
						data.abilitySearchData = abilitySearchDatalist.ToArray();
				    break;
				    
				    // gearAffectEx and gearAffectExInfo further down differ only by a suffix; each
				    // has its own label, list, element type and reader.
				    case "gearAffectEx":
				    	List<Simulation.SimJsonGearAffectEx> gearAffectExlist = new List<Simulation.SimJsonGearAffectEx>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							gearAffectExlist.Add (SimJsonGearAffectExSerializer.DeserializeJsonReader(__reader));
						}
						data.gearAffectEx = gearAffectExlist.ToArray();
				    break;
				    
				    case "gearCategory":
				    	List<Simulation.SimJsonGearCategoryData> gearCategorylist = new List<Simulation.SimJsonGearCategoryData>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							gearCategorylist.Add (SimJsonGearCategoryDataSerializer.DeserializeJsonReader(__reader));
						}
						data.gearCategory = gearCategorylist.ToArray();
				    break;
				    
				    // Last recognized key; any key not listed up to here goes to the default
				    // branch below.
				    case "gearAffectExInfo":
				    	List<Simulation.SimJsonGearAffectExInfo> gearAffectExInfolist = new List<Simulation.SimJsonGearAffectExInfo>();
						while (true) {
							DRAROTEC.SysJsonToken subToken = __reader.GetToken();
							if ( subToken.type == SysJsonToken.Type.ArrayBegin )
								continue;
		
							if ( subToken.type == SysJsonToken.Type.ArrayEnd )
								break;
				
							if ( subToken.type == SysJsonToken.Type.Invalid )
								break;
				
							gearAffectExInfolist.Add (SimJsonGearAffectExInfoSerializer.DeserializeJsonReader(__reader));
						}
						data.gearAffectExInfo = gearAffectExInfolist.ToArray();
				    break;
				    
				    // Unmatched keys end up here, including misspelled or differently cased ones.
				    default:
					// This type's name, the key text and the reader are passed to
					// CheckOptionParams. Handling the value that follows is left to that call, and
					// the outer loop then continues with whatever token the reader yields next.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGameBaseData", token.GetString(), __reader);
				    break;
				}
			}
			// Reached only through ObjectEnd or Invalid, and the returned object does not show
			// which one ended the read.
			return data;
        }
		
        /// <summary>
        /// Builds the dictionary form under the same key names the reader matches, without
        /// formatting it. Every array field must be non-null, because each loop reads Length first
        /// and a null array throws NullReferenceException. The two nested objects are passed to
        /// their serializers as they are.
        /// </summary>
        public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGameBaseData __data)
        {
        	// A fresh dictionary on each call, so two calls never share or append to the same
        	// output.
        	DRAROTEC.SysJsonData dict = DRAROTEC.SysJsonData.CreateDictionary();
			
				// The int is widened to long to match the long read on input. Widening never loses
				// a value, so anything written from an int fits back into int when read.
				dict["res"] = (DRAROTEC.SysJsonData)(long)__data.res;
				// Strings are converted directly, with no encoding or checks at this level.
				dict["msg"] = (DRAROTEC.SysJsonData)__data.msg;
				// Handled like res: widened to long, so the reader's int narrowing gets back the
				// exact value.
				dict["stat"] = (DRAROTEC.SysJsonData)(long)__data.stat;
				// Written under the same "hash" key the reader matches; nothing is computed here,
				// the stored value is written as it is.
				dict["hash"] = (DRAROTEC.SysJsonData)__data.hash;
				
				// Arrays are written by appending each element's serialized form under its key.
				// With a zero-length array the loop body never runs and the key is never accessed,
				// so nothing is written for it, and a later read leaves that field untouched.
				for (int i=0; i < __data.monster.Length; i++) {
					// Elements are appended in index order, the same order in which the reader's
					// list rebuilds them.
					dict["monster"].Add (SimJsonMonsterBaseDataSerializer.Serialize(__data.monster[i]));
				}
		
				// Paired with the monsterPassiveBase case in the reader; the key text must be kept
				// identical in both places.
				for (int i=0; i < __data.monsterPassiveBase.Length; i++) {
					dict["monsterPassiveBase"].Add (SimJsonMonsterPassiveBaseDataSerializer.Serialize(__data.monsterPassiveBase[i]));
				}
		
				for (int i=0; i < __data.gearBase.Length; i++) {
					dict["gearBase"].Add (SimJsonGearBaseDataSerializer.Serialize(__data.gearBase[i]));
				}
		
				for (int i=0; i < __data.gearBurstBase.Length; i++) {
					dict["gearBurstBase"].Add (SimJsonGearBurstBaseDataSerializer.Serialize(__data.gearBurstBase[i]));
				}
		
				for (int i=0; i < __data.abilityBase.Length; i++) {
					dict["abilityBase"].Add (SimJsonAbilityBaseDataSerializer.Serialize(__data.abilityBase[i]));
				}
		
				for (int i=0; i < __data.abilityMoncoreBase.Length; i++) {
					dict["abilityMoncoreBase"].Add (SimJsonAbilityMoncoreBaseDataSerializer.Serialize(__data.abilityMoncoreBase[i]));
				}
		
				for (int i=0; i < __data.gearPotentialBase.Length; i++) {
					dict["gearPotentialBase"].Add (SimJsonGearPotentialBaseDataSerializer.Serialize(__data.gearPotentialBase[i]));
				}
		
				for (int i=0; i < __data.gemBase.Length; i++) {
					dict["gemBase"].Add (SimJsonGemBaseDataSerializer.Serialize(__data.gemBase[i]));
				}
		
				for (int i=0; i < __data.orbBase.Length; i++) {
					dict["orbBase"].Add (SimJsonOrbBaseDataSerializer.Serialize(__data.orbBase[i]));
				}
		
				for (int i=0; i < __data.soulBase.Length; i++) {
					dict["soulBase"].Add (SimJsonSoulBaseDataSerializer.Serialize(__data.soulBase[i]));
				}
		
				for (int i=0; i < __data.worldBase.Length; i++) {
					dict["worldBase"].Add (SimJsonWorldBaseDataSerializer.Serialize(__data.worldBase[i]));
				}
		// The level object is assigned under its key, not appended, mirroring the reader's
		// single-object case. It comes between worldBase and gachaQuestData, as its case does in
		// the switch, though reading does not depend on key order.
		dict["levelBaseData"] = SimJsonLevelBaseDataSerializer.Serialize(__data.levelBaseData);
				// All nine quest arrays go through SimJsonQuestBaseDataSerializer, the counterpart
				// of the shared quest element reader.
				for (int i=0; i < __data.gachaQuestData.Length; i++) {
					dict["gachaQuestData"].Add (SimJsonQuestBaseDataSerializer.Serialize(__data.gachaQuestData[i]));
				}
		
				for (int i=0; i < __data.eventQuestData.Length; i++) {
					dict["eventQuestData"].Add (SimJsonQuestBaseDataSerializer.Serialize(__data.eventQuestData[i]));
				}
		
				for (int i=0; i < __data.compeQuestData.Length; i++) {
					dict["compeQuestData"].Add (SimJsonQuestBaseDataSerializer.Serialize(__data.compeQuestData[i]));
				}
		
				for (int i=0; i < __data.adventQuestData.Length; i++) {
					dict["adventQuestData"].Add (SimJsonQuestBaseDataSerializer.Serialize(__data.adventQuestData[i]));
				}
		
				for (int i=0; i < __data.gvgQuestData.Length; i++) {
					dict["gvgQuestData"].Add (SimJsonQuestBaseDataSerializer.Serialize(__data.gvgQuestData[i]));
				}
		
				for (int i=0; i < __data.towerQuestData.Length; i++) {
					dict["towerQuestData"].Add (SimJsonQuestBaseDataSerializer.Serialize(__data.towerQuestData[i]));
				}
		
				for (int i=0; i < __data.regionQuestData.Length; i++) {
					dict["regionQuestData"].Add (SimJsonQuestBaseDataSerializer.Serialize(__data.regionQuestData[i]));
				}
		
				for (int i=0; i < __data.pvpQuestData.Length; i++) {
					dict["pvpQuestData"].Add (SimJsonQuestBaseDataSerializer.Serialize(__data.pvpQuestData[i]));
				}
		
				for (int i=0; i < __data.contestQuestData.Length; i++) {
					dict["contestQuestData"].Add (SimJsonQuestBaseDataSerializer.Serialize(__data.contestQuestData[i]));
				}
		
				// From here on each array again has its own serializer, matching the dedicated
				// readers used from hunterRank onward.
				for (int i=0; i < __data.hunterRank.Length; i++) {
					dict["hunterRank"].Add (SimJsonHunterRankBaseDataSerializer.Serialize(__data.hunterRank[i]));
				}
		
				for (int i=0; i < __data.tickerData.Length; i++) {
					dict["tickerData"].Add (SimJsonTickerBaseDataSerializer.Serialize(__data.tickerData[i]));
				}
		
				// Written under monsterAffectBase with the SimJsonMonsterAffectData serializer,
				// the same key and type pairing the reader uses.
				for (int i=0; i < __data.monsterAffectBase.Length; i++) {
					dict["monsterAffectBase"].Add (SimJsonMonsterAffectDataSerializer.Serialize(__data.monsterAffectBase[i]));
				}
		
				for (int i=0; i < __data.tipsBaseData.Length; i++) {
					dict["tipsBaseData"].Add (SimJsonTipsBaseDataSerializer.Serialize(__data.tipsBaseData[i]));
				}
		
				for (int i=0; i < __data.webBaseData.Length; i++) {
					dict["webBaseData"].Add (SimJsonWebBaseDataSerializer.Serialize(__data.webBaseData[i]));
				}
		
				for (int i=0; i < __data.optionSettingBase.Length; i++) {
					dict["optionSettingBase"].Add (SimJsonOptionSettingBaseDataSerializer.Serialize(__data.optionSettingBase[i]));
				}
		
				for (int i=0; i < __data.gearAffectBaseData.Length; i++) {
					dict["gearAffectBaseData"].Add (SimJsonGearAffectBaseDataSerializer.Serialize(__data.gearAffectBaseData[i]));
				}
		
				for (int i=0; i < __data.socialAchievementBaseData.Length; i++) {
					dict["socialAchievementBaseData"].Add (SimJsonSocialAchievementBaseDataSerializer.Serialize(__data.socialAchievementBaseData[i]));
				}
		
				for (int i=0; i < __data.itemBase.Length; i++) {
					dict["itemBase"].Add (SimJsonItemBaseDataSerializer.Serialize(__data.itemBase[i]));
				}
		
				for (int i=0; i < __data.requirementBase.Length; i++) {
					dict["requirementBase"].Add (SimJsonRequirementBaseDataSerializer.Serialize(__data.requirementBase[i]));
				}
		
				for (int i=0; i < __data.questCategoryBase.Length; i++) {
					dict["questCategoryBase"].Add (SimJsonQuestCategoryBaseDataSerializer.Serialize(__data.questCategoryBase[i]));
				}
		
				// Written under itemGroupBase with the SimJsonItemGroupData serializer, matching
				// the reader's pairing.
				for (int i=0; i < __data.itemGroupBase.Length; i++) {
					dict["itemGroupBase"].Add (SimJsonItemGroupDataSerializer.Serialize(__data.itemGroupBase[i]));
				}
		
				for (int i=0; i < __data.premiumPackBase.Length; i++) {
					dict["premiumPackBase"].Add (SimJsonPremiumPackBaseDataSerializer.Serialize(__data.premiumPackBase[i]));
				}
		
				for (int i=0; i < __data.premiumPackParamBaseData.Length; i++) {
					dict["premiumPackParamBaseData"].Add (SimJsonPremiumPackParamBaseDataSerializer.Serialize(__data.premiumPackParamBaseData[i]));
				}
		// The guild object is assigned directly, like levelBaseData, and sits between
		// premiumPackParamBaseData and breedMonsterBaseData.
		dict["guildBase"] = SimJsonGuildBaseDataSerializer.Serialize(__data.guildBase);
				// The breeding-related arrays that follow use the same key spellings as their
				// cases in the reader, including the mix of LevelUp and Lvup.
				for (int i=0; i < __data.breedMonsterBaseData.Length; i++) {
					dict["breedMonsterBaseData"].Add (SimJsonBreedMonsterBaseDataSerializer.Serialize(__data.breedMonsterBaseData[i]));
				}
		
				for (int i=0; i < __data.breedMonsterMaxLevelData.Length; i++) {
					dict["breedMonsterMaxLevelData"].Add (SimJsonBreedMonsterMaxLevelDataSerializer.Serialize(__data.breedMonsterMaxLevelData[i]));
				}
		
				for (int i=0; i < __data.monsterLevelUpParamData.Length; i++) {
					dict["monsterLevelUpParamData"].Add (SimJsonMonsterLevelUpParamDataSerializer.Serialize(__data.monsterLevelUpParamData[i]));
				}
		
				// Uses the "Lvup" spelling of the key, the text its reader case matches.
				for (int i=0; i < __data.breedMonsterLvupEffectInfo.Length; i++) {
					dict["breedMonsterLvupEffectInfo"].Add (SimJsonBreedMonsterLvupEffectInfoSerializer.Serialize(__data.breedMonsterLvupEffectInfo[i]));
				}

				// rodInfo is written after breedMonsterLvupEffectInfo, the same position its case
				// holds in the reader's switch.
				for (int i=0; i < __data.rodInfo.Length; i++) {
					dict["rodInfo"].Add (SimJsonRodInfoSerializer.Serialize(__data.rodInfo[i]));
				}

				for (int i=0; i < __data.orbSlotLevelupBaseData.Length; i++) {
					dict["orbSlotLevelupBaseData"].Add (SimJsonOrbSlotLevelupBaseDataSerializer.Serialize(__data.orbSlotLevelupBaseData[i]));
				}
		
				for (int i=0; i < __data.monsterSkill.Length; i++) {
					dict["monsterSkill"].Add (SimJsonMonsterSkillBaseDataSerializer.Serialize(__data.monsterSkill[i]));
				}
		
				for (int i=0; i < __data.monsterSkillLvup.Length; i++) {
					dict["monsterSkillLvup"].Add (SimJsonMonsterSkillLvupDataSerializer.Serialize(__data.monsterSkillLvup[i]));
				}
		
				for (int i=0; i < __data.monsterSkillLvupGear.Length; i++) {
					dict["monsterSkillLvupGear"].Add (SimJsonMonsterSkillLvupGearDataSerializer.Serialize(__data.monsterSkillLvupGear[i]));
				}
		
				for (int i=0; i < __data.rarityData.Length; i++) {
					dict["rarityData"].Add (SimJsonRarityDataSerializer.Serialize(__data.rarityData[i]));
				}
		
				for (int i=0; i < __data.gimmickOpenData.Length; i++) {
					dict["gimmickOpenData"].Add (SimJsonGimmickOpenDataSerializer.Serialize(__data.gimmickOpenData[i]));
				}
		
				for (int i=0; i < __data.abilitySearchData.Length; i++) {
					dict["abilitySearchData"].Add (SimJsonAbilitySearchDataSerializer.Serialize(__data.abilitySearchData[i]));
				}
		
				for (int i=0; i < __data.gearAffectEx.Length; i++) {
					dict["gearAffectEx"].Add (SimJsonGearAffectExSerializer.Serialize(__data.gearAffectEx[i]));
				}
		
				for (int i=0; i < __data.gearCategory.Length; i++) {
					dict["gearCategory"].Add (SimJsonGearCategoryDataSerializer.Serialize(__data.gearCategory[i]));
				}
		
				// Last array written; it pairs with the last recognized case in the reader.
				for (int i=0; i < __data.gearAffectExInfo.Length; i++) {
					dict["gearAffectExInfo"].Add (SimJsonGearAffectExInfoSerializer.Serialize(__data.gearAffectExInfo[i]));
				}
		
			// Returned unformatted. Serialize is the path that turns this tree into text.
			return dict;
        }
	}
}
