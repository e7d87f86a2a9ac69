/*
 * Holds a response with a result code, message and status, plus a nested event mission block, a
 * next tutorial id, a scenario string and a gear present count. DeserializeJsonReader fills it
 * from the token stream and hands the eventMission key to the event mission serializer on the same
 * reader. SerializeJsonData writes all fields into one dictionary node, with the mission block
 * nested.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonEventMissionRewardGet
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		/// <summary>
		/// Non-null by default, so a reply without eventMission still exposes an empty mission
		/// list.
		/// </summary>
		public SimJsonEventMissionData eventMission = new SimJsonEventMissionData();
		public int nextTutorialId;
		public string scenario = string.Empty;
		public int gearPresentNum;

	}

	public class SimJsonEventMissionRewardGetSerializer
	{
		public static string Serialize(SimJsonEventMissionRewardGet __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		public static SimJsonEventMissionRewardGet DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonEventMissionRewardGet __instance = new SimJsonEventMissionRewardGet();
			while(true){
				SysJsonToken __token = __reader.GetToken();
				if (__token.type == SysJsonToken.Type.ObjectBegin){continue;}
				if (__token.type == SysJsonToken.Type.ObjectEnd){break;}
				if (__token.type == SysJsonToken.Type.None){break;}
				switch(__token.GetString()){
				case "res":
					__instance.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					__instance.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					__instance.stat = (int)__reader.GetToken().GetLong();
					break;
				case "eventMission":
					// The nested serializer consumes the whole eventMission object, including its
					// mission array and each item's reward, before this loop reads the next key.
					__instance.eventMission = SimJsonEventMissionDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "nextTutorialId":
					__instance.nextTutorialId = (int)__reader.GetToken().GetLong();
					break;
				case "scenario":
					__instance.scenario = __reader.GetToken().GetString();
					break;
				case "gearPresentNum":
					__instance.gearPresentNum = (int)__reader.GetToken().GetLong();
					break;
				// Unknown keys go to CheckOptionParams with this type's name.
				default: SysJsonUtil.CheckOptionParams("SimJsonEventMissionRewardGet", __token.GetString(), __reader); break;
				}
			}
			return __instance;
		}
		public static SysJsonData SerializeJsonData(SimJsonEventMissionRewardGet __data)
		{
			SysJsonData __node = SysJsonData.CreateDictionary();
			__node["res"] = (SysJsonData)(long)__data.res;
			__node["msg"] = (SysJsonData)__data.msg;
			__node["stat"] = (SysJsonData)(long)__data.stat;
			// The nested mission block is written as a nested object node.
			__node["eventMission"] = SimJsonEventMissionDataSerializer.SerializeJsonData(__data.eventMission);
			__node["nextTutorialId"] = (SysJsonData)(long)__data.nextTutorialId;
			__node["scenario"] = (SysJsonData)__data.scenario;
			__node["gearPresentNum"] = (SysJsonData)(long)__data.gearPresentNum;
			return __node;
		}

	}
}
