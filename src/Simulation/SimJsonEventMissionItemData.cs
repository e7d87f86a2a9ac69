/*
 * Models one event mission: ids, isClear and isGet flags, several string fields, progress
 * counters, a nested reward, transition values, a limit time and reward item group values.
 * Deserialization walks the token stream key by key, reading bools with GetBool, strings with
 * GetString and numbers with GetLong. The reward key is handed to the reward serializer on the
 * same reader. Serialization writes every field into one dictionary node, with the reward as a
 * nested node.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonEventMissionItemData
	{
		public int missionId;
		public bool isClear;
		public bool isGet;
		public string title = string.Empty;
		public int category;
		/// <summary>
		/// Starts as a new reward object, so code reading reward gets a non-null value when the key
		/// is absent from the reply.
		/// </summary>
		public SimJsonRewardData reward = new SimJsonRewardData();
		public int progress;
		public int progressBase;
		public string content = string.Empty;
		public int transition;
		public int transitionParam;
		public string limitMsg = string.Empty;
		/// <summary>
		/// Held as long, so it is read without the int narrowing and written without the widening
		/// cast used on the int fields.
		/// </summary>
		public long limitTime;
		public string startScenario = string.Empty;
		public int rewardItemGroupId;
		public int rewardItemGroupNum;

	}

	public class SimJsonEventMissionItemDataSerializer
	{
		public static string Serialize(SimJsonEventMissionItemData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		public static SimJsonEventMissionItemData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonEventMissionItemData __instance = new SimJsonEventMissionItemData();
			while(true){
				SysJsonToken __token = __reader.GetToken();
				// This is the same loop as the other types use. ObjectBegin is skipped, ObjectEnd
				// or an exhausted reader (None) stops the loop, and any other token is taken as a
				// key.
				if (__token.type == SysJsonToken.Type.ObjectBegin){continue;}
				if (__token.type == SysJsonToken.Type.ObjectEnd){break;}
				if (__token.type == SysJsonToken.Type.None){break;}
				switch(__token.GetString()){
				case "missionId":
					__instance.missionId = (int)__reader.GetToken().GetLong();
					break;
				case "isClear":
					__instance.isClear = __reader.GetToken().GetBool();
					break;
				case "isGet":
					__instance.isGet = __reader.GetToken().GetBool();
					break;
				case "title":
					__instance.title = __reader.GetToken().GetString();
					break;
				case "category":
					__instance.category = (int)__reader.GetToken().GetLong();
					break;
				case "reward":
					// No value token is pulled here. The reward serializer reads from the reader
					// itself, skipping the object's opening brace and stopping at its closing one,
					// so parsing resumes at this item's next key.
					__instance.reward = SimJsonRewardDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "progress":
					__instance.progress = (int)__reader.GetToken().GetLong();
					break;
				case "progressBase":
					__instance.progressBase = (int)__reader.GetToken().GetLong();
					break;
				case "content":
					__instance.content = __reader.GetToken().GetString();
					break;
				case "transition":
					__instance.transition = (int)__reader.GetToken().GetLong();
					break;
				case "transitionParam":
					__instance.transitionParam = (int)__reader.GetToken().GetLong();
					break;
				case "limitMsg":
					__instance.limitMsg = __reader.GetToken().GetString();
					break;
				case "limitTime":
					__instance.limitTime = __reader.GetToken().GetLong();
					break;
				case "startScenario":
					__instance.startScenario = __reader.GetToken().GetString();
					break;
				case "rewardItemGroupId":
					__instance.rewardItemGroupId = (int)__reader.GetToken().GetLong();
					break;
				case "rewardItemGroupNum":
					__instance.rewardItemGroupNum = (int)__reader.GetToken().GetLong();
					break;
				// A key not matched above is passed to CheckOptionParams with this type's name
				// rather than stored.
				default: SysJsonUtil.CheckOptionParams("SimJsonEventMissionItemData", __token.GetString(), __reader); break;
				}
			}
			return __instance;
		}
		public static SysJsonData SerializeJsonData(SimJsonEventMissionItemData __data)
		{
			SysJsonData __node = SysJsonData.CreateDictionary();
			__node["missionId"] = (SysJsonData)(long)__data.missionId;
			__node["isClear"] = (SysJsonData)__data.isClear;
			__node["isGet"] = (SysJsonData)__data.isGet;
			__node["title"] = (SysJsonData)__data.title;
			__node["category"] = (SysJsonData)(long)__data.category;
			// The reward is written as a nested object through its serializer, unlike the scalar
			// fields beside it.
			__node["reward"] = SimJsonRewardDataSerializer.SerializeJsonData(__data.reward);
			__node["progress"] = (SysJsonData)(long)__data.progress;
			__node["progressBase"] = (SysJsonData)(long)__data.progressBase;
			__node["content"] = (SysJsonData)__data.content;
			__node["transition"] = (SysJsonData)(long)__data.transition;
			__node["transitionParam"] = (SysJsonData)(long)__data.transitionParam;
			__node["limitMsg"] = (SysJsonData)__data.limitMsg;
			__node["limitTime"] = (SysJsonData)__data.limitTime;
			__node["startScenario"] = (SysJsonData)__data.startScenario;
			__node["rewardItemGroupId"] = (SysJsonData)(long)__data.rewardItemGroupId;
			__node["rewardItemGroupNum"] = (SysJsonData)(long)__data.rewardItemGroupNum;
			return __node;
		}

	}
}
