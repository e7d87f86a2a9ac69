/*
 * Models an event mission list: a tutorial mission id plus an array of mission items. It is read
 * and written through the token-loop reader and dictionary writer shared by these types. Parsing
 * and writing of items are delegated to the mission item serializer, which in turn recurses into
 * each item's nested reward object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonEventMissionData
	{
		public int tutorialMissionId;
		/// <summary>
		/// Empty by default, so consumers can iterate it even when the key was absent.
		/// </summary>
		public SimJsonEventMissionItemData[] mission = new SimJsonEventMissionItemData[]{};

	}

	public class SimJsonEventMissionDataSerializer
	{
		public static string Serialize(SimJsonEventMissionData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		public static SimJsonEventMissionData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonEventMissionData __instance = new SimJsonEventMissionData();
			while(true){
				SysJsonToken __token = __reader.GetToken();
				if (__token.type == SysJsonToken.Type.ObjectBegin){continue;}
				if (__token.type == SysJsonToken.Type.ObjectEnd){break;}
				if (__token.type == SysJsonToken.Type.None){break;}
				switch(__token.GetString()){
				case "tutorialMissionId":
					__instance.tutorialMissionId = (int)__reader.GetToken().GetLong();
					break;
				case "mission":{
					List<SimJsonEventMissionItemData> __tmp = new List<SimJsonEventMissionItemData>();
					while(true){
						SysJsonToken ___token = __reader.GetToken();
						if (___token.type == SysJsonToken.Type.ArrayBegin){continue;}
						if (___token.type == SysJsonToken.Type.ArrayEnd){break;}
						else if (___token.type == SysJsonToken.Type.None){break;}
						// The reader is shared, so the item serializer advances it past the whole
						// item. That leaves this loop positioned at the next element or the
						// closing bracket.
						__tmp.Add(SimJsonEventMissionItemDataSerializer.DeserializeJsonReader(__reader));
					}
					__instance.mission = __tmp.ToArray();
				}break;
				default: SysJsonUtil.CheckOptionParams("SimJsonEventMissionData", __token.GetString(), __reader); break;
				}
			}
			return __instance;
		}
		public static SysJsonData SerializeJsonData(SimJsonEventMissionData __data)
		{
			SysJsonData __node = SysJsonData.CreateDictionary();
			__node["tutorialMissionId"] = (SysJsonData)(long)__data.tutorialMissionId;
			// Items are appended as node trees from SerializeJsonData, which keeps their nesting
			// inside the mission array.
			foreach(var node in __data.mission) __node["mission"].Add(SimJsonEventMissionItemDataSerializer.SerializeJsonData(node));
			return __node;
		}

	}
}
