/*
 * Maps SimJsonCpPurchaseResult to and from JSON with the keys add_cp_buy, add_cp_free and
 * total_cp. DeserializeJsonReader fills a new instance from a SysJsonReader, and SerializeJsonData
 * writes the same keys back into a SysJsonData dictionary.
 */
using System;

// CP購入結果クラス


namespace Simulation
{
	public class SimJsonCpPurchaseResultSerializer
	{
		public static string Serialize( SimJsonCpPurchaseResult __data )
		{
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		public static SimJsonCpPurchaseResult DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			SimJsonCpPurchaseResult __instance = new SimJsonCpPurchaseResult();

			// Runs until ObjectEnd or EndOfText; with input {} all three fields stay 0.
			while(true)
			{
				DRAROTEC.SysJsonToken __token = __reader.GetToken();
				
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type == DRAROTEC.SysJsonToken.Type.EndOfText ) break;
				
				switch(__token.GetString())
				{
				case "add_cp_buy":
					{
						// Each count is read as long and cast to int.
						__instance.add_cp_buy = (int)__reader.GetToken().GetLong();
					}
					break;
				case "add_cp_free":
					{
						__instance.add_cp_free = (int)__reader.GetToken().GetLong();
					}
					break;
				case "total_cp":
					{
						__instance.total_cp = (int)__reader.GetToken().GetLong();
					}
					break;
				default:
					// Other keys are handed to CheckOptionParams with this type's name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCpPurchaseResult",__token.GetString(),__reader);
					break;
				}
			}
			
			return __instance;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCpPurchaseResult __data )
		{
			DRAROTEC.SysJsonData __dict = DRAROTEC.SysJsonData.CreateDictionary();
			
			// IntProperty
			__dict["add_cp_buy"] = (DRAROTEC.SysJsonData)__data.add_cp_buy;
			
			// IntProperty
			__dict["add_cp_free"] = (DRAROTEC.SysJsonData)__data.add_cp_free;
			
			// IntProperty
			__dict["total_cp"] = (DRAROTEC.SysJsonData)__data.total_cp;
			
			return __dict;
		}
	}
}
