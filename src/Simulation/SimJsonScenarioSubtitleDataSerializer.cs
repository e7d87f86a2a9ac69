/*
 * Reads and writes a scenario subtitle entry as JSON: a name, a lock flag and a scenario id.
 * DeserializeJsonReader is also called for each element of a title's scenarioSub array.
 * SerializeJsonData writes the same three keys.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonScenarioSubtitleDataSerializer
	{
		private static Dictionary<string, int> table__ = null;
		
		public static string Serialize(SimJsonScenarioSubtitleData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		public static SimJsonScenarioSubtitleData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonScenarioSubtitleData __data = new SimJsonScenarioSubtitleData();
			
			for (; ; )
			{
				// The loop stops at ObjectEnd or None. Keys that never appear keep whatever value
				// a new SimJsonScenarioSubtitleData starts with.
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
						// The lock flag is read as a boolean token, not a number.
						__data.isLock = __reader.GetToken().GetBool();
						break;
					}
					
					case "scenarioId":
					{
						// In an unchecked context the int cast keeps only the low 32 bits of the
						// long value.
						__data.scenarioId = (int)__reader.GetToken().GetLong();
						break;
					}
					
					default:
					{
						// Unrecognised keys go to CheckOptionParams with the class name and the
						// reader.
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonScenarioSubtitleData", token.GetString(), __reader);
						break;
					}
				}
			}
			
			return __data;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonScenarioSubtitleData __data)
		{
			DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
			
			__json_data["name"] = __data.name;
			__json_data["isLock"] = __data.isLock;
			__json_data["scenarioId"] = __data.scenarioId;
			
			return __json_data;
		}
	}
}
