/*
 * Converts a region quest list response to and from JSON: result codes, two message strings, a URL
 * and an array of quest entries. The reader fills a new object key by key and passes each quest
 * element to SimJsonEventQuestDataSerializer on the same reader. The writer emits the same keys,
 * adding one entry per quest. msg and message are separate keys and separate fields.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;
using Simulation;

namespace Simulation {
///<summary>
///リージョンクエストリストレスポンス
///</summary>
public class SimJsonRegionQuestList {
	///<summary>
	///0.成功 1.失敗 2.メンテナンス中 3.バージョンが違う
	///</summary>
	public int res;
	///<summary>
	///メッセージ
	///</summary>
	public string msg = String.Empty;
	///<summary>
	///0.成功 1.失敗 2.メンテナンス中 3.バージョンが違う
	///</summary>
	public int stat;
	///<summary>
	///プレイヤーを中心に取得したリージョンクエスト
	///</summary>
	public SimJsonEventQuestData[] questData = new SimJsonEventQuestData[0];
	/// <summary>
	/// url and message start as String.Empty, so a response without these keys still yields
	/// non-null strings.
	/// </summary>
	public string url = String.Empty;
	public string message = String.Empty;
}
public class SimJsonRegionQuestListSerializer {
	private static Dictionary<string, int> fields_;

	/// <summary>
	/// Serializes to json text.
	/// </summary>
	public static string Serialize(SimJsonRegionQuestList __data) {
		return SimJsonRegionQuestListSerializer.SerializeJsonData(__data).ToString(true, true);
	}

	public static SimJsonRegionQuestList DeserializeJsonReader(SysJsonReader __reader) {
		SimJsonRegionQuestList __data = new SimJsonRegionQuestList();
		for(;;) {
			SysJsonToken token = __reader.GetToken();
			if(token.type == SysJsonToken.Type.ObjectBegin) continue;
			if(token.type == SysJsonToken.Type.ObjectEnd) break;
			if(token.type == SysJsonToken.Type.End) break;
			
			switch(token.GetString()) {
				case "res": __data.res = (int)__reader.GetToken().GetLong(); break;
				case "msg": __data.msg = __reader.GetToken().GetString(); break;
				case "stat": __data.stat = (int)__reader.GetToken().GetLong(); break;
				// Collects quest elements until ArrayEnd or End. ArrayBegin is skipped, and an
				// empty array leaves questData as a zero-length array.
				case "questData": {
					List<SimJsonEventQuestData> __list = new List<SimJsonEventQuestData>();
					for(;;) {
						SysJsonToken __token = __reader.GetToken();
						if(__token.type == SysJsonToken.Type.ArrayBegin) continue;
						if(__token.type == SysJsonToken.Type.ArrayEnd) break;
						if(__token.type == SysJsonToken.Type.End) break;
						// This loop has already read the element's first token before the quest
						// serializer continues reading from the shared reader.
						__list.Add(SimJsonEventQuestDataSerializer.DeserializeJsonReader(__reader));
					}
					__data.questData = __list.ToArray();
					break;
				}
				case "url": __data.url = __reader.GetToken().GetString(); break;
				case "message": __data.message = __reader.GetToken().GetString(); break;
				default: SysJsonUtil.CheckOptionParams("SimJsonRegionQuestList", token.GetString(), __reader); break;
			}
		}

		return __data;
	}
	
	public static SysJsonData SerializeJsonData(SimJsonRegionQuestList __data) {
		SysJsonData __json = SysJsonData.CreateDictionary();
		
		__json["res"] = (SysJsonData)((long)__data.res);
		__json["msg"] = (SysJsonData)__data.msg;
		__json["stat"] = (SysJsonData)((long)__data.stat);
		// No questData entry is written when the array is empty.
		foreach(SimJsonEventQuestData __item1 in __data.questData) {
			__json["questData"].Add((SysJsonData)SimJsonEventQuestDataSerializer.Serialize(__item1));
		}
		__json["url"] = (SysJsonData)__data.url;
		__json["message"] = (SysJsonData)__data.message;
		
		return __json;
	}
}
}
