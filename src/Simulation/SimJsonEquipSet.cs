/*
 * Holds a response with a result code, message, status and next tutorial id, and converts it
 * between JSON and objects. It uses the same token-loop reader and dictionary writer as the other
 * response types.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonEquipSet
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public int nextTutorialId;

	}

	public class SimJsonEquipSetSerializer
	{
		public static string Serialize(SimJsonEquipSet __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		public static SimJsonEquipSet DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonEquipSet __instance = new SimJsonEquipSet();
			while(true){
				SysJsonToken __token = __reader.GetToken();
				if (__token.type == SysJsonToken.Type.ObjectBegin){continue;}
				if (__token.type == SysJsonToken.Type.ObjectEnd){break;}
				if (__token.type == SysJsonToken.Type.None){break;}
				switch(__token.GetString()){
				case "res":
					// Each value is read from the token right after its key, and numbers arrive as
					// long and are narrowed to int by the cast.
					__instance.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					__instance.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					__instance.stat = (int)__reader.GetToken().GetLong();
					break;
				case "nextTutorialId":
					__instance.nextTutorialId = (int)__reader.GetToken().GetLong();
					break;
				// Keys not matched above are handed to SysJsonUtil.CheckOptionParams with this
				// type's name instead of being stored.
				default: SysJsonUtil.CheckOptionParams("SimJsonEquipSet", __token.GetString(), __reader); break;
				}
			}
			return __instance;
		}
		public static SysJsonData SerializeJsonData(SimJsonEquipSet __data)
		{
			SysJsonData __node = SysJsonData.CreateDictionary();
			__node["res"] = (SysJsonData)(long)__data.res;
			__node["msg"] = (SysJsonData)__data.msg;
			__node["stat"] = (SysJsonData)(long)__data.stat;
			// The int is widened to long to build the numeric node, and reading it back narrows it
			// again.
			__node["nextTutorialId"] = (SysJsonData)(long)__data.nextTutorialId;
			return __node;
		}

	}
}
