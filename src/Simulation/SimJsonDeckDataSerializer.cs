/*
 * Converts SimJsonDeckData to and from JSON and hands each hunterData element to
 * SimJsonHunterDataSerializer in both directions. DeserializeJsonReader reads key tokens until
 * ObjectEnd or End and fills a default object. SerializeJsonData writes deckId, the hunter
 * elements, name and gearCategoryBonus into a dictionary tree, and Serialize renders it as text.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonDeckDataSerializer
	{
		private static Dictionary<string, int> fieldIndexMap;
		public static string Serialize(SimJsonDeckData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonDeckData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonDeckData simJsonDeckData = new SimJsonDeckData();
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
				case "deckId":
					simJsonDeckData.deckId = (int)__reader.GetToken().GetLong();
					break;
				case "hunterData":
					List<SimJsonHunterData> list = new List<SimJsonHunterData>();
					while (true)
					{
						// Each pass consumes one token before delegating, and that token is not
						// passed on, so the element reader starts at the next one; ArrayEnd or End
						// ends the list.
						DRAROTEC.SysJsonToken elementToken = __reader.GetToken();
						if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						if (elementToken.type == DRAROTEC.SysJsonToken.Type.End)
						{
							break;
						}
						list.Add(SimJsonHunterDataSerializer.DeserializeJsonReader(__reader));
					}
					// The list replaces the default array even when it is empty, and a repeated
					// hunterData key replaces the earlier list.
					simJsonDeckData.hunterData = list.ToArray();
					break;
				case "name":
					simJsonDeckData.name = __reader.GetToken().GetString();
					break;
				case "gearCategoryBonus":
					simJsonDeckData.gearCategoryBonus = __reader.GetToken().GetBool();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonDeckData", token.GetString(), __reader);
					break;
				}
			}
			return simJsonDeckData;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonDeckData __data)
		{
			DRAROTEC.SysJsonData sysJsonData = DRAROTEC.SysJsonData.CreateDictionary();
			sysJsonData["deckId"] = __data.deckId;
			SimJsonHunterData[] array = __data.hunterData;
			for (int i = 0; i < array.Length; i++)
			{
				SimJsonHunterData data = array[i];
				// With no hunters the "hunterData" key is never touched; reading the output back
				// then keeps the empty default.
				sysJsonData["hunterData"].Add(SimJsonHunterDataSerializer.SerializeJsonData(data));
			}
			sysJsonData["name"] = __data.name;
			sysJsonData["gearCategoryBonus"] = __data.gearCategoryBonus;
			return sysJsonData;
		}
	}
}
