/*
 * Converts a rod attack entry to and from JSON. DeserializeJsonReader pulls tokens from a shared
 * reader and fills a new object key by key. SerializeJsonData builds a dictionary with the same
 * two keys, and Serialize formats that dictionary as text.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonRodAttackDataSerializer
	{
		private static Dictionary<string, int> table__ = null;
		
		public static string Serialize(SimJsonRodAttackData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		public static SimJsonRodAttackData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonRodAttackData __data = new SimJsonRodAttackData();
			
			// Runs until the object closes or tokens run out. Keys may come in any order, a
			// repeated key overwrites its earlier value, and a missing key leaves its field at 0.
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
					case "effectId":
					{
						// The value token comes right after its key. In an unchecked context the
						// int cast keeps only the low 32 bits, so 4294967297 would be read as 1.
						__data.effectId = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "motionId":
					{
						__data.motionId = (int)__reader.GetToken().GetLong();
						break;
					}
					
					// Unknown keys go to CheckOptionParams along with this class name and the
					// reader.
					default:
					{
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonRodAttackData", token.GetString(), __reader);
						break;
					}
				}
			}
			
			return __data;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonRodAttackData __data)
		{
			DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
			
			__json_data["effectId"] = __data.effectId;
			__json_data["motionId"] = __data.motionId;
			
			return __json_data;
		}
	}
}
