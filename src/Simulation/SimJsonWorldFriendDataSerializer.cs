/*
 * Maps a friend's world position, made of userId, worldId, questId and name, to and from JSON.
 * Reading fills fields by key name until the object closes. Writing emits all four keys.
 */
using System;
using System.Text;
namespace Simulation{
public class SimJsonWorldFriendData {
	public int userId;
	public int worldId;
	public int questId;
	public string name = string.Empty;
}

// JSONのシリアライザ/デシリアライザを行うクラスです。
public class SimJsonWorldFriendDataSerializer {

	//--------------
	// JSON文字列に変換
	//--------------
	public static string Serialize( SimJsonWorldFriendData __data ){
		return SerializeJsonData( __data ).ToString(true,true);
	}

	//--------------
	// SysJsonReaderから変換
	//--------------
	public static SimJsonWorldFriendData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader ) {
		// Missing keys leave 0 in the id fields and an empty string in name.
		SimJsonWorldFriendData __data = new SimJsonWorldFriendData();
		for(;;){
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			// A leading ObjectBegin is skipped, so the reader may be placed either before or just
			// after the opening brace.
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
			case "userId":
				// Each id is read as long and cast to int.
				__data.userId = (int)__reader.GetToken().GetLong();
				break;
			case "worldId":
				__data.worldId = (int)__reader.GetToken().GetLong();
				break;
			case "questId":
				__data.questId = (int)__reader.GetToken().GetLong();
				break;
			case "name":
				__data.name = __reader.GetToken().GetString();
				break;

			default:
				// Unknown keys, and the reader, are passed to CheckOptionParams.
				DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonWorldFriendData", __token.GetString(), __reader );
				break;
			}
		}
		return __data;
	}

	//--------------
	// SysJsonオブジェクトに変換
	//--------------
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonWorldFriendData __data ){
		// All four fields are written even when they hold default values.
		DRAROTEC.SysJsonData __jsonData = DRAROTEC.SysJsonData.CreateDictionary();
		__jsonData["userId"] = __data.userId;
		__jsonData["worldId"] = __data.worldId;
		__jsonData["questId"] = __data.questId;
		__jsonData["name"] = __data.name;
		return __jsonData;
	}
}

}
