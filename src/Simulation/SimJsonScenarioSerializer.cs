/*
 * Reads and writes a scenario reply as JSON. DeserializeJsonReader fills a new object from a
 * shared token reader, and SerializeJsonData writes the same four keys back. The res, msg and stat
 * fields are what SimSeqHttpRequestScenario reports as its result code, error message and status.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonScenarioSerializer
	{
		private static Dictionary<string, int> table__ = null;
		
		public static string Serialize(SimJsonScenario __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		public static SimJsonScenario DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonScenario __data = new SimJsonScenario();
			
			// ObjectBegin is skipped, and ObjectEnd or None ends reading. Keys can come in any
			// order. A missing key leaves 0 or an empty string, and a repeated key keeps the last
			// value.
			for (; ; )
			{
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
					case "res":
					{
						// The int cast keeps the low 32 bits in an unchecked context.
						__data.res = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "msg":
					{
						__data.msg = __reader.GetToken().GetString();
						break;
					}
					
					case "stat":
					{
						__data.stat = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "scenario":
					{
						__data.scenario = __reader.GetToken().GetString();
						break;
					}
					
					default:
					{
						// Any other key goes to CheckOptionParams with the class name and the
						// reader.
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonScenario", token.GetString(), __reader);
						break;
					}
				}
			}
			
			return __data;
		}
		
		/// <summary>
		/// All four keys are always written, including zero and empty values.
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonScenario __data)
		{
			DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
			
			__json_data["res"] = __data.res;
			__json_data["msg"] = __data.msg;
			__json_data["stat"] = __data.stat;
			__json_data["scenario"] = __data.scenario;
			
			return __json_data;
		}
	}
}
