/*
 * Pairs a name with a point value and maps that pair to and from a two-key JSON object; the
 * event-info record parses its friend array with this serializer.
 */
using System;
using System.Text;
using UnityEngine;



namespace Simulation
{
public class SimJsonCompeFriendInfo
{
	public string name = "";
	public int point;

} // class SimJsonCompeFriendInfo



public class SimJsonCompeFriendInfoSerializer
{
	public static string Serialize( SimJsonCompeFriendInfo __data )
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// Works whether the reader stands before the object's opening token or just after it, as in
	/// the array loops elsewhere. It stops at the first ObjectEnd.
	/// </summary>
	public static SimJsonCompeFriendInfo DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
	{
		var __instance = new SimJsonCompeFriendInfo();
		while(true){
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
			if( __token.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
			string __name = __token.GetString();
			switch(__name){
			case "name": // string
				__instance.name = __reader.GetToken().GetString();
				break;
			case "point": // integer
				// The long is cast to int without a range check, so 4294967297 becomes 1 in an
				// unchecked context.
				__instance.point = (int)__reader.GetToken().GetLong();
				break;
			default:
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeFriendInfo", __name, __reader);
				break;
			}
		}
		return __instance;
	}
	
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCompeFriendInfo __data )
	{
		var __json = DRAROTEC.SysJsonData.CreateDictionary();

		__json["name"] = (DRAROTEC.SysJsonData)__data.name; // string
		__json["point"] = (DRAROTEC.SysJsonData)__data.point; // integer

		return __json;
	}
}


} // Simulation
