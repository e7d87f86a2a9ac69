/*
 * Describes an event login bonus: a day count, an array of reward entries, and banner and bg ids.
 * Its serializer reads it from a SysJsonReader token stream and writes it as a dictionary node.
 * Reward elements are parsed and written by the login-bonus reward serializer, so the shape of
 * each array entry is defined there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonEventLoginBonusData
	{
		public int days;
		/// <summary>
		/// Stays an empty array when the reply omits rewards or sends [].
		/// </summary>
		public SimJsonLoginBonusRewardData[] rewards = new SimJsonLoginBonusRewardData[]{};
		public int banner;
		public int bg;

	}

	public class SimJsonEventLoginBonusDataSerializer
	{
		public static string Serialize(SimJsonEventLoginBonusData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		public static SimJsonEventLoginBonusData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonEventLoginBonusData __instance = new SimJsonEventLoginBonusData();
			while(true){
				SysJsonToken __token = __reader.GetToken();
				if (__token.type == SysJsonToken.Type.ObjectBegin){continue;}
				if (__token.type == SysJsonToken.Type.ObjectEnd){break;}
				if (__token.type == SysJsonToken.Type.None){break;}
				switch(__token.GetString()){
				case "days":
					__instance.days = (int)__reader.GetToken().GetLong();
					break;
				case "rewards":{
					List<SimJsonLoginBonusRewardData> __tmp = new List<SimJsonLoginBonusRewardData>();
					while(true){
						SysJsonToken ___token = __reader.GetToken();
						// The loop ends at the closing bracket or when the reader runs out (None).
						// Every other token marks an element, which the reward serializer reads
						// from the following tokens, so entries keep their wire order.
						if (___token.type == SysJsonToken.Type.ArrayBegin){continue;}
						if (___token.type == SysJsonToken.Type.ArrayEnd){break;}
						else if (___token.type == SysJsonToken.Type.None){break;}
						__tmp.Add(SimJsonLoginBonusRewardDataSerializer.DeserializeJsonReader(__reader));
					}
					__instance.rewards = __tmp.ToArray();
				}break;
				case "banner":
					__instance.banner = (int)__reader.GetToken().GetLong();
					break;
				case "bg":
					__instance.bg = (int)__reader.GetToken().GetLong();
					break;
				default: SysJsonUtil.CheckOptionParams("SimJsonEventLoginBonusData", __token.GetString(), __reader); break;
				}
			}
			return __instance;
		}
		public static SysJsonData SerializeJsonData(SimJsonEventLoginBonusData __data)
		{
			SysJsonData __node = SysJsonData.CreateDictionary();
			__node["days"] = (SysJsonData)(long)__data.days;
			// Each reward is converted by its serializer's Serialize and cast to a node before
			// being appended under the rewards key.
			foreach(var node in __data.rewards) __node["rewards"].Add((SysJsonData)SimJsonLoginBonusRewardDataSerializer.Serialize(node));
			__node["banner"] = (SysJsonData)(long)__data.banner;
			__node["bg"] = (SysJsonData)(long)__data.bg;
			return __node;
		}

	}
}
