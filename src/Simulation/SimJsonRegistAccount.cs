/*
 * Converts an account registration response to and from JSON: result codes, a message, an account
 * string and a uuid. DeserializeJsonReader fills a new object from the token stream until the
 * object ends. SerializeJsonData writes the same five keys back, widening res and stat to long,
 * and Serialize turns that dictionary into text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
using Simulation;

namespace Simulation {
///<summary>
///res=0:成功
///res=1:エラー
///stat:2:メンテナンス中 3:バージョンが違う
///</summary>
public class SimJsonRegistAccount {
	///<summary>
	///結果
	///</summary>
	public int res;
	///<summary>
	///処理の状態
	///</summary>
	public int stat;
	///<summary>
	///メッセージ
	///</summary>
	public string msg = String.Empty;
	///<summary>
	///アカウント
	///</summary>
	public string account = String.Empty;
	///<summary>
	///端末ID(iOS6ではUDIDが使えないのでこちらのUUIDフィールドにadvertisingIdentifierを利用してください)
	///</summary>
	public string uuid = String.Empty;
}
public class SimJsonRegistAccountSerializer {
	private static Dictionary<string, int> fields_;

	/// <summary>
	/// Serializes to json text.
	/// </summary>
	public static string Serialize(SimJsonRegistAccount __data) {
		return SimJsonRegistAccountSerializer.SerializeJsonData(__data).ToString(true, true);
	}

	/// <summary>
	/// Key order in the input does not matter because each key is matched by name. Missing keys
	/// leave res and stat at 0 and the strings at String.Empty, and unknown keys go to
	/// SysJsonUtil.CheckOptionParams.
	/// </summary>
	public static SimJsonRegistAccount DeserializeJsonReader(SysJsonReader __reader) {
		SimJsonRegistAccount __data = new SimJsonRegistAccount();
		for(;;) {
			SysJsonToken token = __reader.GetToken();
			if(token.type == SysJsonToken.Type.ObjectBegin) continue;
			if(token.type == SysJsonToken.Type.ObjectEnd) break;
			if(token.type == SysJsonToken.Type.End) break;
			
			switch(token.GetString()) {
				case "res": __data.res = (int)__reader.GetToken().GetLong(); break;
				case "msg": __data.msg = __reader.GetToken().GetString(); break;
				case "stat": __data.stat = (int)__reader.GetToken().GetLong(); break;
				case "account": __data.account = __reader.GetToken().GetString(); break;
				case "uuid": __data.uuid = __reader.GetToken().GetString(); break;
				default: SysJsonUtil.CheckOptionParams("SimJsonRegistAccount", token.GetString(), __reader); break;
			}
		}

		return __data;
	}
	
	/// <summary>
	/// Writes every field on each call, even ones still holding their defaults.
	/// </summary>
	public static SysJsonData SerializeJsonData(SimJsonRegistAccount __data) {
		SysJsonData __json = SysJsonData.CreateDictionary();
		
		__json["res"] = (SysJsonData)((long)__data.res);
		__json["msg"] = (SysJsonData)__data.msg;
		__json["stat"] = (SysJsonData)((long)__data.stat);
		__json["account"] = (SysJsonData)__data.account;
		__json["uuid"] = (SysJsonData)__data.uuid;
		
		return __json;
	}
}
}
