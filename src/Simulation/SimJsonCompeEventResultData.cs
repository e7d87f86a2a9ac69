/*
 * Holds the result figures for an event: a rank string with its points, an order with its points,
 * the total event points, the total rank now and before, and the daily remaining time. The
 * serializer reads these from a flat JSON object with no nested records or arrays. It writes them
 * back as a dictionary node or as that node's text form.
 */
using System;
using System.Text;
using UnityEngine;



namespace Simulation
{
public class SimJsonCompeEventResultData
{
	public string rank = "";
	public int rankPoint;
	public int order;
	public int orderPoint;
	public int totalEventPoint;
	public int totalRank;
	public int totalRankBefore;
	public string dailyRemainingTime = "";

} // class SimJsonCompeEventResultData



public class SimJsonCompeEventResultDataSerializer
{
	public static string Serialize( SimJsonCompeEventResultData __data )
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// Each value is taken by the GetToken call that follows its key token, and the loop ends at
	/// ObjectEnd or Epsilon with the fields read so far.
	/// </summary>
	public static SimJsonCompeEventResultData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
	{
		var __instance = new SimJsonCompeEventResultData();
		while(true){
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
			if( __token.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
			string __name = __token.GetString();
			switch(__name){
			case "rank": // string
				__instance.rank = __reader.GetToken().GetString();
				break;
			case "rankPoint": // integer
				// Narrowed from long with no range check, so in an unchecked context 4294967296
				// becomes 0.
				__instance.rankPoint = (int)__reader.GetToken().GetLong();
				break;
			case "order": // integer
				__instance.order = (int)__reader.GetToken().GetLong();
				break;
			case "orderPoint": // integer
				__instance.orderPoint = (int)__reader.GetToken().GetLong();
				break;
			case "totalEventPoint": // integer
				__instance.totalEventPoint = (int)__reader.GetToken().GetLong();
				break;
			case "totalRank": // integer
				__instance.totalRank = (int)__reader.GetToken().GetLong();
				break;
			case "totalRankBefore": // integer
				__instance.totalRankBefore = (int)__reader.GetToken().GetLong();
				break;
			case "dailyRemainingTime": // string
				__instance.dailyRemainingTime = __reader.GetToken().GetString();
				break;
			default:
				// Any unrecognized key goes to CheckOptionParams along with the reader.
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeEventResultData", __name, __reader);
				break;
			}
		}
		return __instance;
	}
	
	/// <summary>
	/// Writes all eight fields into one flat dictionary node.
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCompeEventResultData __data )
	{
		var __json = DRAROTEC.SysJsonData.CreateDictionary();

		__json["rank"] = (DRAROTEC.SysJsonData)__data.rank; // string
		__json["rankPoint"] = (DRAROTEC.SysJsonData)__data.rankPoint; // integer
		__json["order"] = (DRAROTEC.SysJsonData)__data.order; // integer
		__json["orderPoint"] = (DRAROTEC.SysJsonData)__data.orderPoint; // integer
		__json["totalEventPoint"] = (DRAROTEC.SysJsonData)__data.totalEventPoint; // integer
		__json["totalRank"] = (DRAROTEC.SysJsonData)__data.totalRank; // integer
		__json["totalRankBefore"] = (DRAROTEC.SysJsonData)__data.totalRankBefore; // integer
		__json["dailyRemainingTime"] = (DRAROTEC.SysJsonData)__data.dailyRemainingTime; // string

		return __json;
	}
}


} // Simulation
