/*
 * Holds a battle-parameter response and maps it to and from JSON: a result code, a message, a
 * status, a nested battle parameter object and two integers. The deserializer walks key/value
 * token pairs. It hands the battleParameter value to the nested type's deserializer on the same
 * reader, and that deserializer advances the stream past the object before this loop reads the
 * next key.
 */
using System.Collections.Generic;
namespace Simulation {
/// <summary>柏戦入力用</summary>
public class SimJsonQuestSoloBattleParameter {
/// <summary>●res</summary>
public int res;
/// <summary>●msg</summary>
public string msg = string.Empty;
/// <summary>●stat</summary>
public int stat;
/// <summary>◎battleParameter</summary>
public SimJsonBattleParameterData battleParameter = new SimJsonBattleParameterData();
/// <summary>★☆cp</summary>
public int cp;
/// <summary>★☆contestEventType</summary>
public int contestEventType;
}

public class SimJsonQuestSoloBattleParameterSerializer {
private static Dictionary<string,int> keyIndexDic_;

public static string Serialize(SimJsonQuestSoloBattleParameter __data) {
	return SerializeJsonData(__data).ToString(true, true);
}
/// <summary>deserialize input stream</summary>
public static SimJsonQuestSoloBattleParameter DeserializeJsonReader(DRAROTEC.SysJsonReader __reader) {
	// A response lacking battleParameter still has a non-null default instance from the field
	// initializer.
	var __data = new SimJsonQuestSoloBattleParameter();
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
				// Integers are read as long and narrowed by the cast; SerializeJsonData widens
				// them back to long, so the written form matches what GetLong reads.
				__data.res = (int)__reader.GetToken().GetLong();
				break;
			case "msg" :
				__data.msg = __reader.GetToken().GetString();
				break;
			case "stat" :
				__data.stat = (int)__reader.GetToken().GetLong();
				break;
			case "battleParameter" :
				__data.battleParameter = SimJsonBattleParameterDataSerializer.DeserializeJsonReader(__reader);
// o battleParameter
				break;
			case "cp" :
				__data.cp = (int)__reader.GetToken().GetLong();
				break;
			case "contestEventType" :
				__data.contestEventType = (int)__reader.GetToken().GetLong();
				break;
			default :
				// Keys not listed above go to CheckOptionParams with this type's name and the
				// reader, so that helper decides what happens to unknown keys.
				DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonQuestSoloBattleParameter", token.GetString(), __reader);
				break;
		}
	}
	return __data;
}
public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonQuestSoloBattleParameter __data) {
	var __json = DRAROTEC.SysJsonData.CreateDictionary();
	__json["res"] = (long)__data.res;
	__json["msg"] = __data.msg;
	__json["stat"] = (long)__data.stat;
// o battleParameter
	__json["battleParameter"] = (DRAROTEC.SysJsonData)SimJsonBattleParameterDataSerializer.Serialize(__data.battleParameter);
	__json["cp"] = (long)__data.cp;
	__json["contestEventType"] = (long)__data.contestEventType;
	return __json;
}
} // class SimJsonQuestSoloBattleParameterSerializer
} // namespace Simulation
