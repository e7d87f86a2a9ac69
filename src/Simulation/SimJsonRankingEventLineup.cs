/*
 * Holds the ranking event lineup response: a result code, a message, a status, arrays of current
 * and past events, and a URI for past events. Each array is read by an inline loop that skips the
 * opening bracket and stops at the closing bracket or the end of input. Any other token passes
 * control to the event-info deserializer, which reads one element's keys until its closing brace.
 * SerializeJsonData appends each element under the array's key.
 */
using System.Collections.Generic;
namespace Simulation {
/// <summary>RankingEvent一覧API入力用</summary>
public class SimJsonRankingEventLineup {
/// <summary>●res</summary>
public int res;
/// <summary>●msg</summary>
public string msg = string.Empty;
/// <summary>●stat</summary>
public int stat;
/// <summary>◎currentEvents</summary>
public SimJsonRankingEventInfo[] currentEvents = new SimJsonRankingEventInfo[0];
/// <summary>◎pastEvents</summary>
public SimJsonRankingEventInfo[] pastEvents = new SimJsonRankingEventInfo[0];
/// <summary>◎pastEventUri</summary>
public string pastEventUri = string.Empty;
}

public class SimJsonRankingEventLineupSerializer {
private static Dictionary<string,int> keyIndexDic_;

public static string Serialize(SimJsonRankingEventLineup __data) {
	return SerializeJsonData(__data).ToString(true, true);
}
/// <summary>deserialize input stream</summary>
public static SimJsonRankingEventLineup DeserializeJsonReader(DRAROTEC.SysJsonReader __reader) {
	var __data = new SimJsonRankingEventLineup();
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
			// For [] the loop sees ArrayBegin then ArrayEnd and stores an empty array. For two
			// objects it sees ArrayBegin, ObjectBegin (element one parsed), ObjectBegin (element
			// two parsed) and ArrayEnd, giving a two-element array.
			case "currentEvents" :
{
	// Elements are gathered in a list because the count is not known until the closing bracket;
	// the list is then copied into the field as an array.
	var list__ = new List<SimJsonRankingEventInfo>();
	while(true) {
		var token__ = __reader.GetToken();
		if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
			continue;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
			break;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.End) {
			break;
		}
		list__.Add(SimJsonRankingEventInfoSerializer.DeserializeJsonReader(__reader));
	}
	__data.currentEvents = list__.ToArray();
}
// o currentEvents
				break;
			// Same bracket-driven loop as currentEvents; if the key is missing from the input, the
			// initializer's empty array stays in place.
			case "pastEvents" :
{
	var list__ = new List<SimJsonRankingEventInfo>();
	while(true) {
		var token__ = __reader.GetToken();
		if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
			continue;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
			break;
		} else if (token__.type == DRAROTEC.SysJsonToken.Type.End) {
			break;
		}
		list__.Add(SimJsonRankingEventInfoSerializer.DeserializeJsonReader(__reader));
	}
	__data.pastEvents = list__.ToArray();
}
// o pastEvents
				break;
			case "pastEventUri" :
				__data.pastEventUri = __reader.GetToken().GetString();
				break;
			default :
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonRankingEventLineup", token.GetString(), __reader);
				break;
		}
	}
	return __data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonRankingEventLineup __data) {
	var __json = DRAROTEC.SysJsonData.CreateDictionary();
	__json["res"] = (long)__data.res;
	__json["msg"] = __data.msg;
	__json["stat"] = (long)__data.stat;
// o currentEvents
	foreach(var __obj in __data.currentEvents) {
		__json["currentEvents"].Add((DRAROTEC.SysJsonData)SimJsonRankingEventInfoSerializer.Serialize(__obj));
	}
// o pastEvents
	foreach(var __obj in __data.pastEvents) {
		__json["pastEvents"].Add((DRAROTEC.SysJsonData)SimJsonRankingEventInfoSerializer.Serialize(__obj));
	}
	__json["pastEventUri"] = __data.pastEventUri;
	return __json;
}
} // class SimJsonRankingEventLineupSerializer
} // namespace Simulation
