/*
 * Result of the guild dissolve request, with a code res, a status stat and a message msg. The
 * serializer reads these from JSON and writes them back. SimSeqHttpRequestGuildDissolve parses its
 * response into this type and returns -1 or an empty message when it has none.
 */
using System;

namespace Simulation
{
[System.Serializable]
public class SimJsonGuildDissolve
{
	/// <summary>
	/// Missing keys leave res and stat at 0 and msg as an empty string.
	/// </summary>
	public int res, stat;
	public string msg = string.Empty;
}

public class SimJsonGuildDissolveSerializer
{
	public static string Serialize( SimJsonGuildDissolve __data )
	{
		return SerializeJsonData( __data ).ToString( true, true );
	}

	public static SimJsonGuildDissolve DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
	{
		SimJsonGuildDissolve __data = new SimJsonGuildDissolve();

		DRAROTEC.SysJsonToken __token;

		for ( ; ; )
		{
			__token = __reader.GetToken();
			
			if ( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin )
			{
				continue;
			}
			else if ( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd )
			{
				break;
			}
			else if ( __token.type == DRAROTEC.SysJsonToken.Type.EndOfFile )
			{
				break;
			}
		
			string __tokenValue = __token.GetString();
			// Each case consumes exactly one value token after its key, so the next pass reads a
			// key again.
			switch ( __tokenValue )
			{
			case "res":
				__data.res = (int)__reader.GetToken().GetLong();
				break;
			case "msg":
				__data.msg = __reader.GetToken().GetString();
				break;
			case "stat":
				__data.stat = (int)__reader.GetToken().GetLong();
				break;
			default:
				// An unrecognized key's value is left for CheckOptionParams, which is given the
				// type name, the key and the reader.
				DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGuildDissolve", __token.GetString(), __reader );
				break;
			}
		}
		
		return __data;
	}

	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonGuildDissolve __data )
	{
		DRAROTEC.SysJsonData __data_json = DRAROTEC.SysJsonData.CreateDictionary();

		__data_json[ "res" ] = (DRAROTEC.SysJsonData) __data.res;

		__data_json[ "msg" ] = (DRAROTEC.SysJsonData) __data.msg;

		__data_json[ "stat" ] = (DRAROTEC.SysJsonData) __data.stat;


		return __data_json;
	}
}

}
