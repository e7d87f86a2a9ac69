/*
 * Reads and writes a gear's rod info as JSON: a gear id and a list of entries handled by
 * SimJsonRodInfoDataSerializer. DeserializeJsonReader uses the same token loop as the entry
 * serializer and stores the collected entries as a new array. SerializeJsonData writes the gear id
 * and then appends one value per entry.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonRodInfoSerializer
	{
		private static Dictionary<string, int> table__ = null;
		
		public static string Serialize(SimJsonRodInfo __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		public static SimJsonRodInfo DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonRodInfo __data = new SimJsonRodInfo();
			
			for (; ; )
			{
				// The loop stops at ObjectEnd or None. gearId keeps its 0 default and info stays
				// empty if their keys are missing.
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
					case "gearId":
					{
						__data.gearId = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "info":
					{
						var _array_ = new List<SimJsonRodInfoData>();
						
						for (; ; )
						{
							// ArrayBegin is skipped and ArrayEnd or None ends the list. Any other
							// token counts as the start of an element and is consumed before the
							// nested reader runs.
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
							
							_array_.Add(SimJsonRodInfoDataSerializer.DeserializeJsonReader(__reader));
						}
						
						// A repeated info key replaces the earlier list instead of adding to it.
						__data.info = _array_.ToArray();
						break;
					}
					
					default:
					{
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonRodInfo", token.GetString(), __reader);
						break;
					}
				}
			}
			
			return __data;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonRodInfo __data)
		{
			DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
			
			__json_data["gearId"] = __data.gearId;
			
			foreach (var _value_ in __data.info)
			{
				// Each entry is appended as the string returned by Serialize, not as a SysJsonData
				// object. An empty info array adds nothing.
				__json_data["info"].Add(SimJsonRodInfoDataSerializer.Serialize(_value_));
			}
			
			return __json_data;
		}
	}
}
