/*
 * Holds a banner id and a scenario string and converts them to and from JSON, using the same token
 * loop and dictionary writer as the other records here.
 */
using System;
using System.Text;
using UnityEngine;



namespace Simulation
{
public class SimJsonCompeEventBegin
{
	public int bannerId;
	public string scenario = "";

} // class SimJsonCompeEventBegin



public class SimJsonCompeEventBeginSerializer
{
	public static string Serialize( SimJsonCompeEventBegin __data )
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// A missing bannerId stays 0 and a missing scenario stays the empty string. Unknown keys go to
	/// CheckOptionParams.
	/// </summary>
	public static SimJsonCompeEventBegin DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
	{
		var __instance = new SimJsonCompeEventBegin();
		while(true){
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
			if( __token.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
			string __name = __token.GetString();
			switch(__name){
			case "bannerId": // integer
				__instance.bannerId = (int)__reader.GetToken().GetLong();
				break;
			case "scenario": // string
				__instance.scenario = __reader.GetToken().GetString();
				break;
			default:
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeEventBegin", __name, __reader);
				break;
			}
		}
		return __instance;
	}
	
	/// <summary>
	/// Returns a dictionary node with exactly two keys, bannerId and scenario.
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCompeEventBegin __data )
	{
		var __json = DRAROTEC.SysJsonData.CreateDictionary();

		__json["bannerId"] = (DRAROTEC.SysJsonData)__data.bannerId; // integer
		__json["scenario"] = (DRAROTEC.SysJsonData)__data.scenario; // string

		return __json;
	}
}


} // Simulation
