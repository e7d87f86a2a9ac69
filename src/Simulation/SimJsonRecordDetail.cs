/*
 * Converts a record-detail response to and from JSON: result codes, a message, a list of wave
 * entries and one nested detail object. Deserialization reads the top-level keys in a loop and
 * hands each wave element and the detail object to their own serializers, which consume tokens
 * from the same reader. Serialization mirrors this, widening integers to long and adding each wave
 * entry under the wave key.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
using Simulation;

namespace Simulation {
///<summary>
///サーバーからのレコードデータオブジェクト
///
///res=0:成功
///res=1:エラー
///stat:2:メンテナンス中 3:バージョンが違う
///</summary>
public class SimJsonRecordDetail {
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
	///行動記録wave数*2wave数が多い場合2つ以上のレスポンスが返ってくる。
	///</summary>
	public SimJsonPvPRecordWaveData[] wave = new SimJsonPvPRecordWaveData[0];
	///<summary>
	///バトルデータ
	///</summary>
	public SimJsonPvPRecordDetailData detail = new SimJsonPvPRecordDetailData();
}
public class SimJsonRecordDetailSerializer {
	private static Dictionary<string, int> fields_;

	/// <summary>
	/// Serializes to json text.
	/// </summary>
	public static string Serialize(SimJsonRecordDetail __data) {
		return SimJsonRecordDetailSerializer.SerializeJsonData(__data).ToString(true, true);
	}

	public static SimJsonRecordDetail DeserializeJsonReader(SysJsonReader __reader) {
		SimJsonRecordDetail __data = new SimJsonRecordDetail();
		for(;;) {
			SysJsonToken token = __reader.GetToken();
			if(token.type == SysJsonToken.Type.ObjectBegin) continue;
			if(token.type == SysJsonToken.Type.ObjectEnd) break;
			if(token.type == SysJsonToken.Type.End) break;
			
			switch(token.GetString()) {
				case "res": __data.res = (int)__reader.GetToken().GetLong(); break;
				case "msg": __data.msg = __reader.GetToken().GetString(); break;
				case "stat": __data.stat = (int)__reader.GetToken().GetLong(); break;
				// The array loop skips ArrayBegin and ends at ArrayEnd or End. The list becomes an
				// array only after the loop, so an empty JSON array yields a zero-length array
				// rather than null.
				case "wave": {
					List<SimJsonPvPRecordWaveData> __list = new List<SimJsonPvPRecordWaveData>();
					for(;;) {
						SysJsonToken __token = __reader.GetToken();
						if(__token.type == SysJsonToken.Type.ArrayBegin) continue;
						if(__token.type == SysJsonToken.Type.ArrayEnd) break;
						if(__token.type == SysJsonToken.Type.End) break;
						// The token just read is consumed before the element serializer runs, and
						// that serializer then reads the element's keys from the shared reader.
						__list.Add(SimJsonPvPRecordWaveDataSerializer.DeserializeJsonReader(__reader));
					}
					__data.wave = __list.ToArray();
					break;
				}
				case "detail": __data.detail = SimJsonPvPRecordDetailDataSerializer.DeserializeJsonReader(__reader); break;
				default: SysJsonUtil.CheckOptionParams("SimJsonRecordDetail", token.GetString(), __reader); break;
			}
		}

		return __data;
	}
	
	public static SysJsonData SerializeJsonData(SimJsonRecordDetail __data) {
		SysJsonData __json = SysJsonData.CreateDictionary();
		
		__json["res"] = (SysJsonData)((long)__data.res);
		__json["msg"] = (SysJsonData)__data.msg;
		__json["stat"] = (SysJsonData)((long)__data.stat);
		// With an empty wave array this loop adds nothing, so no wave entry is written.
		foreach(SimJsonPvPRecordWaveData __item1 in __data.wave) {
			__json["wave"].Add((SysJsonData)SimJsonPvPRecordWaveDataSerializer.Serialize(__item1));
		}
		__json["detail"] = (SysJsonData)SimJsonPvPRecordDetailDataSerializer.Serialize(__data.detail);
		
		return __json;
	}
}
}
