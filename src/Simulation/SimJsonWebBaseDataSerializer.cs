/*
 * Maps a web entry made of id, openType, url and title to and from JSON. DeserializeJsonReader
 * reads key and value tokens until the object closes. SerializeJsonData always writes all four
 * keys.
 */
using System;
using System.Text;
namespace Simulation{
public class SimJsonWebBaseData {
	public int id;
	public int openType;
	public string url = string.Empty;
	public string title = string.Empty;
}

// JSONのシリアライザ/デシリアライザを行うクラスです。
public class SimJsonWebBaseDataSerializer {

	//--------------
	// JSON文字列に変換
	//--------------
	public static string Serialize( SimJsonWebBaseData __data ){
		return SerializeJsonData( __data ).ToString(true,true);
	}

	//--------------
	// SysJsonReaderから変換
	//--------------
	public static SimJsonWebBaseData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader ) {
		// Keys absent from the JSON keep their initial values: 0 for id and openType, and an empty
		// string for url and title.
		SimJsonWebBaseData __data = new SimJsonWebBaseData();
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
			case "id":
				// The long read from the token is cast to int, as it is for openType.
				__data.id = (int)__reader.GetToken().GetLong();
				break;
			case "url":
				__data.url = __reader.GetToken().GetString();
				break;
			case "openType":
				__data.openType = (int)__reader.GetToken().GetLong();
				break;
			case "title":
				__data.title = __reader.GetToken().GetString();
				break;

			default:
				// Unknown keys are passed to CheckOptionParams, because the loop would otherwise
				// read their value as the next key.
				DRAROTEC.SysJsonUtil.CheckOptionParams( "SimJsonWebBaseData", __token.GetString(), __reader );
				break;
			}
		}
		return __data;
	}

	//--------------
	// SysJsonオブジェクトに変換
	//--------------
	public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonWebBaseData __data ){
		DRAROTEC.SysJsonData __jsonData = DRAROTEC.SysJsonData.CreateDictionary();
		// Keys are written in the order id, url, openType, title, which differs from the field
		// order.
		__jsonData["id"] = __data.id;
		__jsonData["url"] = __data.url;
		__jsonData["openType"] = __data.openType;
		__jsonData["title"] = __data.title;
		return __jsonData;
	}
}

}
