/*
 * Holds a response with a result code, message, status and an array of deck entries, and converts
 * it between JSON and objects. DeserializeJsonReader pulls tokens from a SysJsonReader, fills
 * fields by key and hands each array element to the deck-entry serializer. SerializeJsonData
 * builds a dictionary node, and Serialize renders that node as text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonEquipList
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		/// <summary>
		/// Starts empty, so a reply without this key still yields a non-null, zero-length array.
		/// </summary>
		public SimJsonTutorialDeckData[] equipSet = new SimJsonTutorialDeckData[]{};

	}

	public class SimJsonEquipListSerializer
	{
		public static string Serialize(SimJsonEquipList __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		public static SimJsonEquipList DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonEquipList __instance = new SimJsonEquipList();
			while(true){
				SysJsonToken __token = __reader.GetToken();
				// An opening brace carries no data and is skipped. A closing brace, or a None
				// token from an exhausted reader, ends the object.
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
				case "equipSet":{
					List<SimJsonTutorialDeckData> __tmp = new List<SimJsonTutorialDeckData>();
					while(true){
						SysJsonToken ___token = __reader.GetToken();
						// Brackets are skipped or end the list. Any other token is consumed as the
						// start of an element, and the element serializer reads on from the next
						// token, so [{...},{...}] yields two entries and [] yields an empty array.
						if (___token.type == SysJsonToken.Type.ArrayBegin){continue;}
						if (___token.type == SysJsonToken.Type.ArrayEnd){break;}
						else if (___token.type == SysJsonToken.Type.None){break;}
						__tmp.Add(SimJsonTutorialDeckDataSerializer.DeserializeJsonReader(__reader));
					}
					__instance.equipSet = __tmp.ToArray();
				}break;
				default: SysJsonUtil.CheckOptionParams("SimJsonEquipList", __token.GetString(), __reader); break;
				}
			}
			return __instance;
		}
		public static SysJsonData SerializeJsonData(SimJsonEquipList __data)
		{
			SysJsonData __node = SysJsonData.CreateDictionary();
			__node["res"] = (SysJsonData)(long)__data.res;
			__node["msg"] = (SysJsonData)__data.msg;
			__node["stat"] = (SysJsonData)(long)__data.stat;
			foreach(var node in __data.equipSet) __node["equipSet"].Add((SysJsonData)SimJsonTutorialDeckDataSerializer.Serialize(node));
			return __node;
		}

	}
}
