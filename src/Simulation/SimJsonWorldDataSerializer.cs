/*
 * Converts one world's state, its id, isOpen and isNew flags and its quest list, to and from JSON.
 * The quest array is read by an inner loop that hands the shared reader to
 * SimJsonQuestSimpleDataSerializer for each element, and it is written back one element at a time.
 * The keys can arrive in any order, since each is matched by name.
 */
using System;
using System.Text;
using System.Collections.Generic;
namespace Simulation{
public class SimJsonWorldData {
	public int worldId;
	public bool isOpen;
	public bool isNew;
	public SimJsonQuestSimpleData[] quest = new SimJsonQuestSimpleData[0];
}

// JSONのシリアライザ/デシリアライザを行うクラスです。
public class SimJsonWorldDataSerializer {
	//--------------
	// JSON文字列に変換
	//--------------
	public static string Serialize( SimJsonWorldData __data ){
		return SerializeJsonData( __data ).ToString(true,true);
	}

	//--------------
	// SysJsonReaderから変換
	//--------------
	public static SimJsonWorldData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader ) {
		// The flags start as false and quest starts as an empty array. Any of them missing from
		// the JSON keeps that value.
		SimJsonWorldData __data = new SimJsonWorldData();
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
			case "isOpen":
				__data.isOpen = __reader.GetToken().GetBool();
				break;
			case "quest":
				// ArrayBegin is skipped and ArrayEnd or Null ends the list. Each other token is
				// treated as the start of one element, whose remaining tokens the element
				// deserializer reads. For [{...},{...},{...}] that gives three entries.
				List<SimJsonQuestSimpleData> questList = new List<SimJsonQuestSimpleData>();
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
					questList.Add( SimJsonQuestSimpleDataSerializer.DeserializeJsonReader( __reader ) );
				}
				// A null quest value yields an empty array.
				__data.quest = questList.ToArray();
				break;
			case "isNew":
				__data.isNew = __reader.GetToken().GetBool();
				break;

			default:
				// Unlisted keys are left to CheckOptionParams, together with the type name for
				// reference.
				DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonWorldData", __token.GetString(), __reader );
				break;
			}
		}
		return __data;
	}

	//--------------
	// SysJsonオブジェクトに変換
	//--------------
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonWorldData __data ){
		DRAROTEC.SysJsonData __jsonData = DRAROTEC.SysJsonData.CreateDictionary();
		__jsonData["worldId"] = __data.worldId;
		__jsonData["isOpen"] = __data.isOpen;
		// Each quest is turned into text and added under quest. An empty list adds no element.
		foreach( SimJsonQuestSimpleData data in __data.quest ){
			__jsonData["quest"].Add( SimJsonQuestSimpleDataSerializer.Serialize( data ) );
		}
		// isNew is written after the quest entries, so the key order differs from the field order.
		__jsonData["isNew"] = __data.isNew;
		return __jsonData;
	}
}

}
