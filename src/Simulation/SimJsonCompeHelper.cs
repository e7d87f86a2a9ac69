/*
 * Holds a helper-list response, made of a result code, a message, a status and an array of player
 * records, and converts it between JSON and objects. Each array element is parsed by the
 * player-data serializer on the same reader, so reading runs through the nested objects in one
 * pass. The request class that fetches this response reads res, msg and stat from it to report the
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;



namespace Simulation
{
public class SimJsonCompeHelper
{
	public int res;
	public string msg = "";
	/// <summary>
	/// Empty by default, so a response without helper yields an empty array, not null.
	/// </summary>
	public SimJsonPlayerData[] helper = new SimJsonPlayerData[]{};
	public int stat;

} // class SimJsonCompeHelper



public class SimJsonCompeHelperSerializer
{
	public static string Serialize( SimJsonCompeHelper __data )
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	public static SimJsonCompeHelper DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
	{
		var __instance = new SimJsonCompeHelper();
		while(true){
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
			if( __token.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
			string __name = __token.GetString();
			switch(__name){
			case "res": // integer
				__instance.res = (int)__reader.GetToken().GetLong();
				break;
			case "msg": // string
				__instance.msg = __reader.GetToken().GetString();
				break;
			case "helper":
				{
					var listNodeResult = new List<SimJsonPlayerData>();
					// For a helper array of three objects this adds three records. An Epsilon
					// token ends the list early, keeping the records read so far.
					while(true){
						DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
						if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
						if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
						if( __token2.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
						{
							listNodeResult.Add( SimJsonPlayerDataSerializer.DeserializeJsonReader( __reader ) );
						}
					}
					__instance.helper = listNodeResult.ToArray();
				}
				break;
			case "stat": // integer
				__instance.stat = (int)__reader.GetToken().GetLong();
				break;
			default:
				// Unknown keys are passed with the reader to CheckOptionParams.
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeHelper", __name, __reader);
				break;
			}
		}
		return __instance;
	}
	
	/// <summary>
	/// Writes res, msg and stat, then appends one entry per helper record.
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCompeHelper __data )
	{
		var __json = DRAROTEC.SysJsonData.CreateDictionary();

		__json["res"] = (DRAROTEC.SysJsonData)__data.res; // integer
		__json["msg"] = (DRAROTEC.SysJsonData)__data.msg; // string
		__json["stat"] = (DRAROTEC.SysJsonData)__data.stat; // integer
		foreach(var __element in __data.helper){
			__json["helper"].Add((DRAROTEC.SysJsonData)SimJsonPlayerDataSerializer.Serialize(__element));
		}

		return __json;
	}
}


} // Simulation
