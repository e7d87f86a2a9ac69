/*
 * Describes one ranking event and converts it to and from JSON: an id, a name, start and end
 * timestamps, a nested banner, a status, a rule URI, a ranking type and a ranking URI. It is read
 * both on its own and as an element of the event arrays in the lineup response. In the lineup case
 * the array loop has already consumed the element's opening brace, so this loop starts directly at
 * the first key.
 */
using System.Collections.Generic;
namespace Simulation {
/// <summary>入力用</summary>
public class SimJsonRankingEventInfo {
/// <summary>◎rankingId：RankingEventのID</summary>
public int rankingId;
/// <summary>◎rankingName：RankingEvent名</summary>
public string rankingName = string.Empty;
/// <summary>◎rankingStartTs：RankingEvent開始時間MS</summary>
public long rankingStartTs;
/// <summary>◎rankingEndTs：RankingEvent終了時間MS</summary>
public long rankingEndTs;
/// <summary>◎banner：RankingEvent募集中バナーID、URLを入れる</summary>
public SimJsonBannerData banner = new SimJsonBannerData();
/// <summary>◎status：status</summary>
public int status;
/// <summary>☆ruleUri：ルール説明URI</summary>
public string ruleUri = string.Empty;
/// <para>☆rankingType：ランキングタイプ
/// ルールもここから開く
/// </para>
public int rankingType;
/// <para>☆rankingUri：ランキングURI
/// ランキング一覧もここから開く
/// </para>
public string rankingUri = string.Empty;
}

public class SimJsonRankingEventInfoSerializer {
private static Dictionary<string,int> keyIndexDic_;

public static string Serialize(SimJsonRankingEventInfo __data) {
	return SerializeJsonData(__data).ToString(true, true);
}
/// <summary>deserialize input stream</summary>
public static SimJsonRankingEventInfo DeserializeJsonReader(DRAROTEC.SysJsonReader __reader) {
	var __data = new SimJsonRankingEventInfo();
	while(true) {
		var token = __reader.GetToken();
		if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
			// Skipping ObjectBegin lets the lineup's array loop hand over an element after reading
			// its brace: for [{"rankingId":1}] this loop reads rankingId, then 1, then the closing
			// brace, and returns.
			continue;
		} else if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
			break;
		} else if (token.type == DRAROTEC.SysJsonToken.Type.End) {
			break;
		}
		switch(token.GetString()) {
			case "rankingId" :
				__data.rankingId = (int)__reader.GetToken().GetLong();
				break;
			case "rankingName" :
				__data.rankingName = __reader.GetToken().GetString();
				break;
			case "rankingStartTs" :
				// Timestamps are stored as long without narrowing, unlike the int fields.
				__data.rankingStartTs = __reader.GetToken().GetLong();
				break;
			case "rankingEndTs" :
				__data.rankingEndTs = __reader.GetToken().GetLong();
				break;
			case "banner" :
				// The banner object is parsed by its own deserializer from the current reader
				// position, right after the key.
				__data.banner = SimJsonBannerDataSerializer.DeserializeJsonReader(__reader);
// o banner
				break;
			case "status" :
				__data.status = (int)__reader.GetToken().GetLong();
				break;
			case "ruleUri" :
				__data.ruleUri = __reader.GetToken().GetString();
				break;
			case "rankingType" :
				__data.rankingType = (int)__reader.GetToken().GetLong();
				break;
			case "rankingUri" :
				__data.rankingUri = __reader.GetToken().GetString();
				break;
			default :
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonRankingEventInfo", token.GetString(), __reader);
				break;
		}
	}
	return __data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonRankingEventInfo __data) {
	var __json = DRAROTEC.SysJsonData.CreateDictionary();
	// Each int field is widened to long before storage, matching the GetLong reads above.
	__json["rankingId"] = (long)__data.rankingId;
	__json["rankingName"] = __data.rankingName;
	__json["rankingStartTs"] = __data.rankingStartTs;
	__json["rankingEndTs"] = __data.rankingEndTs;
// o banner
	__json["banner"] = (DRAROTEC.SysJsonData)SimJsonBannerDataSerializer.Serialize(__data.banner);
	__json["status"] = (long)__data.status;
	__json["ruleUri"] = __data.ruleUri;
	__json["rankingType"] = (long)__data.rankingType;
	__json["rankingUri"] = __data.rankingUri;
	return __json;
}
} // class SimJsonRankingEventInfoSerializer
} // namespace Simulation
