/*
 * A single entry pairing an id number with a text string, read from and written to JSON by the
 * serializer below; the guild base-data category lists hold arrays of it.
 */
using System;

namespace Simulation
{
[System.Serializable]
public class SimJsonGuildCategoryBaseData
{
	public int id;
	/// <summary>
	/// text starts as an empty string, so an entry without a "text" key reads back as "" rather
	/// than null.
	/// </summary>
	public string text = string.Empty;
}

public class SimJsonGuildCategoryBaseDataSerializer
{
	public static string Serialize( SimJsonGuildCategoryBaseData __data )
	{
		return SerializeJsonData( __data ).ToString( true, true );
	}

	public static SimJsonGuildCategoryBaseData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
	{
		SimJsonGuildCategoryBaseData __data = new SimJsonGuildCategoryBaseData();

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
			switch ( __tokenValue )
			{
			case "id":
				__data.id = (int)__reader.GetToken().GetLong();
				break;
			case "text":
				__data.text = __reader.GetToken().GetString();
				break;
			default:
				DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGuildCategoryBaseData", __token.GetString(), __reader );
				break;
			}
		}
		
		return __data;
	}

	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonGuildCategoryBaseData __data )
	{
		DRAROTEC.SysJsonData __data_json = DRAROTEC.SysJsonData.CreateDictionary();

		// Both keys are always written, so an entry read without them gains id 0 and text "" on
		// output.
		__data_json[ "id" ] = (DRAROTEC.SysJsonData) __data.id;

		__data_json[ "text" ] = (DRAROTEC.SysJsonData) __data.text;


		return __data_json;
	}
}

}
