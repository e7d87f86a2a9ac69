/*
 * Reads and writes a scenario title as JSON. Subtitle entries are passed to
 * SimJsonScenarioSubtitleDataSerializer. DeserializeJsonReader reads keys in any order from a
 * shared token reader and stores the subtitle list as a new array. SerializeJsonData writes the
 * name and lock flag, then appends one value per subtitle.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonScenarioTitleDataSerializer
	{
		private static Dictionary<string, int> table__ = null;
		
		public static string Serialize(SimJsonScenarioTitleData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		public static SimJsonScenarioTitleData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonScenarioTitleData __data = new SimJsonScenarioTitleData();
			
			for (; ; )
			{
				// ObjectBegin is skipped, and ObjectEnd or None ends the title. Missing keys leave
				// an empty name, false, or an empty list.
				var token = __reader.GetToken();
				
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				
				if (token.type == DRAROTEC.SysJsonToken.Type.None)
				{
					break;
				}
				
				switch (token.GetString())
				{
					case "name":
					{
						__data.name = __reader.GetToken().GetString();
						break;
					}
					
					case "isLock":
					{
						__data.isLock = __reader.GetToken().GetBool();
						break;
					}
					
					case "scenarioSub":
					{
						var _array_ = new List<SimJsonScenarioSubtitleData>();
						
						for (; ; )
						{
							// ArrayBegin is skipped, and ArrayEnd or None closes the list. Any
							// other token starts an element and is used up before the nested call.
							var arrayToken = __reader.GetToken();
							
							if (arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							
							if (arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
							{
								break;
							}
							
							if (arrayToken.type == DRAROTEC.SysJsonToken.Type.None)
							{
								break;
							}
							
							// The nested reader continues from the same reader position and
							// returns at the element's ObjectEnd, so the next pass sees the next
							// element or the end of the array.
							_array_.Add(SimJsonScenarioSubtitleDataSerializer.DeserializeJsonReader(__reader));
						}
						
						// A repeated scenarioSub key replaces the earlier list.
						__data.scenarioSub = _array_.ToArray();
						break;
					}
					
					default:
					{
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonScenarioTitleData", token.GetString(), __reader);
						break;
					}
				}
			}
			
			return __data;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonScenarioTitleData __data)
		{
			DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
			
			__json_data["name"] = __data.name;
			__json_data["isLock"] = __data.isLock;
			
			foreach (var _value_ in __data.scenarioSub)
			{
				// Each subtitle is appended as the string from Serialize, not as a nested
				// SysJsonData. An empty list adds nothing.
				__json_data["scenarioSub"].Add(SimJsonScenarioSubtitleDataSerializer.Serialize(_value_));
			}
			
			return __json_data;
		}
	}
}
