/*
 * Holds one quest entry with five fields and converts it to and from JSON. DeserializeJsonReader
 * pulls tokens until the closing brace, matching each key name and reading the following token as
 * its value. SerializeJsonData writes the same five keys into a dictionary, and Serialize renders
 * that tree as text.
 */
using System.Collections.Generic;
namespace Simulation {
/// <summary>入力用</summary>
public class SimJsonQuestSimpleData {
/// <summary>★questId</summary>
public int questId;
/// <summary>★isEvent</summary>
public bool isEvent;
/// <summary>★clear</summary>
public bool clear;
/// <summary>★qualify</summary>
public string qualify = string.Empty;
/// <summary>★rewardIcon</summary>
public int rewardIcon;
}

public class SimJsonQuestSimpleDataSerializer {
private static Dictionary<string,int> keyIndexDic_;

public static string Serialize(SimJsonQuestSimpleData __data) {
	return SerializeJsonData(__data).ToString(true, true);
}
/// <summary>deserialize input stream</summary>
public static SimJsonQuestSimpleData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader) {
	// Fields absent from the input keep these defaults: zero, false, and an empty qualify string.
	var __data = new SimJsonQuestSimpleData();
	while(true) {
		var token = __reader.GetToken();
		// The opening brace is skipped, so the loop works whether or not the caller already
		// consumed it; a closing brace or the end of input finishes the object.
		if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
			continue;
		} else if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
			break;
		} else if (token.type == DRAROTEC.SysJsonToken.Type.End) {
			break;
		}
		switch(token.GetString()) {
			case "questId" :
				__data.questId = (int)__reader.GetToken().GetLong();
				break;
			case "isEvent" :
				__data.isEvent = __reader.GetToken().GetBool();
				break;
			case "clear" :
				__data.clear = __reader.GetToken().GetBool();
				break;
			case "qualify" :
				__data.qualify = __reader.GetToken().GetString();
				break;
			case "rewardIcon" :
				__data.rewardIcon = (int)__reader.GetToken().GetLong();
				break;
			default :
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonQuestSimpleData", token.GetString(), __reader);
				break;
		}
	}
	return __data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonQuestSimpleData __data) {
	var __json = DRAROTEC.SysJsonData.CreateDictionary();
	__json["questId"] = (long)__data.questId;
	__json["isEvent"] = __data.isEvent;
	__json["clear"] = __data.clear;
	__json["qualify"] = __data.qualify;
	__json["rewardIcon"] = (long)__data.rewardIcon;
	return __json;
}
} // class SimJsonQuestSimpleDataSerializer
} // namespace Simulation
