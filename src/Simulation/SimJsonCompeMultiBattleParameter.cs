/*
 * Holds the battle parameter reply and converts it to and from JSON. Every field starts non-null:
 * empty strings, zeros, a fresh battleParameter and zero-length arrays, so a reply that omits a
 * key still leaves usable values. DeserializeJsonReader walks the keys on one SysJsonReader. It
 * delegates battleParameter, and each element of battlePlayer, battleMonsterSet and entryPlayer,
 * to their own serializers on that same reader. SerializeJsonData writes the same keys back into a
 * dictionary in declaration order.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonCompeMultiBattleParameter
	{
		/// <summary>
		/// res, msg and stat form the reply header; SimSeqHttpRequestCompeMultiBattleParameter
		/// returns them from GetResCode, GetErrorMessage and GetResStatus.
		/// </summary>
		public int res = (int)0;
		public string msg = string.Empty;
		public int stat = (int)0;
		public SimJsonBattleParameterData battleParameter = new SimJsonBattleParameterData();
		/// <summary>
		/// The zero-length default arrays keep the foreach loops in SerializeJsonData from throwing
		/// when a reply lacked these keys.
		/// </summary>
		public SimJsonBattlePlayerData[] battlePlayer = new SimJsonBattlePlayerData[0];
		public SimJsonBattleMonsterSet[] battleMonsterSet = new SimJsonBattleMonsterSet[0];
		public string bgTexture = string.Empty;
		public int cp = (int)0;
		public SimJsonCompeEntryPlayerData[] entryPlayer = new SimJsonCompeEntryPlayerData[0];
	}

	public class SimJsonCompeMultiBattleParameterSerializer
	{
		public static string Serialize(SimJsonCompeMultiBattleParameter __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonCompeMultiBattleParameter DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonCompeMultiBattleParameter __json = new SimJsonCompeMultiBattleParameter();
			// This is the same object loop as in the other serializers: skip ObjectBegin, stop on
			// ObjectEnd or Last, then dispatch on the key name.
			for(;;){
				DRAROTEC.SysJsonToken __token = __reader.GetToken();
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ){
					continue;
				}
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ){
					break;
				}
				if( __token.type == DRAROTEC.SysJsonToken.Type.Last ){
					break;
				}
				switch( __token.GetString() )
				{
					case "res":
						// Narrowed from long to int, so values beyond the int range wrap.
						__json.res = (int)__reader.GetToken().GetLong() ;
						break;
					case "msg":
						__json.msg = __reader.GetToken().GetString() ;
						break;
					case "stat":
						__json.stat = (int)__reader.GetToken().GetLong() ;
						break;
					case "battleParameter":
						// No value token is read before this call, so the nested object's first
						// token is left for SimJsonBattleParameterDataSerializer to consume.
						__json.battleParameter = SimJsonBattleParameterDataSerializer.DeserializeJsonReader(__reader) ;
						break;
					case "battlePlayer":
					{
						List<SimJsonBattlePlayerData> __json_array = new List<SimJsonBattlePlayerData>();
						// The array is collected in a List and then assigned whole. If a key
						// appears twice, the later array replaces the earlier one; the two are not
						// merged.
						for(;;){
							DRAROTEC.SysJsonToken __token_arr = __reader.GetToken();
							if( __token_arr.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ){
								continue;
							}
							if( __token_arr.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ){
								break;
							}
							if( __token_arr.type == DRAROTEC.SysJsonToken.Type.Last ){
								break;
							}
							__json_array.Add( SimJsonBattlePlayerDataSerializer.DeserializeJsonReader(__reader) );
						}
						__json.battlePlayer = __json_array.ToArray();
						break;
					}
					case "battleMonsterSet":
					{
						List<SimJsonBattleMonsterSet> __json_array = new List<SimJsonBattleMonsterSet>();
						for(;;){
							DRAROTEC.SysJsonToken __token_arr = __reader.GetToken();
							if( __token_arr.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ){
								continue;
							}
							if( __token_arr.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ){
								break;
							}
							if( __token_arr.type == DRAROTEC.SysJsonToken.Type.Last ){
								break;
							}
							__json_array.Add( SimJsonBattleMonsterSetSerializer.DeserializeJsonReader(__reader) );
						}
						__json.battleMonsterSet = __json_array.ToArray();
						break;
					}
					case "bgTexture":
						__json.bgTexture = __reader.GetToken().GetString() ;
						break;
					case "cp":
						// cp is narrowed from long to int like the other numbers.
						__json.cp = (int)__reader.GetToken().GetLong() ;
						break;
					case "entryPlayer":
					{
						List<SimJsonCompeEntryPlayerData> __json_array = new List<SimJsonCompeEntryPlayerData>();
						for(;;){
							DRAROTEC.SysJsonToken __token_arr = __reader.GetToken();
							if( __token_arr.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ){
								continue;
							}
							if( __token_arr.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ){
								break;
							}
							if( __token_arr.type == DRAROTEC.SysJsonToken.Type.Last ){
								break;
							}
							__json_array.Add( SimJsonCompeEntryPlayerDataSerializer.DeserializeJsonReader(__reader) );
						}
						__json.entryPlayer = __json_array.ToArray();
						break;
					}
					default:
						// Unmatched keys are passed to CheckOptionParams with the reader still
						// positioned before their value.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonCompeMultiBattleParameter", __token.GetString(), __reader );
						break;
				}
			}
			return __json;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeMultiBattleParameter __data)
		{
			DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
			__json["res"] = __data.res;
			__json["msg"] = __data.msg;
			__json["stat"] = __data.stat;
			// battleParameter is stored as the string returned by the nested Serialize, not as a
			// SysJsonData tree.
			__json["battleParameter"] = SimJsonBattleParameterDataSerializer.Serialize(__data.battleParameter);
			// Each of the three loops throws if its array is null. An empty array makes no Add
			// call under its key.
			foreach( var __array in __data.battlePlayer ){
				__json["battlePlayer"].Add(SimJsonBattlePlayerDataSerializer.Serialize(__array));
			} 
			foreach( var __array in __data.battleMonsterSet ){
				__json["battleMonsterSet"].Add(SimJsonBattleMonsterSetSerializer.Serialize(__array));
			} 
			__json["bgTexture"] = __data.bgTexture;
			__json["cp"] = __data.cp;
			foreach( var __array in __data.entryPlayer ){
				__json["entryPlayer"].Add(SimJsonCompeEntryPlayerDataSerializer.Serialize(__array));
			} 
			return __json;
		}

	}
}
