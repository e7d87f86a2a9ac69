/*
 * Reads and writes one CP product entry as a JSON object with snake_case keys.
 * SimJsonCpProductListSerializer calls DeserializeJsonReader once for each element of
 * product_list, sharing the list's reader; each call returns when it sees the element's ObjectEnd.
 * SerializeJsonData writes the same six keys that the reader recognises.
 */
using System;

// CP情報クラス


namespace Simulation
{
	public class SimJsonCpProductDataSerializer
	{
		public static string Serialize( SimJsonCpProductData __data )
		{
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		public static SimJsonCpProductData DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			SimJsonCpProductData __instance = new SimJsonCpProductData();

			// Key order in the input does not matter, since each key is matched by name in the
			// switch; the last occurrence of a repeated key wins.
			while(true)
			{
				DRAROTEC.SysJsonToken __token = __reader.GetToken();
				
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type == DRAROTEC.SysJsonToken.Type.EndOfText ) break;
				
				switch(__token.GetString())
				{
				case "product_id":
					{
						// String values are stored as GetString returns them, replacing the empty
						// default.
						__instance.product_id = __reader.GetToken().GetString();
					}
					break;
				case "item_name":
					{
						__instance.item_name = __reader.GetToken().GetString();
					}
					break;
				case "price":
					{
						// price and the CP amounts are narrowed from long to int.
						__instance.price = (int)__reader.GetToken().GetLong();
					}
					break;
				case "premium_pack_id":
					{
						__instance.premium_pack_id = (int)__reader.GetToken().GetLong();
					}
					break;
				case "add_cp_buy":
					{
						__instance.add_cp_buy = (int)__reader.GetToken().GetLong();
					}
					break;
				case "add_cp_free":
					{
						__instance.add_cp_free = (int)__reader.GetToken().GetLong();
					}
					break;
				default:
					// Keys outside the six known ones are passed on with the type name for
					// CheckOptionParams to deal with.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCpProductData",__token.GetString(),__reader);
					break;
				}
			}
			
			return __instance;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCpProductData __data )
		{
			DRAROTEC.SysJsonData __dict = DRAROTEC.SysJsonData.CreateDictionary();
			
			// StringProperty
			__dict["product_id"] = (DRAROTEC.SysJsonData)__data.product_id;
			
			// StringProperty
			__dict["item_name"] = (DRAROTEC.SysJsonData)__data.item_name;
			
			// IntProperty
			__dict["price"] = (DRAROTEC.SysJsonData)__data.price;
			
			// IntProperty
			__dict["premium_pack_id"] = (DRAROTEC.SysJsonData)__data.premium_pack_id;
			
			// IntProperty
			__dict["add_cp_buy"] = (DRAROTEC.SysJsonData)__data.add_cp_buy;
			
			// IntProperty
			__dict["add_cp_free"] = (DRAROTEC.SysJsonData)__data.add_cp_free;
			
			return __dict;
		}
	}
}
