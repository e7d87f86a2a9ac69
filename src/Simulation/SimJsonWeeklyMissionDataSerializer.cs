/*
 * Converts weekly mission data, a time value plus an array of mission entries, to and from JSON,
 * and hands each array element to SimJsonMissionDataSerializer. The outer loop reads keys. The
 * mission case runs an inner loop that passes the shared reader to the element deserializer once
 * for each element, so both loops move through the same token stream in step.
 */
using System;
using System.Text;
using System.Collections.Generic;
namespace Simulation{
public class SimJsonWeeklyMissionData {
	public int time;
	public SimJsonMissionData[] mission = new SimJsonMissionData[0];
}

// JSONのシリアライザ/デシリアライザを行うクラスです。
public class SimJsonWeeklyMissionDataSerializer {
	//--------------
	// JSON文字列に変換
	//--------------
	public static string Serialize( SimJsonWeeklyMissionData __data ){
		return SerializeJsonData( __data ).ToString(true,true);
	}

	//--------------
	// SysJsonReaderから変換
	//--------------
	public static SimJsonWeeklyMissionData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader ) {
		SimJsonWeeklyMissionData __data = new SimJsonWeeklyMissionData();
		for(;;){
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ){
				// 解析対象のJSONがリストだった場合はここを通る
				continue;
			}
			if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ){
				// オブジェクト終了
				break;
			}
			if( __token.type == DRAROTEC.SysJsonToken.Type.Null ){
				break;
			}
			// Keys the switch does not list fall through to CheckOptionParams.
			switch( __token.GetString() ) {
			case "time":
				__data.time = (int)__reader.GetToken().GetLong();
				break;
			case "mission":
				// Take [{...},{...}] as an example. ArrayBegin is skipped, and each element's
				// ObjectBegin is read here before the element deserializer starts at that
				// element's first key. That gives two entries, and the loop then stops at
				// ArrayEnd.
				List<SimJsonMissionData> missionList = new List<SimJsonMissionData>();
				for(;;){
					DRAROTEC.SysJsonToken __token2 = __reader.GetToken();
					if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ){
						continue;
					}
					if( __token2.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ){
						break;
					}
					if( __token2.type == DRAROTEC.SysJsonToken.Type.Null ){
						break;
					}
					missionList.Add( SimJsonMissionDataSerializer.DeserializeJsonReader( __reader ) );
				}
				// A null mission value ends the inner loop at once, so mission becomes an empty
				// array, not null.
				__data.mission = missionList.ToArray();
				break;

			default:
				DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonWeeklyMissionData", __token.GetString(), __reader );
				break;
			}
		}
		return __data;
	}

	//--------------
	// SysJsonオブジェクトに変換
	//--------------
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonWeeklyMissionData __data ){
		DRAROTEC.SysJsonData __jsonData = DRAROTEC.SysJsonData.CreateDictionary();
		__jsonData["time"] = __data.time;
		// Each element is turned into text by the element serializer and added under the mission
		// key. An empty array adds nothing.
		foreach( SimJsonMissionData data in __data.mission ){
			__jsonData["mission"].Add( SimJsonMissionDataSerializer.Serialize( data ) );
		}
		return __jsonData;
	}
}

}
