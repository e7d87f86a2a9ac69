/*
 * Holds a contest ranking response with three reward arrays, the individual ranking entries, the
 * top player with scores, the requesting player's score and rank, the guild ranking entries, the
 * top guild leader, and guild scores and rank. Arrays are read by inline loops that skip the
 * opening bracket, stop at the closing bracket or the end of input, and hand each element to its
 * type's deserializer on the shared reader. Nested player objects are read the same way, without
 * the array loop. SerializeJsonData rebuilds the tree, appending each array element through the
 * element type's SerializeJsonData.
 */
using System.Collections.Generic;
namespace Simulation {
/// <summary>入力用</summary>
public class SimJsonRankingList2 {
/// <summary>●res</summary>
public int res;
/// <summary>●msg</summary>
public string msg = string.Empty;
/// <summary>●stat</summary>
public int stat;
/// <summary>◎status</summary>
public int status;
/// <summary>◎rankingReward</summary>
public SimJsonGvGRewardData[] rankingReward = new SimJsonGvGRewardData[0];
/// <summary>◎timeRankingReward</summary>
public SimJsonGvGRewardData[] timeRankingReward = new SimJsonGvGRewardData[0];
/// <summary>◎guildRankingReward</summary>
public SimJsonGvGRewardData[] guildRankingReward = new SimJsonGvGRewardData[0];
/// <summary>◎ranking</summary>
public SimJsonContestRankingData[] ranking = new SimJsonContestRankingData[0];
/// <summary>◎first</summary>
public SimJsonPlayerData first = new SimJsonPlayerData();
/// <summary>◎firstScore</summary>
public int firstScore;
/// <summary>◎playerScore</summary>
public int playerScore;
/// <summary>◎playerRanking</summary>
public int playerRanking;
/// <summary>◎guildRanking</summary>
public SimJsonContestGuildRankingData[] guildRanking = new SimJsonContestGuildRankingData[0];
/// <summary>◎firstGuildLeader</summary>
public SimJsonPlayerData firstGuildLeader = new SimJsonPlayerData();
/// <summary>◎firstGuildScore</summary>
public long firstGuildScore;
/// <summary>◎playerGuildScore</summary>
public long playerGuildScore;
/// <summary>◎playerGuildRanking</summary>
public int playerGuildRanking;
}

public class SimJsonRankingList2Serializer {
private static Dictionary<string,int> keyIndexDic_;

public static string Serialize(SimJsonRankingList2 __data) {
	return SerializeJsonData(__data).ToString(true, true);
}
/// <summary>deserialize input stream</summary>
public static SimJsonRankingList2 DeserializeJsonReader(DRAROTEC.SysJsonReader __reader) {
	// Every array field starts empty and both player fields start as default instances, so keys
	// omitted from the input leave non-null members.
	var __data = new SimJsonRankingList2();
	while(true) {
		var token = __reader.GetToken();
		if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
			continue;
		} else if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
			break;
		} else if (token.type == DRAROTEC.SysJsonToken.Type.End) {
			break;
		}
		// Each key token selects one field. The value token or nested structure is consumed inside
		// the case, so the next loop pass starts at the following key.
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
			case "status" :
				__data.status = (int)__reader.GetToken().GetLong();
				break;
			// The first token after the key is ArrayBegin and is skipped. Each later token that is
			// not a bracket (an element's ObjectBegin) triggers one element parse, so three reward
			// objects produce a three-element array.
			case "rankingReward" :
{
	// A list collects the elements, since their count is unknown, before they are converted into
	// the field's array.
	var list__ = new List<SimJsonGvGRewardData>();
	while(true) {
		var token__ = __reader.GetToken();
		if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
			continue;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
			break;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.End) {
			break;
		}
		list__.Add(SimJsonGvGRewardDataSerializer.DeserializeJsonReader(__reader));
	}
	__data.rankingReward = list__.ToArray();
}
// o rankingReward
				break;
			// Same loop as rankingReward, storing into timeRankingReward.
			case "timeRankingReward" :
{
	var list__ = new List<SimJsonGvGRewardData>();
	while(true) {
		var token__ = __reader.GetToken();
		if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
			continue;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
			break;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.End) {
			break;
		}
		list__.Add(SimJsonGvGRewardDataSerializer.DeserializeJsonReader(__reader));
	}
	__data.timeRankingReward = list__.ToArray();
}
// o timeRankingReward
				break;
			// Same loop again, for the guild reward list.
			case "guildRankingReward" :
{
	var list__ = new List<SimJsonGvGRewardData>();
	while(true) {
		var token__ = __reader.GetToken();
		if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
			continue;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
			break;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.End) {
			break;
		}
		list__.Add(SimJsonGvGRewardDataSerializer.DeserializeJsonReader(__reader));
	}
	__data.guildRankingReward = list__.ToArray();
}
// o guildRankingReward
				break;
			// Individual ranking entries use the contest ranking deserializer in the same
			// bracket-driven loop.
			case "ranking" :
{
	var list__ = new List<SimJsonContestRankingData>();
	while(true) {
		var token__ = __reader.GetToken();
		if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
			continue;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
			break;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.End) {
			break;
		}
		list__.Add(SimJsonContestRankingDataSerializer.DeserializeJsonReader(__reader));
	}
	__data.ranking = list__.ToArray();
}
// o ranking
				break;
			case "first" :
				// The top player's object is parsed from the current reader position right after
				// the key, replacing the default instance.
				__data.first = SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader);
// o first
				break;
			case "firstScore" :
				// Individual scores and ranks are int values narrowed from long, while the guild
				// scores below keep their full long values.
				__data.firstScore = (int)__reader.GetToken().GetLong();
				break;
			case "playerScore" :
				__data.playerScore = (int)__reader.GetToken().GetLong();
				break;
			case "playerRanking" :
				__data.playerRanking = (int)__reader.GetToken().GetLong();
				break;
			// Guild ranking entries are read with the same array loop and the guild ranking
			// deserializer.
			case "guildRanking" :
{
	var list__ = new List<SimJsonContestGuildRankingData>();
	while(true) {
		var token__ = __reader.GetToken();
		if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
			continue;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
			break;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.End) {
			break;
		}
		list__.Add(SimJsonContestGuildRankingDataSerializer.DeserializeJsonReader(__reader));
	}
	__data.guildRanking = list__.ToArray();
}
// o guildRanking
				break;
			case "firstGuildLeader" :
				// The guild leader reuses the player deserializer, so it has the same shape as
				// first.
				__data.firstGuildLeader = SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader);
// o firstGuildLeader
				break;
			case "firstGuildScore" :
				// Read as long with no cast, so large guild totals keep their full range.
				__data.firstGuildScore = __reader.GetToken().GetLong();
				break;
			case "playerGuildScore" :
				__data.playerGuildScore = __reader.GetToken().GetLong();
				break;
			case "playerGuildRanking" :
				__data.playerGuildRanking = (int)__reader.GetToken().GetLong();
				break;
			default :
				// Keys not handled above are given to CheckOptionParams with this type's name.
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonRankingList2", token.GetString(), __reader);
				break;
		}
	}
	return __data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonRankingList2 __data) {
	var __json = DRAROTEC.SysJsonData.CreateDictionary();
	// Int fields are widened to long, matching the GetLong reads in the deserializer.
	__json["res"] = (long)__data.res;
	__json["msg"] = __data.msg;
	__json["stat"] = (long)__data.stat;
	__json["status"] = (long)__data.status;
// o rankingReward
	foreach(var __obj in __data.rankingReward) {
		__json["rankingReward"].Add(SimJsonGvGRewardDataSerializer.SerializeJsonData(__obj));
	}
// o timeRankingReward
	foreach(var __obj in __data.timeRankingReward) {
		__json["timeRankingReward"].Add(SimJsonGvGRewardDataSerializer.SerializeJsonData(__obj));
	}
// o guildRankingReward
	foreach(var __obj in __data.guildRankingReward) {
		__json["guildRankingReward"].Add(SimJsonGvGRewardDataSerializer.SerializeJsonData(__obj));
	}
// o ranking
	foreach(var __obj in __data.ranking) {
		__json["ranking"].Add(SimJsonContestRankingDataSerializer.SerializeJsonData(__obj));
	}
// o first
	__json["first"] = SimJsonPlayerDataSerializer.SerializeJsonData(__data.first);
	__json["firstScore"] = (long)__data.firstScore;
	__json["playerScore"] = (long)__data.playerScore;
	__json["playerRanking"] = (long)__data.playerRanking;
// o guildRanking
	foreach(var __obj in __data.guildRanking) {
		__json["guildRanking"].Add(SimJsonContestGuildRankingDataSerializer.SerializeJsonData(__obj));
	}
// o firstGuildLeader
	__json["firstGuildLeader"] = SimJsonPlayerDataSerializer.SerializeJsonData(__data.firstGuildLeader);
	// Guild scores are already long and are stored without a cast.
	__json["firstGuildScore"] = __data.firstGuildScore;
	__json["playerGuildScore"] = __data.playerGuildScore;
	__json["playerGuildRanking"] = (long)__data.playerGuildRanking;
	return __json;
}
} // class SimJsonRankingList2Serializer
} // namespace Simulation
