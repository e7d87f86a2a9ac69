/*
 * Converts a mission record to and from the DRAROTEC JSON types. Reading pulls tokens from a
 * shared reader one at a time and writes each recognised key into a fresh SimJsonMissionData.
 * Writing builds a dictionary node. The nested reward is handed to SimJsonRewardDataSerializer in
 * both directions, and that call reads or writes its own object from the same stream. Serialize
 * only renders the node that SerializeJsonData builds.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMissionDataSerializer
	{
		public static string Serialize(SimJsonMissionData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonMissionData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMissionData __data = new SimJsonMissionData();
			// Leading ObjectBegin tokens are skipped. Reading stops at this object's ObjectEnd or
			// at the end of input, so a truncated stream returns the fields filled so far.
			while (true)
			{
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.End)
				{
					break;
				}
				// Any other token is taken as a key, and the matching case reads its value with
				// the next GetToken, which keeps the reader aligned on key/value pairs.
				switch (token.GetString())
				{
				case "missionUniqueId":
					// Numbers arrive as long; type, progress and progressBase are cast down to
					// int, and no range is checked here.
					__data.missionUniqueId = __reader.GetToken().GetLong();
					break;
				case "type":
					__data.type = (int)__reader.GetToken().GetLong();
					break;
				case "isClear":
					__data.isClear = __reader.GetToken().GetBool();
					break;
				case "isGet":
					__data.isGet = __reader.GetToken().GetBool();
					break;
				case "title":
					__data.title = __reader.GetToken().GetString();
					break;
				case "content":
					__data.content = __reader.GetToken().GetString();
					break;
				case "progress":
					__data.progress = (int)__reader.GetToken().GetLong();
					break;
				case "progressBase":
					__data.progressBase = (int)__reader.GetToken().GetLong();
					break;
				case "reward":
					// The reward reader takes over the same reader and returns after the reward's
					// own ObjectEnd, so the outer loop resumes at the next key.
					__data.reward = SimJsonRewardDataSerializer.DeserializeJsonReader(__reader);
					break;
				default:
					// An unrecognised key goes to CheckOptionParams with the type name and the
					// reader, leaving the value to that call.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMissionData", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMissionData __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["missionUniqueId"] = __data.missionUniqueId;
			json["type"] = __data.type;
			json["isClear"] = __data.isClear;
			json["isGet"] = __data.isGet;
			json["title"] = __data.title;
			json["content"] = __data.content;
			json["progress"] = __data.progress;
			json["progressBase"] = __data.progressBase;
			// A null reward is left out of the output. On reading, a missing key leaves reward as
			// the constructor set it.
			if (__data.reward != null)
			{
				json["reward"] = SimJsonRewardDataSerializer.SerializeJsonData(__data.reward);
			}
			return json;
		}
	}
}
