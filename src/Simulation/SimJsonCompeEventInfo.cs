/*
 * Carries an event summary: a banner record, a limit string, friend entries, two reward lists, and
 * daily and total values for rank, points and remaining time. DeserializeJsonReader reads each key
 * from one shared reader. It delegates the banner object to the banner serializer and each array
 * element to the friend-info or point-reward serializer, and each of these consumes its object on
 * that reader before this loop continues. totalPointReward and gainedTotalPointReward share one
 * element type and are parsed by identical loops. SerializeJsonData gathers the fields into one
 * dictionary node, and Serialize prints it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;



namespace Simulation
{
public class SimJsonCompeEventInfo
{
	/// <summary>
	/// Defaults to a new banner record, so a response without banner still yields a non-null
	/// object.
	/// </summary>
	public SimJsonBannerData banner = new SimJsonBannerData();
	public string limit = "";
	/// <summary>
	/// The three arrays start empty rather than null, so callers can iterate them when their keys
	/// are absent.
	/// </summary>
	public SimJsonCompeFriendInfo[] friend = new SimJsonCompeFriendInfo[]{};
	public SimJsonCompePointReward[] totalPointReward = new SimJsonCompePointReward[]{};
	public SimJsonCompePointReward[] gainedTotalPointReward = new SimJsonCompePointReward[]{};
	/// <summary>
	/// Remaining times are kept as the strings received; nothing here parses them into time values.
	/// </summary>
	public string dailyRemainingTime = "";
	public int dailyRank;
	public int dailyPoint;
	public string totalRemainingTime = "";
	public int totalRank;
	public int totalPoint;

} // class SimJsonCompeEventInfo



public class SimJsonCompeEventInfoSerializer
{
	public static string Serialize( SimJsonCompeEventInfo __data )
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	public static SimJsonCompeEventInfo DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
	{
		var __instance = new SimJsonCompeEventInfo();
		while(true){
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
			if( __token.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
			string __name = __token.GetString();
			switch(__name){
			case "banner":
				{
					// The banner object is read in place from the same reader, and the banner
					// serializer moves the reader past the object's closing token.
					__instance.banner = SimJsonBannerDataSerializer.DeserializeJsonReader( __reader );
				}
				break;
			case "limit": // string
				__instance.limit = __reader.GetToken().GetString();
				break;
			case "friend":
				{
					var listNodeResult = new List<SimJsonCompeFriendInfo>();
					// Each non-bracket token taken here is the opening token of one friend object,
					// and the friend reader continues from that object's first key. For [] the
					// loop sees ArrayBegin, then ArrayEnd, and stores an empty array.
					while(true){
						DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
						if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
						if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
						if( __token2.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
						{
							listNodeResult.Add( SimJsonCompeFriendInfoSerializer.DeserializeJsonReader( __reader ) );
						}
					}
					__instance.friend = listNodeResult.ToArray();
				}
				break;
			case "totalPointReward":
				{
					var listNodeResult = new List<SimJsonCompePointReward>();
					// Follows the same array pattern as friend; the parsed list replaces the
					// default array even when it is empty.
					while(true){
						DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
						if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
						if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
						if( __token2.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
						{
							listNodeResult.Add( SimJsonCompePointRewardSerializer.DeserializeJsonReader( __reader ) );
						}
					}
					__instance.totalPointReward = listNodeResult.ToArray();
				}
				break;
			case "gainedTotalPointReward":
				{
					var listNodeResult = new List<SimJsonCompePointReward>();
					// Parsed separately from totalPointReward with the same element reader, so the
					// two lists stay independent arrays.
					while(true){
						DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
						if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
						if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
						if( __token2.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
						{
							listNodeResult.Add( SimJsonCompePointRewardSerializer.DeserializeJsonReader( __reader ) );
						}
					}
					__instance.gainedTotalPointReward = listNodeResult.ToArray();
				}
				break;
			case "dailyRemainingTime": // string
				__instance.dailyRemainingTime = __reader.GetToken().GetString();
				break;
			case "dailyRank": // integer
				// The long is cast to int without a range check; in an unchecked context
				// 2147483648 becomes -2147483648.
				__instance.dailyRank = (int)__reader.GetToken().GetLong();
				break;
			case "dailyPoint": // integer
				__instance.dailyPoint = (int)__reader.GetToken().GetLong();
				break;
			case "totalRemainingTime": // string
				__instance.totalRemainingTime = __reader.GetToken().GetString();
				break;
			case "totalRank": // integer
				__instance.totalRank = (int)__reader.GetToken().GetLong();
				break;
			case "totalPoint": // integer
				__instance.totalPoint = (int)__reader.GetToken().GetLong();
				break;
			default:
				// Any other key is passed with the reader to CheckOptionParams under this type's
				// name.
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeEventInfo", __name, __reader);
				break;
			}
		}
		return __instance;
	}
	
	/// <summary>
	/// Builds one dictionary node under the same key names that DeserializeJsonReader accepts.
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCompeEventInfo __data )
	{
		var __json = DRAROTEC.SysJsonData.CreateDictionary();

		__json["banner"] = (DRAROTEC.SysJsonData)SimJsonBannerDataSerializer.Serialize(__data.banner);
		__json["limit"] = (DRAROTEC.SysJsonData)__data.limit; // string
		foreach(var __element in __data.friend){
			__json["friend"].Add((DRAROTEC.SysJsonData)SimJsonCompeFriendInfoSerializer.Serialize(__element));
		}
		foreach(var __element in __data.totalPointReward){
			__json["totalPointReward"].Add((DRAROTEC.SysJsonData)SimJsonCompePointRewardSerializer.Serialize(__element));
		}
		foreach(var __element in __data.gainedTotalPointReward){
			__json["gainedTotalPointReward"].Add((DRAROTEC.SysJsonData)SimJsonCompePointRewardSerializer.Serialize(__element));
		}
		__json["dailyRemainingTime"] = (DRAROTEC.SysJsonData)__data.dailyRemainingTime; // string
		__json["dailyRank"] = (DRAROTEC.SysJsonData)__data.dailyRank; // integer
		__json["dailyPoint"] = (DRAROTEC.SysJsonData)__data.dailyPoint; // integer
		__json["totalRemainingTime"] = (DRAROTEC.SysJsonData)__data.totalRemainingTime; // string
		__json["totalRank"] = (DRAROTEC.SysJsonData)__data.totalRank; // integer
		__json["totalPoint"] = (DRAROTEC.SysJsonData)__data.totalPoint; // integer

		return __json;
	}
}


} // Simulation
