/*
 * Holds a ranking list response and converts it to and from JSON: a result code, a message, a
 * status, two string fields, and current and maximum page numbers. The ranking list and player
 * info arrive as plain strings, so each is copied from a single string token rather than parsed as
 * a nested structure. Deserialization reads key/value token pairs until the closing brace, and
 * serialization writes the same seven keys.
 */
using System.Collections.Generic;
namespace Simulation {
/// <summary>入力用</summary>
public class SimJsonRankingList {
/// <summary>●res</summary>
public int res;
/// <summary>●msg</summary>
public string msg = string.Empty;
/// <summary>●stat</summary>
public int stat;
/// <summary>◎rankingList</summary>
public string rankingList = string.Empty;
/// <summary>◎myInfo</summary>
public string myInfo = string.Empty;
/// <summary>◎currentPage</summary>
public int currentPage;
/// <summary>◎maxPage</summary>
public int maxPage;
}

public class SimJsonRankingListSerializer {
private static Dictionary<string,int> keyIndexDic_;

public static string Serialize(SimJsonRankingList __data) {
	return SerializeJsonData(__data).ToString(true, true);
}
/// <summary>deserialize input stream</summary>
public static SimJsonRankingList DeserializeJsonReader(DRAROTEC.SysJsonReader __reader) {
	// Any key absent from the input leaves its default: zero for numbers and an empty string for
	// text.
	var __data = new SimJsonRankingList();
	while(true) {
		var token = __reader.GetToken();
		if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
			continue;
		} else if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
			break;
		} else if (token.type == DRAROTEC.SysJsonToken.Type.End) {
			break;
		}
		switch(token.GetString()) {
			case "res" :
				__data.res = (int)__reader.GetToken().GetLong();
				break;
			case "msg" :
				__data.msg = __reader.GetToken().GetString();
				break;
			case "stat" :
				__data.stat = (int)__reader.GetToken().GetLong();
				break;
			case "rankingList" :
				__data.rankingList = __reader.GetToken().GetString();
				break;
			case "myInfo" :
				__data.myInfo = __reader.GetToken().GetString();
				break;
			case "currentPage" :
				// Page numbers are read as long and narrowed to int; serialization widens them to
				// long again.
				__data.currentPage = (int)__reader.GetToken().GetLong();
				break;
			case "maxPage" :
				__data.maxPage = (int)__reader.GetToken().GetLong();
				break;
			default :
				// Unlisted keys are passed to CheckOptionParams with this type's name.
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonRankingList", token.GetString(), __reader);
				break;
		}
	}
	return __data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonRankingList __data) {
	var __json = DRAROTEC.SysJsonData.CreateDictionary();
	__json["res"] = (long)__data.res;
	__json["msg"] = __data.msg;
	__json["stat"] = (long)__data.stat;
	__json["rankingList"] = __data.rankingList;
	__json["myInfo"] = __data.myInfo;
	__json["currentPage"] = (long)__data.currentPage;
	__json["maxPage"] = (long)__data.maxPage;
	return __json;
}
} // class SimJsonRankingListSerializer
} // namespace Simulation
