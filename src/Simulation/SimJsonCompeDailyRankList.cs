/*
 * Holds a daily ranking response and converts it to and from JSON. The record carries a result
 * code, a message, a status, the player's point total, and two ranked player lists, one among
 * friends and one overall, each with its own rank value. DeserializeJsonReader pulls tokens from
 * one shared reader and hands each list element to the player-data serializer on that same reader,
 * so the read position moves through the nested objects in a single pass. SerializeJsonData builds
 * a dictionary node, and Serialize renders that node as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;



namespace Simulation
{
/// <summary>
/// Fields start at zero, an empty string or an empty array, so any key missing from the JSON leaves
/// that default in place.
/// </summary>
public class SimJsonCompeDailyRankList
{
	public int res;
	public string msg = "";
	public int stat;
	public int point;
	public int friendRank;
	public int friendNum;
	public SimJsonCompeRankPlayerData[] friendRankList = new SimJsonCompeRankPlayerData[]{};
	public int totalRank;
	public SimJsonCompeRankPlayerData[] totalRankList = new SimJsonCompeRankPlayerData[]{};

} // class SimJsonCompeDailyRankList



public class SimJsonCompeDailyRankListSerializer
{
	public static string Serialize( SimJsonCompeDailyRankList __data )
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// Reads key and value token pairs until an ObjectEnd or Epsilon token. A leading ObjectBegin
	/// is skipped, so the reader may stand either before the object's opening token or just after
	/// it. A repeated key overwrites the earlier value.
	/// </summary>
	public static SimJsonCompeDailyRankList DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
	{
		var __instance = new SimJsonCompeDailyRankList();
		while(true){
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
			if( __token.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
			string __name = __token.GetString();
			switch(__name){
			case "res": // integer
				// The long is narrowed to int without a range check, so in the default unchecked
				// context 2147483648 becomes -2147483648.
				__instance.res = (int)__reader.GetToken().GetLong();
				break;
			case "msg": // string
				__instance.msg = __reader.GetToken().GetString();
				break;
			case "stat": // integer
				__instance.stat = (int)__reader.GetToken().GetLong();
				break;
			case "point": // integer
				__instance.point = (int)__reader.GetToken().GetLong();
				break;
			case "friendRank": // integer
				__instance.friendRank = (int)__reader.GetToken().GetLong();
				break;
			case "friendNum": // integer
				__instance.friendNum = (int)__reader.GetToken().GetLong();
				break;
			case "friendRankList":
				{
					var listNodeResult = new List<SimJsonCompeRankPlayerData>();
					// For an array of two objects this skips ArrayBegin and takes the first
					// ObjectBegin as its token. The element reader then consumes the rest of that
					// object through its ObjectEnd, and the loop repeats. ArrayEnd stops it with
					// two entries. An empty array yields an empty result, which replaces the
					// default.
					while(true){
						DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
						if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
						if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
						if( __token2.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
						{
							listNodeResult.Add( SimJsonCompeRankPlayerDataSerializer.DeserializeJsonReader( __reader ) );
						}
					}
					__instance.friendRankList = listNodeResult.ToArray();
				}
				break;
			case "totalRank": // integer
				__instance.totalRank = (int)__reader.GetToken().GetLong();
				break;
			case "totalRankList":
				{
					var listNodeResult = new List<SimJsonCompeRankPlayerData>();
					while(true){
						DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
						if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
						if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
						if( __token2.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
						{
							listNodeResult.Add( SimJsonCompeRankPlayerDataSerializer.DeserializeJsonReader( __reader ) );
						}
					}
					__instance.totalRankList = listNodeResult.ToArray();
				}
				break;
			default:
				// Any key not matched above goes to CheckOptionParams along with the type name and
				// the reader, which at that point stands just after the key.
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeDailyRankList", __name, __reader);
				break;
			}
		}
		return __instance;
	}
	
	/// <summary>
	/// Scalar fields are copied through explicit SysJsonData conversions. Each list element is
	/// converted by the player-data serializer and appended under its key in array order.
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCompeDailyRankList __data )
	{
		var __json = DRAROTEC.SysJsonData.CreateDictionary();

		__json["res"] = (DRAROTEC.SysJsonData)__data.res; // integer
		__json["msg"] = (DRAROTEC.SysJsonData)__data.msg; // string
		__json["stat"] = (DRAROTEC.SysJsonData)__data.stat; // integer
		__json["point"] = (DRAROTEC.SysJsonData)__data.point; // integer
		__json["friendRank"] = (DRAROTEC.SysJsonData)__data.friendRank; // integer
		__json["friendNum"] = (DRAROTEC.SysJsonData)__data.friendNum; // integer
		foreach(var __element in __data.friendRankList){
			__json["friendRankList"].Add(SimJsonCompeRankPlayerDataSerializer.SerializeJsonData(__element));
		}
		__json["totalRank"] = (DRAROTEC.SysJsonData)__data.totalRank; // integer
		foreach(var __element in __data.totalRankList){
			__json["totalRankList"].Add(SimJsonCompeRankPlayerDataSerializer.SerializeJsonData(__element));
		}

		return __json;
	}
}


} // Simulation
