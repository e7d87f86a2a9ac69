/*
 * Reads and writes the reply to a mission reward claim: a res/msg/stat header, the updated daily
 * mission block, a scenario string and gearPresentNum. Reading is a key dispatch over tokens from
 * one reader, and the daily block is handed to its own serializer on that same stream. Writing
 * emits each field in turn and skips a null daily block.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMissionRewardGetSerializer
	{
		public static string Serialize(SimJsonMissionRewardGet __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonMissionRewardGet DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMissionRewardGet __data = new SimJsonMissionRewardGet();
			while (true)
			{
				// Each pass reads one token. Only keys reach the switch, because object boundaries
				// and the end of input are handled above it.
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
				switch (token.GetString())
				{
				case "res":
					__data.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					__data.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					__data.stat = (int)__reader.GetToken().GetLong();
					break;
				case "dailyMission":
					// The daily-mission reader consumes the whole nested object, so no separate
					// value token is read here.
					__data.dailyMission = SimJsonDailyMissionDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "scenario":
					__data.scenario = __reader.GetToken().GetString();
					break;
				case "gearPresentNum":
					__data.gearPresentNum = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Unknown keys are passed on with the type name rather than rejected, so newer
					// fields in the reply do not stop the read.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMissionRewardGet", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMissionRewardGet __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["res"] = __data.res;
			json["msg"] = __data.msg;
			json["stat"] = __data.stat;
			// Without this check a null daily block would be passed to the nested writer. Leaving
			// the key out makes the reply read back with dailyMission unchanged from its default.
			if (__data.dailyMission != null)
			{
				json["dailyMission"] = SimJsonDailyMissionDataSerializer.SerializeJsonData(__data.dailyMission);
			}
			json["scenario"] = __data.scenario;
			json["gearPresentNum"] = __data.gearPresentNum;
			return json;
		}
	}
}
