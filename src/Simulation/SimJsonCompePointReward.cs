/*
 * Pairs an int point with an array of SimJsonRewardData and converts the pair to and from JSON.
 * Each reward element is delegated to SimJsonRewardDataSerializer on the shared reader, both when
 * reading and when writing.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonCompePointReward
	{
		public int point = (int)0;
		/// <summary>
		/// Starts as a zero-length array, so an absent reward key leaves an empty array, not null.
		/// </summary>
		public SimJsonRewardData[] reward = new SimJsonRewardData[0];
	}

	public class SimJsonCompePointRewardSerializer
	{
		public static string Serialize(SimJsonCompePointReward __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonCompePointReward DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonCompePointReward __json = new SimJsonCompePointReward();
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
					case "point":
						// point is narrowed from long to int.
						__json.point = (int)__reader.GetToken().GetLong() ;
						break;
					case "reward":
					{
						List<SimJsonRewardData> __json_array = new List<SimJsonRewardData>();
						// The array markers only bound the loop. Every other token is consumed
						// here before SimJsonRewardDataSerializer reads the element from the
						// following token, and a repeated reward key replaces the earlier array.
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
							__json_array.Add( SimJsonRewardDataSerializer.DeserializeJsonReader(__reader) );
						}
						__json.reward = __json_array.ToArray();
						break;
					}
					default:
						// Unmatched keys are handed to CheckOptionParams together with the reader.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonCompePointReward", __token.GetString(), __reader );
						break;
				}
			}
			return __json;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompePointReward __data)
		{
			DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
			__json["point"] = __data.point;
			// Throws if reward is null. Each reward is added as its serialized string, and an
			// empty array adds nothing.
			foreach( var __array in __data.reward ){
				__json["reward"].Add(SimJsonRewardDataSerializer.Serialize(__array));
			} 
			return __json;
		}

	}
}
