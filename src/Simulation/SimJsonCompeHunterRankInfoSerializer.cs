/*
 * Converts SimJsonCompeHunterRankInfo to and from JSON. DeserializeJsonReader reads keys one at a
 * time from a SysJsonReader. It hands each friend element to SimJsonCompeFriendInfoSerializer on
 * that same reader, so both advance one shared position. SerializeJsonData builds a dictionary,
 * and Serialize renders that dictionary to a string.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonCompeHunterRankInfoSerializer
	{
		public static string Serialize(SimJsonCompeHunterRankInfo __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonCompeHunterRankInfo DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonCompeHunterRankInfo __json = new SimJsonCompeHunterRankInfo();
			// A leading ObjectBegin is skipped. ObjectEnd closes this object, and Last stops at
			// the end of input, so truncated input returns the fields read so far.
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
					case "hunterRankId":
						// The value token is read as a long and cast to int; under C#'s default
						// unchecked conversion, values outside the int range wrap.
						__json.hunterRankId = (int)__reader.GetToken().GetLong() ;
						break;
					case "hunterPoint":
						__json.hunterPoint = (int)__reader.GetToken().GetLong() ;
						break;
					case "rankUpPoint":
						__json.rankUpPoint = (int)__reader.GetToken().GetLong() ;
						break;
					case "friend":
					{
						List<SimJsonCompeFriendInfo> __json_array = new List<SimJsonCompeFriendInfo>();
						// ArrayBegin is skipped and ArrayEnd or Last ends the loop. Any other
						// token is consumed here, and the element parser reads on from the token
						// after it. An empty array gives a zero-length result.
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
							__json_array.Add( SimJsonCompeFriendInfoSerializer.DeserializeJsonReader(__reader) );
						}
						__json.friend = __json_array.ToArray();
						break;
					}
					default:
						// Any key not matched above goes to CheckOptionParams with the type name
						// and the reader, whose value for that key is still unread.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonCompeHunterRankInfo", __token.GetString(), __reader );
						break;
				}
			}
			return __json;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeHunterRankInfo __data)
		{
			DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
			__json["hunterRankId"] = __data.hunterRankId;
			__json["hunterPoint"] = __data.hunterPoint;
			__json["rankUpPoint"] = __data.rankUpPoint;
			// Throws NullReferenceException if friend is null. Each element is added as the string
			// its Serialize returns, and an empty array makes no Add call.
			foreach( var __array in __data.friend ){
				__json["friend"].Add(SimJsonCompeFriendInfoSerializer.Serialize(__array));
			} 
			return __json;
		}

	}
}
