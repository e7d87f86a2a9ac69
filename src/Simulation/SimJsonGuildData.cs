/*
 * Holds one guild record (id, name, level and experience, member counts, leader, settings,
 * comment, rank, code and a join flag) and converts it to and from JSON. The reader sends each key
 * to its field. It hands the "leader" object to SimJsonPlayerDataSerializer on the same reader, so
 * the shared position moves past the whole nested object before the next key. The writer emits
 * every key, with the leader built as a node by that serializer's SerializeJsonData.
 */
using System;

namespace Simulation
{
[System.Serializable]
public class SimJsonGuildData
{
	public int id;
	public string name = string.Empty;
	public int level;
	public int exp;
	public int expNext;
	public int memberNum;
	public int memberMax;
	/// <summary>
	/// leader starts as an empty player object, so input without a "leader" key still leaves a
	/// non-null leader for serializing.
	/// </summary>
	public SimJsonPlayerData leader = new SimJsonPlayerData();
	public int activity;
	public int admission;
	public int activeTime;
	public string comment = string.Empty;
	public int rank;
	/// <summary>
	/// gvgRank is a string here, read with GetString, while the base-data type holds gvgRank as an
	/// array of category entries.
	/// </summary>
	public string gvgRank = string.Empty;
	public string code = string.Empty;
	public bool enableJoin;
}

public class SimJsonGuildDataSerializer
{
	public static string Serialize( SimJsonGuildData __data )
	{
		return SerializeJsonData( __data ).ToString( true, true );
	}

	/// <summary>
	/// This uses the same token loop as the other readers: ObjectBegin is skipped, ObjectEnd or end
	/// of input ends the object, and any other token is a key whose case reads one value.
	/// </summary>
	public static SimJsonGuildData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
	{
		SimJsonGuildData __data = new SimJsonGuildData();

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
			case "name":
				__data.name = __reader.GetToken().GetString();
				break;
			case "level":
				__data.level = (int)__reader.GetToken().GetLong();
				break;
			case "exp":
				__data.exp = (int)__reader.GetToken().GetLong();
				break;
			case "expNext":
				__data.expNext = (int)__reader.GetToken().GetLong();
				break;
			case "memberNum":
				__data.memberNum = (int)__reader.GetToken().GetLong();
				break;
			case "memberMax":
				__data.memberMax = (int)__reader.GetToken().GetLong();
				break;
			case "leader":
				// The nested reader skips the leader's ObjectBegin itself and returns after the
				// leader's ObjectEnd, which leaves the shared reader on the next key of this
				// object.
				__data.leader = SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader);
				break;
			case "activity":
				__data.activity = (int)__reader.GetToken().GetLong();
				break;
			case "admission":
				__data.admission = (int)__reader.GetToken().GetLong();
				break;
			case "activeTime":
				__data.activeTime = (int)__reader.GetToken().GetLong();
				break;
			case "comment":
				__data.comment = __reader.GetToken().GetString();
				break;
			case "rank":
				__data.rank = (int)__reader.GetToken().GetLong();
				break;
			case "gvgRank":
				__data.gvgRank = __reader.GetToken().GetString();
				break;
			case "code":
				__data.code = __reader.GetToken().GetString();
				break;
			case "enableJoin":
				// The value is read with GetBool, and on output the bool goes through the
				// SysJsonData bool conversion.
				__data.enableJoin = __reader.GetToken().GetBool();
				break;
			default:
				// For unknown keys, the value is not read here; CheckOptionParams gets the reader
				// to deal with it.
				DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonGuildData", __token.GetString(), __reader );
				break;
			}
		}
		
		return __data;
	}

	/// <summary>
	/// Every field is written, including zeros and empty strings, so output always carries the full
	/// key set.
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonGuildData __data )
	{
		DRAROTEC.SysJsonData __data_json = DRAROTEC.SysJsonData.CreateDictionary();

		__data_json[ "id" ] = (DRAROTEC.SysJsonData) __data.id;

		__data_json[ "name" ] = (DRAROTEC.SysJsonData) __data.name;

		__data_json[ "level" ] = (DRAROTEC.SysJsonData) __data.level;

		__data_json[ "exp" ] = (DRAROTEC.SysJsonData) __data.exp;

		__data_json[ "expNext" ] = (DRAROTEC.SysJsonData) __data.expNext;

		__data_json[ "memberNum" ] = (DRAROTEC.SysJsonData) __data.memberNum;

		__data_json[ "memberMax" ] = (DRAROTEC.SysJsonData) __data.memberMax;

		// The leader is built as a SysJsonData node by its serializer.
		__data_json[ "leader" ] =  SimJsonPlayerDataSerializer.SerializeJsonData(__data.leader);

		__data_json[ "activity" ] = (DRAROTEC.SysJsonData) __data.activity;

		__data_json[ "admission" ] = (DRAROTEC.SysJsonData) __data.admission;

		__data_json[ "activeTime" ] = (DRAROTEC.SysJsonData) __data.activeTime;

		__data_json[ "comment" ] = (DRAROTEC.SysJsonData) __data.comment;

		__data_json[ "rank" ] = (DRAROTEC.SysJsonData) __data.rank;

		__data_json[ "gvgRank" ] = (DRAROTEC.SysJsonData) __data.gvgRank;

		__data_json[ "code" ] = (DRAROTEC.SysJsonData) __data.code;

		__data_json[ "enableJoin" ] = (DRAROTEC.SysJsonData) __data.enableJoin;


		return __data_json;
	}
}

}
