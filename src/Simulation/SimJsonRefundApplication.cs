using System;
using System.Collections.Generic;
using DRAROTEC;
using Simulation;

namespace Simulation {
public class SimJsonRefundApplication {
	///<summary>
	///res 結果
	///stat 処理の状態
	///msg エラーメッセージ
	///status_code ステータスコード
	///10000 安否確認に失敗
	///10001 成功
	///10002 処理失敗
	///10003 送信失敗
	///10004 日本国外
	///10005 入力内容が正しくない
	///10006 申請中
	///10007 決済なし
	///10100 掲示板に投稿済み
	///10101 掲示板には未投稿
	///10102 メール送信完了
	///10103 DB情報格納
	///description
	///未連携フラグ 0:連携済み 99:未連携
	///</summary>
	public int res;
	public int stat;
	public string msg = String.Empty;
	public int status_code;
	/// <summary>
	/// Starts as an empty array rather than null, so the serializer's foreach also works on an
	/// object that was never deserialized.
	/// </summary>
	public string[] description = new string[0];
	public string user_name = String.Empty;
}
public class SimJsonRefundApplicationSerializer {
	private static Dictionary<string, int> fields_;

	/// <summary>
	/// Serializes to json text.
	/// </summary>
	public static string Serialize(SimJsonRefundApplication __data) {
		return SimJsonRefundApplicationSerializer.SerializeJsonData(__data).ToString(true, true);
	}

	public static SimJsonRefundApplication DeserializeJsonReader(SysJsonReader __reader) {
		SimJsonRefundApplication __data = new SimJsonRefundApplication();
		for(;;) {
			SysJsonToken token = __reader.GetToken();
			if(token.type == SysJsonToken.Type.ObjectBegin) continue;
			if(token.type == SysJsonToken.Type.ObjectEnd) break;
			if(token.type == SysJsonToken.Type.End) break;
			
			switch(token.GetString()) {
				case "res": __data.res = (int)__reader.GetToken().GetLong(); break;
				case "msg": __data.msg = __reader.GetToken().GetString(); break;
				case "stat": __data.stat = (int)__reader.GetToken().GetLong(); break;
				case "status_code": __data.status_code = (int)__reader.GetToken().GetLong(); break;
				case "description": {
					List<string> __list = new List<string>();
					for(;;) {
						SysJsonToken __token = __reader.GetToken();
						if(__token.type == SysJsonToken.Type.ArrayBegin) continue;
						if(__token.type == SysJsonToken.Type.ArrayEnd) break;
						if(__token.type == SysJsonToken.Type.End) break;
						// Each array element is taken as a string from the token itself, without
						// reading a further token.
						__list.Add(__token.GetString());
					}
					__data.description = __list.ToArray();
					break;
				}
				case "user_name": __data.user_name = __reader.GetToken().GetString(); break;
				default: SysJsonUtil.CheckOptionParams("SimJsonRefundApplication", token.GetString(), __reader); break;
			}
		}

		return __data;
	}
	
	public static SysJsonData SerializeJsonData(SimJsonRefundApplication __data) {
		SysJsonData __json = SysJsonData.CreateDictionary();
		
		__json["res"] = (SysJsonData)((long)__data.res);
		__json["msg"] = (SysJsonData)__data.msg;
		__json["stat"] = (SysJsonData)((long)__data.stat);
		__json["status_code"] = (SysJsonData)((long)__data.status_code);
		// An empty description array adds nothing here, so no description entry is written.
		foreach(string __item1 in __data.description) {
			__json["description"].Add((SysJsonData)__item1);
		}
		__json["user_name"] = (SysJsonData)__data.user_name;
		
		return __json;
	}
}
}
