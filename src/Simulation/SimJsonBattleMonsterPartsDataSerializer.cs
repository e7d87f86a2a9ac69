/*
 * Converts SimJsonBattleMonsterPartsData to and from JSON in the same token-driven way as the
 * monster serializer. That serializer calls DeserializeJsonReader once per element of its "parts"
 * array, after it has consumed the element's first token.
 */
using System;
using System.Text;
using DRAROTEC;

namespace Simulation {
	public class SimJsonBattleMonsterPartsDataSerializer {
		public static string Serialize(SimJsonBattleMonsterPartsData __data)
		{
			return SerializeJsonData(__data).ToString(true,true);
		}
		/// <summary>
		/// Keys missing from the input stay zero, and each value passes through a long-to-int cast.
		/// Unlisted keys go to SysJsonUtil.CheckOptionParams under this type's name, and reading
		/// stops at ObjectEnd or EOF.
		/// </summary>
		public static SimJsonBattleMonsterPartsData DeserializeJsonReader(SysJsonReader __reader)
		{
			SimJsonBattleMonsterPartsData __newObject = new SimJsonBattleMonsterPartsData();
			while (true)
			{
				var t = __reader.GetToken();
				if (t.type == SysJsonToken.Type.ObjectBegin)
					continue;
				if (t.type == SysJsonToken.Type.ObjectEnd)
					break;
				if (t.type == SysJsonToken.Type.EOF)
					break;
				switch (t.GetString())
				{
				case "partsType": __newObject.partsType = (int)__reader.GetToken().GetLong();  break;
				case "defenceTrust": __newObject.defenceTrust = (int)__reader.GetToken().GetLong();  break;
				case "defenceCut": __newObject.defenceCut = (int)__reader.GetToken().GetLong();  break;
				case "defenceBlow": __newObject.defenceBlow = (int)__reader.GetToken().GetLong();  break;
				case "defenceArrow": __newObject.defenceArrow = (int)__reader.GetToken().GetLong();  break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonBattleMonsterPartsData" , t.GetString(), __reader);
					break;
				}
			}
			return __newObject;
		}
		/// <summary>
		/// Writes the five fields under the same key names that DeserializeJsonReader matches.
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonBattleMonsterPartsData __data)
		{
			var __jsonData = SysJsonData.CreateDictionary();
			__jsonData["partsType"] = __data.partsType;
			__jsonData["defenceTrust"] = __data.defenceTrust;
			__jsonData["defenceCut"] = __data.defenceCut;
			__jsonData["defenceBlow"] = __data.defenceBlow;
			__jsonData["defenceArrow"] = __data.defenceArrow;
			return __jsonData;
		}
	}
}
