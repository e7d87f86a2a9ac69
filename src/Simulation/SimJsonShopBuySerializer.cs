/*
 * Reads and writes a shop purchase reply as JSON. DeserializeJsonReader fills a new object from a
 * shared token reader, and SerializeJsonData writes all six keys back. SimSeqHttpRequestShopBuy
 * uses res, msg and stat as its result code, error message and status.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonShopBuySerializer
	{
		private static Dictionary<string, int> table__ = null;
		
		public static string Serialize(SimJsonShopBuy __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		public static SimJsonShopBuy DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonShopBuy __data = new SimJsonShopBuy();
			
			for (; ; )
			{
				// ObjectBegin is skipped, and ObjectEnd or None ends reading. Keys may come in any
				// order, the last of any repeated key wins, and missing keys leave 0 or an empty
				// string.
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
					
					case "effect_msg":
					{
						__data.effect_msg = __reader.GetToken().GetString();
						break;
					}
					
					case "old_val":
					{
						// The int cast keeps the low 32 bits in an unchecked context. For example,
						// 4294967297 would be read as 1.
						__data.old_val = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "new_val":
					{
						__data.new_val = (int)__reader.GetToken().GetLong();
						break;
					}
					
					default:
					{
						// Other keys go to CheckOptionParams with the class name and the reader.
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonShopBuy", token.GetString(), __reader);
						break;
					}
				}
			}
			
			return __data;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonShopBuy __data)
		{
			// Every field is written, including zero and empty values, in the same order as the
			// class declares them.
			DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
			
			__json_data["res"] = __data.res;
			__json_data["msg"] = __data.msg;
			__json_data["stat"] = __data.stat;
			__json_data["effect_msg"] = __data.effect_msg;
			__json_data["old_val"] = __data.old_val;
			__json_data["new_val"] = __data.new_val;
			
			return __json_data;
		}
	}
}
