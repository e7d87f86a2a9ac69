/*
 * Describes one participant entry and maps it to and from JSON: ids, level, power, gear ids,
 * appearance values, a nested degree record, a friend value, a favorite flag, order, score and a
 * rank string. DeserializeJsonReader walks key tokens. For degreeData it passes the same reader to
 * the degree serializer, which consumes the nested object before this loop resumes with the next
 * key. SerializeJsonData writes all seventeen fields into one dictionary node, and Serialize turns
 * that node into text. Reader and writer use the same key strings, so renaming a key means
 * changing both the switch case and the dictionary assignment.
 */
using System;
using System.Text;
using UnityEngine;



namespace Simulation
{
public class SimJsonCompeEntryPlayerData
{
	public int hunterRankId;
	public int userId;
	public string name = "";
	public int level;
	public int totalPower;
	public int gender;
	public int weaponGearId;
	public int headGearId;
	public int bodyGearId;
	public int armGearId;
	public int face;
	/// <summary>
	/// Starts as a fresh degree record, so an entry whose JSON lacks degreeData still holds a
	/// non-null object.
	/// </summary>
	public SimJsonDegreeData degreeData = new SimJsonDegreeData();
	public int friend;
	public bool favorite = false;
	public int order;
	public int score;
	public string rank = "";

} // class SimJsonCompeEntryPlayerData



public class SimJsonCompeEntryPlayerDataSerializer
{
	public static string Serialize( SimJsonCompeEntryPlayerData __data )
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	public static SimJsonCompeEntryPlayerData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
	{
		var __instance = new SimJsonCompeEntryPlayerData();
		// Each pass takes one key token. ObjectBegin is skipped, and ObjectEnd or Epsilon ends the
		// loop, which returns whatever fields were filled so far.
		while(true){
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
			if( __token.type == DRAROTEC.SysJsonToken.Type.Epsilon ) break;
			string __name = __token.GetString();
			switch(__name){
			case "hunterRankId": // integer
				__instance.hunterRankId = (int)__reader.GetToken().GetLong();
				break;
			case "userId": // integer
				__instance.userId = (int)__reader.GetToken().GetLong();
				break;
			case "name": // string
				__instance.name = __reader.GetToken().GetString();
				break;
			case "level": // integer
				__instance.level = (int)__reader.GetToken().GetLong();
				break;
			case "totalPower": // integer
				// Like every integer here, the long token is cast to int without a range check, so
				// in an unchecked context 4294967297 becomes 1.
				__instance.totalPower = (int)__reader.GetToken().GetLong();
				break;
			case "gender": // integer
				__instance.gender = (int)__reader.GetToken().GetLong();
				break;
			case "weaponGearId": // integer
				__instance.weaponGearId = (int)__reader.GetToken().GetLong();
				break;
			case "headGearId": // integer
				__instance.headGearId = (int)__reader.GetToken().GetLong();
				break;
			case "bodyGearId": // integer
				__instance.bodyGearId = (int)__reader.GetToken().GetLong();
				break;
			case "armGearId": // integer
				__instance.armGearId = (int)__reader.GetToken().GetLong();
				break;
			case "face": // integer
				__instance.face = (int)__reader.GetToken().GetLong();
				break;
			case "degreeData":
				{
					// No value token is read here first, because the nested reader's own loop
					// skips the object's ObjectBegin and stops at its ObjectEnd.
					__instance.degreeData = SimJsonDegreeDataSerializer.DeserializeJsonReader( __reader );
				}
				break;
			case "friend": // integer
				__instance.friend = (int)__reader.GetToken().GetLong();
				break;
			case "favorite": // boolean
				__instance.favorite = __reader.GetToken().GetBool();
				break;
			case "order": // integer
				__instance.order = (int)__reader.GetToken().GetLong();
				break;
			case "score": // integer
				__instance.score = (int)__reader.GetToken().GetLong();
				break;
			case "rank": // string
				__instance.rank = __reader.GetToken().GetString();
				break;
			default:
				// Unlisted keys are passed with the reader to CheckOptionParams under this type's
				// name.
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeEntryPlayerData", __name, __reader);
				break;
			}
		}
		return __instance;
	}
	
	/// <summary>
	/// Every field is written under the same key string that DeserializeJsonReader matches.
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCompeEntryPlayerData __data )
	{
		var __json = DRAROTEC.SysJsonData.CreateDictionary();

		__json["hunterRankId"] = (DRAROTEC.SysJsonData)__data.hunterRankId; // integer
		__json["userId"] = (DRAROTEC.SysJsonData)__data.userId; // integer
		__json["name"] = (DRAROTEC.SysJsonData)__data.name; // string
		__json["level"] = (DRAROTEC.SysJsonData)__data.level; // integer
		__json["totalPower"] = (DRAROTEC.SysJsonData)__data.totalPower; // integer
		__json["gender"] = (DRAROTEC.SysJsonData)__data.gender; // integer
		__json["weaponGearId"] = (DRAROTEC.SysJsonData)__data.weaponGearId; // integer
		__json["headGearId"] = (DRAROTEC.SysJsonData)__data.headGearId; // integer
		__json["bodyGearId"] = (DRAROTEC.SysJsonData)__data.bodyGearId; // integer
		__json["armGearId"] = (DRAROTEC.SysJsonData)__data.armGearId; // integer
		__json["face"] = (DRAROTEC.SysJsonData)__data.face; // integer
		// The nested record is stored as a JSON object so the object reader can read it back.
		__json["degreeData"] = SimJsonDegreeDataSerializer.SerializeJsonData(__data.degreeData);
		__json["friend"] = (DRAROTEC.SysJsonData)__data.friend; // integer
		__json["favorite"] = (DRAROTEC.SysJsonData)__data.favorite; // boolean
		__json["order"] = (DRAROTEC.SysJsonData)__data.order; // integer
		__json["score"] = (DRAROTEC.SysJsonData)__data.score; // integer
		__json["rank"] = (DRAROTEC.SysJsonData)__data.rank; // string

		return __json;
	}
}


} // Simulation
