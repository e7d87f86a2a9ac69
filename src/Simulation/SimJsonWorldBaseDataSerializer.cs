/*
 * Converts world base data, a worldId, a title and an array of quest base entries, to and from
 * JSON. Each array element goes to SimJsonQuestBaseDataSerializer. While reading, the outer loop
 * handles keys and an inner loop walks the questBase array on the same reader. Writing adds each
 * element under questBase after the scalar fields.
 */
using System;
using System.Text;
using System.Collections.Generic;
namespace Simulation{
public class SimJsonWorldBaseData {
	public int worldId;
	public string title = string.Empty;
	public SimJsonQuestBaseData[] questBase = new SimJsonQuestBaseData[0];
}

// JSONのシリアライザ/デシリアライザを行うクラスです。
public class SimJsonWorldBaseDataSerializer {
	//--------------
	// JSON文字列に変換
	//--------------
	public static string Serialize( SimJsonWorldBaseData __data ){
		return SerializeJsonData( __data ).ToString(true,true);
	}

	//--------------
	// SysJsonReaderから変換
	//--------------
	public static SimJsonWorldBaseData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader ) {
		// Absent keys keep their initial values: 0 for worldId, an empty string for title, and an
		// empty questBase array.
		SimJsonWorldBaseData __data = new SimJsonWorldBaseData();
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
			switch( __token.GetString() ) {
			case "worldId":
				__data.worldId = (int)__reader.GetToken().GetLong();
				break;
			case "title":
				__data.title = __reader.GetToken().GetString();
				break;
			case "questBase":
				// The inner loop skips ArrayBegin and stops at ArrayEnd or Null. Any other token,
				// such as an element's ObjectBegin, is consumed before the element deserializer
				// reads that element's keys. For [{...}] that gives one entry.
				List<SimJsonQuestBaseData> questBaseList = new List<SimJsonQuestBaseData>();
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
					questBaseList.Add( SimJsonQuestBaseDataSerializer.DeserializeJsonReader( __reader ) );
				}
				// A null questBase value leaves an empty array here, not null.
				__data.questBase = questBaseList.ToArray();
				break;

			default:
				// Unlisted keys go to CheckOptionParams, which is given the reader so that their
				// values can be consumed.
				DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonWorldBaseData", __token.GetString(), __reader );
				break;
			}
		}
		return __data;
	}

	//--------------
	// SysJsonオブジェクトに変換
	//--------------
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonWorldBaseData __data ){
		DRAROTEC.SysJsonData __jsonData = DRAROTEC.SysJsonData.CreateDictionary();
		__jsonData["worldId"] = __data.worldId;
		__jsonData["title"] = __data.title;
		// Each quest base entry is turned into text by its serializer and added under questBase.
		// An empty array adds nothing.
		foreach( SimJsonQuestBaseData data in __data.questBase ){
			__jsonData["questBase"].Add( SimJsonQuestBaseDataSerializer.Serialize( data ) );
		}
		return __jsonData;
	}
}

}
