/*
 * Converts SimJsonDegreeData to and from JSON and passes the nested reward object to
 * SimJsonRewardDataSerializer in both directions. DeserializeJsonReader fills a default object
 * from key and value tokens until ObjectEnd or End. SerializeJsonData writes all ten fields in
 * declaration order, and Serialize renders the tree as text.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonDegreeDataSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;
		public static string Serialize(SimJsonDegreeData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Keys absent from the input keep the defaults: numbers 0, strings empty, isNew false and
		/// reward a fresh SimJsonRewardData.
		/// </summary>
		public static SimJsonDegreeData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonDegreeData simJsonDegreeData = new SimJsonDegreeData();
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
				switch (token.GetString())
				{
				case "id":
					simJsonDegreeData.id = (int)__reader.GetToken().GetLong();
					break;
				case "name":
					simJsonDegreeData.name = __reader.GetToken().GetString();
					break;
				case "rarity":
					simJsonDegreeData.rarity = (int)__reader.GetToken().GetLong();
					break;
				case "category":
					simJsonDegreeData.category = (int)__reader.GetToken().GetLong();
					break;
				case "condition":
					simJsonDegreeData.condition = __reader.GetToken().GetString();
					break;
				case "isNew":
					simJsonDegreeData.isNew = __reader.GetToken().GetBool();
					break;
				case "progress":
					simJsonDegreeData.progress = (int)__reader.GetToken().GetLong();
					break;
				case "progressBase":
					simJsonDegreeData.progressBase = (int)__reader.GetToken().GetLong();
					break;
				case "reward":
					// Unlike the scalar cases, no value token is read here; the reader is passed
					// on as it is, so the reward reader consumes the nested object's tokens
					// itself.
					simJsonDegreeData.reward = SimJsonRewardDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "obtainTime":
					// obtainTime is narrowed from long to int like the other numbers; in an
					// unchecked context a value past int.MaxValue wraps to a negative number.
					simJsonDegreeData.obtainTime = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonDegreeData", token.GetString(), __reader);
					break;
				}
			}
			return simJsonDegreeData;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonDegreeData __data)
		{
			DRAROTEC.SysJsonData sysJsonData = DRAROTEC.SysJsonData.CreateDictionary();
			sysJsonData["id"] = __data.id;
			sysJsonData["name"] = __data.name;
			sysJsonData["rarity"] = __data.rarity;
			sysJsonData["category"] = __data.category;
			sysJsonData["condition"] = __data.condition;
			sysJsonData["isNew"] = __data.isNew;
			sysJsonData["progress"] = __data.progress;
			sysJsonData["progressBase"] = __data.progressBase;
			sysJsonData["reward"] = SimJsonRewardDataSerializer.SerializeJsonData(__data.reward);
			sysJsonData["obtainTime"] = __data.obtainTime;
			return sysJsonData;
		}
	}
}
