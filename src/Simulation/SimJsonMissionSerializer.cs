/*
 * Reads and writes the full mission list reply. It holds a res/msg/stat header and up to four
 * mission groups: normal, daily, weekly and event. Each group has its own serializer, which reads
 * its nested object from the shared reader and returns at its ObjectEnd. The outer loop then
 * continues with the next key. On writing, only the groups that are not null are added, so a group
 * can be absent in both directions without an error.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMissionSerializer
	{
		public static string Serialize(SimJsonMission __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonMission DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMission __data = new SimJsonMission();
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
				// Keys may come in any order, and if a key repeats, its later value overwrites the
				// earlier one.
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
				case "normalMission":
					// The nested readers are called with the reader placed just after the key, and
					// each one skips the ObjectBegin itself.
					__data.normalMission = SimJsonNormalMissionDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "dailyMission":
					__data.dailyMission = SimJsonDailyMissionDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "weeklyMission":
					__data.weeklyMission = SimJsonWeeklyMissionDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "eventMission":
					__data.eventMission = SimJsonEventMissionDataSerializer.DeserializeJsonReader(__reader);
					break;
				default:
					// Any unknown key, including a group name this type does not list, is sent to
					// CheckOptionParams.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMission", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMission __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			json["res"] = __data.res;
			json["msg"] = __data.msg;
			json["stat"] = __data.stat;
			// Each group is checked for null on its own, so a reply with only dailyMission set
			// writes the header and that one group.
			if (__data.normalMission != null)
			{
				json["normalMission"] = SimJsonNormalMissionDataSerializer.SerializeJsonData(__data.normalMission);
			}
			if (__data.dailyMission != null)
			{
				json["dailyMission"] = SimJsonDailyMissionDataSerializer.SerializeJsonData(__data.dailyMission);
			}
			if (__data.weeklyMission != null)
			{
				json["weeklyMission"] = SimJsonWeeklyMissionDataSerializer.SerializeJsonData(__data.weeklyMission);
			}
			if (__data.eventMission != null)
			{
				json["eventMission"] = SimJsonEventMissionDataSerializer.SerializeJsonData(__data.eventMission);
			}
			return json;
		}
	}
}
