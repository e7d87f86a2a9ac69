/*
 * Holds one player's row in a competition ranking and maps it to and from JSON. Most fields are
 * ints read from long tokens and narrowed. name is a string, favorite a bool, and degreeData a
 * nested object that SimJsonDegreeDataSerializer reads from the same reader. SerializeJsonData
 * embeds degreeData as the SysJsonData tree from SimJsonDegreeDataSerializer.SerializeJsonData.
 * The other serializers here instead embed the string from a nested Serialize.
 */
using System;

namespace Simulation
{
	public class SimJsonCompeRankPlayerData
	{
		public int order = (int)0;
		public int point = (int)0;
		public int hunterRankId = (int)0;
		public int userId = (int)0;
		public string name = string.Empty;
		public int level = (int)0;
		public int totalPower = (int)0;
		public int gender = (int)0;
		public int weaponGearId = (int)0;
		public int headGearId = (int)0;
		public int bodyGearId = (int)0;
		public int armGearId = (int)0;
		public int face = (int)0;
		/// <summary>
		/// Starts as a new instance, so a row without degreeData still has a non-null object.
		/// </summary>
		public SimJsonDegreeData degreeData = new SimJsonDegreeData();
		/// <summary>
		/// Here friend is a single int, not an array as in SimJsonCompeHunterRankInfo, and it is
		/// read and written as a number.
		/// </summary>
		public int friend = (int)0;
		public bool favorite = (bool)false;
	}

	public class SimJsonCompeRankPlayerDataSerializer
	{
		public static string Serialize(SimJsonCompeRankPlayerData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonCompeRankPlayerData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonCompeRankPlayerData __json = new SimJsonCompeRankPlayerData();
			// Same object loop: skip ObjectBegin, end on ObjectEnd or Last, dispatch on the key.
			for(;;){
				DRAROTEC.SysJsonToken __token = __reader.GetToken();
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ){
					continue;
				}
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ){
					break;
				}
				if( __token.type == DRAROTEC.SysJsonToken.Type.Last ){
					break;
				}
				switch( __token.GetString() )
				{
					case "order":
						__json.order = (int)__reader.GetToken().GetLong() ;
						break;
					case "point":
						__json.point = (int)__reader.GetToken().GetLong() ;
						break;
					case "hunterRankId":
						__json.hunterRankId = (int)__reader.GetToken().GetLong() ;
						break;
					case "userId":
						// userId is narrowed from long like the other numbers, so an id beyond the
						// int range wraps.
						__json.userId = (int)__reader.GetToken().GetLong() ;
						break;
					case "name":
						__json.name = __reader.GetToken().GetString() ;
						break;
					case "level":
						__json.level = (int)__reader.GetToken().GetLong() ;
						break;
					case "totalPower":
						__json.totalPower = (int)__reader.GetToken().GetLong() ;
						break;
					case "gender":
						__json.gender = (int)__reader.GetToken().GetLong() ;
						break;
					case "weaponGearId":
						__json.weaponGearId = (int)__reader.GetToken().GetLong() ;
						break;
					case "headGearId":
						__json.headGearId = (int)__reader.GetToken().GetLong() ;
						break;
					case "bodyGearId":
						__json.bodyGearId = (int)__reader.GetToken().GetLong() ;
						break;
					case "armGearId":
						__json.armGearId = (int)__reader.GetToken().GetLong() ;
						break;
					case "face":
						__json.face = (int)__reader.GetToken().GetLong() ;
						break;
					case "degreeData":
						// The reader goes straight to SimJsonDegreeDataSerializer with the value
						// unread.
						__json.degreeData = SimJsonDegreeDataSerializer.DeserializeJsonReader(__reader) ;
						break;
					case "friend":
						__json.friend = (int)__reader.GetToken().GetLong() ;
						break;
					case "favorite":
						// favorite is the only field in this type read with GetBool.
						__json.favorite = __reader.GetToken().GetBool() ;
						break;
					default:
						// Keys not listed above go to CheckOptionParams.
						DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonCompeRankPlayerData", __token.GetString(), __reader );
						break;
				}
			}
			return __json;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeRankPlayerData __data)
		{
			DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
			__json["order"] = __data.order;
			__json["point"] = __data.point;
			__json["hunterRankId"] = __data.hunterRankId;
			__json["userId"] = __data.userId;
			__json["name"] = __data.name;
			__json["level"] = __data.level;
			__json["totalPower"] = __data.totalPower;
			__json["gender"] = __data.gender;
			__json["weaponGearId"] = __data.weaponGearId;
			__json["headGearId"] = __data.headGearId;
			__json["bodyGearId"] = __data.bodyGearId;
			__json["armGearId"] = __data.armGearId;
			__json["face"] = __data.face;
			// Stored as a SysJsonData tree, not as a string.
			__json["degreeData"] = SimJsonDegreeDataSerializer.SerializeJsonData(__data.degreeData);
			__json["friend"] = __data.friend;
			__json["favorite"] = __data.favorite;
			return __json;
		}

	}
}
