/*
 * A result made of a code res, a status stat and a message msg, parsed from JSON by
 * DeserializeJsonReader and written back by SerializeJsonData and Serialize.
 * SimSeqHttpRequestGuildConfig parses its response text with this reader and reports these three
 * fields through its result methods.
 */
using System;

namespace Simulation
{
[System.Serializable]
public class SimJsonGuildConfig
{
	/// <summary>
	/// res and stat default to 0 and msg to an empty string, the same values the dummy server's
	/// default-constructed result carries.
	/// </summary>
	public int res, stat;
	public string msg = string.Empty;
}

public class SimJsonGuildConfigSerializer
{
	public static string Serialize( SimJsonGuildConfig __data )
	{
		return SerializeJsonData( __data ).ToString( true, true );
	}

	public static SimJsonGuildConfig DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
	{
		SimJsonGuildConfig __data = new SimJsonGuildConfig();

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
			// Keys may arrive in any order; res and stat are narrowed from long by the cast, and
			// msg is taken with GetString.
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
				// An unknown key's value has not been read yet; CheckOptionParams receives the
				// reader so it can deal with that value.
				DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGuildConfig", __token.GetString(), __reader );
				break;
			}
		}
		
		return __data;
	}

	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonGuildConfig __data )
	{
		DRAROTEC.SysJsonData __data_json = DRAROTEC.SysJsonData.CreateDictionary();

		__data_json[ "res" ] = (DRAROTEC.SysJsonData) __data.res;

		__data_json[ "msg" ] = (DRAROTEC.SysJsonData) __data.msg;

		__data_json[ "stat" ] = (DRAROTEC.SysJsonData) __data.stat;


		return __data_json;
	}
}

}
