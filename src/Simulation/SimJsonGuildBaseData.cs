/*
 * Holds guild reference tables read from JSON: seven lists of id/text category entries, a gold
 * amount and a list of level entries. DeserializeJsonReader walks a SysJsonReader token by token
 * and sends each key to a case that reads its value. Each array element goes to the element type's
 * own DeserializeJsonReader, which reads from the same reader, so the shared position advances in
 * step. SerializeJsonData builds a SysJsonData dictionary from the same keys, and Serialize
 * renders that tree as text.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
/// <summary>
/// The array fields have no initializer, so any list key missing from the input leaves that array
/// null; gold defaults to 0.
/// </summary>
[System.Serializable]
public class SimJsonGuildBaseData
{
	public SimJsonGuildCategoryBaseData[] activity;
	public SimJsonGuildCategoryBaseData[] admission;
	public SimJsonGuildCategoryBaseData[] activeTime;
	public SimJsonGuildCategoryBaseData[] scale;
	public SimJsonGuildCategoryBaseData[] level;
	public SimJsonGuildCategoryBaseData[] position;
	public SimJsonGuildCategoryBaseData[] gvgRank;
	public int gold;
	public SimJsonGuildLevelBaseData[] levelBase;
}

public class SimJsonGuildBaseDataSerializer
{
	/// <summary>
	/// Builds the JSON tree and then renders it as text. The two flags are passed to
	/// DRAROTEC.SysJsonData.ToString unchanged.
	/// </summary>
	public static string Serialize( SimJsonGuildBaseData __data )
	{
		return SerializeJsonData( __data ).ToString( true, true );
	}

	/// <summary>
	/// Reads one object whether the reader sits before or just after its opening brace, because
	/// ObjectBegin tokens are skipped. It stops at the first ObjectEnd it reads itself or at end of
	/// input, so truncated text returns whatever fields were filled so far.
	/// </summary>
	public static SimJsonGuildBaseData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
	{
		SimJsonGuildBaseData __data = new SimJsonGuildBaseData();

		DRAROTEC.SysJsonToken __token;

		for ( ; ; )
		{
			// Any token that reaches the switch is taken as a key, and its case pulls the value
			// with its own GetToken call; each case must consume exactly one value so that the
			// next pass lands on a key again.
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
			// The same array loop is used for every list key. It skips ArrayBegin and stops at
			// ArrayEnd or end of input. Any other token is the element's ObjectBegin, already
			// consumed here, so the element reader starts at the element's first key and returns
			// after its ObjectEnd. Example: [{"id":1,"text":"a"}] gives ArrayBegin (skipped),
			// ObjectBegin (element read as id 1, text "a"), then ArrayEnd (stop), for a one-entry
			// array; [] gives an empty array, not null.
			case "activity":
				{
				List<SimJsonGuildCategoryBaseData> __array = new List<SimJsonGuildCategoryBaseData>();
				for ( ; ; )
				{
					DRAROTEC.SysJsonToken __arrayToken = __reader.GetToken();
					if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin )
						continue;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd )
						break;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.EndOfFile )
						break;
		
					__array.Add( SimJsonGuildCategoryBaseDataSerializer.DeserializeJsonReader( __reader ) );
				}
				// Each case builds a fresh list, so a duplicate key replaces the earlier array
				// instead of appending to it.
				__data.activity = __array.ToArray();
				}
				break;
			case "admission":
				{
				List<SimJsonGuildCategoryBaseData> __array = new List<SimJsonGuildCategoryBaseData>();
				for ( ; ; )
				{
					DRAROTEC.SysJsonToken __arrayToken = __reader.GetToken();
					if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin )
						continue;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd )
						break;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.EndOfFile )
						break;
		
					__array.Add( SimJsonGuildCategoryBaseDataSerializer.DeserializeJsonReader( __reader ) );
				}
				__data.admission = __array.ToArray();
				}
				break;
			case "activeTime":
				{
				List<SimJsonGuildCategoryBaseData> __array = new List<SimJsonGuildCategoryBaseData>();
				for ( ; ; )
				{
					DRAROTEC.SysJsonToken __arrayToken = __reader.GetToken();
					if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin )
						continue;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd )
						break;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.EndOfFile )
						break;
		
					__array.Add( SimJsonGuildCategoryBaseDataSerializer.DeserializeJsonReader( __reader ) );
				}
				__data.activeTime = __array.ToArray();
				}
				break;
			case "scale":
				{
				List<SimJsonGuildCategoryBaseData> __array = new List<SimJsonGuildCategoryBaseData>();
				for ( ; ; )
				{
					DRAROTEC.SysJsonToken __arrayToken = __reader.GetToken();
					if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin )
						continue;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd )
						break;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.EndOfFile )
						break;
		
					__array.Add( SimJsonGuildCategoryBaseDataSerializer.DeserializeJsonReader( __reader ) );
				}
				__data.scale = __array.ToArray();
				}
				break;
			case "level":
				{
				List<SimJsonGuildCategoryBaseData> __array = new List<SimJsonGuildCategoryBaseData>();
				for ( ; ; )
				{
					DRAROTEC.SysJsonToken __arrayToken = __reader.GetToken();
					if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin )
						continue;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd )
						break;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.EndOfFile )
						break;
		
					__array.Add( SimJsonGuildCategoryBaseDataSerializer.DeserializeJsonReader( __reader ) );
				}
				__data.level = __array.ToArray();
				}
				break;
			case "position":
				{
				List<SimJsonGuildCategoryBaseData> __array = new List<SimJsonGuildCategoryBaseData>();
				for ( ; ; )
				{
					DRAROTEC.SysJsonToken __arrayToken = __reader.GetToken();
					if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin )
						continue;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd )
						break;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.EndOfFile )
						break;
		
					__array.Add( SimJsonGuildCategoryBaseDataSerializer.DeserializeJsonReader( __reader ) );
				}
				__data.position = __array.ToArray();
				}
				break;
			case "gvgRank":
				{
				List<SimJsonGuildCategoryBaseData> __array = new List<SimJsonGuildCategoryBaseData>();
				for ( ; ; )
				{
					DRAROTEC.SysJsonToken __arrayToken = __reader.GetToken();
					if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin )
						continue;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd )
						break;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.EndOfFile )
						break;
		
					__array.Add( SimJsonGuildCategoryBaseDataSerializer.DeserializeJsonReader( __reader ) );
				}
				__data.gvgRank = __array.ToArray();
				}
				break;
			case "gold":
				// The value is read as a long and cast to int. In the default unchecked context, a
				// number past the int range keeps only its low 32 bits, so 4294967297 becomes 1.
				__data.gold = (int)__reader.GetToken().GetLong();
				break;
			case "levelBase":
				{
				// Same loop as the category lists, but each element is built by the level entry's
				// reader.
				List<SimJsonGuildLevelBaseData> __array = new List<SimJsonGuildLevelBaseData>();
				for ( ; ; )
				{
					DRAROTEC.SysJsonToken __arrayToken = __reader.GetToken();
					if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin )
						continue;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd )
						break;
					else if ( __arrayToken.type == DRAROTEC.SysJsonToken.Type.EndOfFile )
						break;
		
					__array.Add( SimJsonGuildLevelBaseDataSerializer.DeserializeJsonReader( __reader ) );
				}
				__data.levelBase = __array.ToArray();
				}
				break;
			default:
				// The key's value is still unread here. It is left to CheckOptionParams, which
				// receives the type name, the key and the reader, to deal with it before the loop
				// reads the next key.
				DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGuildBaseData", __token.GetString(), __reader );
				break;
			}
		}
		
		return __data;
	}

	/// <summary>
	/// Builds the dictionary that Serialize renders; nested entries come from the element
	/// serializers' SerializeJsonData as nodes, not as text.
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonGuildBaseData __data )
	{
		DRAROTEC.SysJsonData __data_json = DRAROTEC.SysJsonData.CreateDictionary();

		// Each array is iterated when set; a null array writes no key.
		if ( __data.activity != null ) foreach ( SimJsonGuildCategoryBaseData __v in __data.activity )
		{
			// Each element is built as a SysJsonData object and appended under the key.
			__data_json[ "activity" ].Add( SimJsonGuildCategoryBaseDataSerializer.SerializeJsonData( __v ) );
		}

		// An empty array acts like a null one: the loop body never runs and the key is never
		// touched, so nothing is written, and reading the output back leaves the field null.
		if ( __data.admission != null ) foreach ( SimJsonGuildCategoryBaseData __v in __data.admission )
		{
			__data_json[ "admission" ].Add( SimJsonGuildCategoryBaseDataSerializer.SerializeJsonData( __v ) );
		}

		if ( __data.activeTime != null ) foreach ( SimJsonGuildCategoryBaseData __v in __data.activeTime )
		{
			__data_json[ "activeTime" ].Add( SimJsonGuildCategoryBaseDataSerializer.SerializeJsonData( __v ) );
		}

		if ( __data.scale != null ) foreach ( SimJsonGuildCategoryBaseData __v in __data.scale )
		{
			__data_json[ "scale" ].Add( SimJsonGuildCategoryBaseDataSerializer.SerializeJsonData( __v ) );
		}

		if ( __data.level != null ) foreach ( SimJsonGuildCategoryBaseData __v in __data.level )
		{
			__data_json[ "level" ].Add( SimJsonGuildCategoryBaseDataSerializer.SerializeJsonData( __v ) );
		}

		if ( __data.position != null ) foreach ( SimJsonGuildCategoryBaseData __v in __data.position )
		{
			__data_json[ "position" ].Add( SimJsonGuildCategoryBaseDataSerializer.SerializeJsonData( __v ) );
		}

		if ( __data.gvgRank != null ) foreach ( SimJsonGuildCategoryBaseData __v in __data.gvgRank )
		{
			__data_json[ "gvgRank" ].Add( SimJsonGuildCategoryBaseDataSerializer.SerializeJsonData( __v ) );
		}

		// gold is written unconditionally, so a round trip keeps it even when it is 0.
		__data_json[ "gold" ] = (DRAROTEC.SysJsonData) __data.gold;

		if ( __data.levelBase != null ) foreach ( SimJsonGuildLevelBaseData __v in __data.levelBase )
		{
			// Level entries use SimJsonGuildLevelBaseDataSerializer, the same type whose reader
			// fills levelBase on input.
			__data_json[ "levelBase" ].Add( SimJsonGuildLevelBaseDataSerializer.SerializeJsonData( __v ) );
		}


		return __data_json;
	}
}

}
