/*
 * Converts SimJsonCpShopBonus to and from JSON. DeserializeJsonReader matches each key token
 * against the eight field names and reads the following token as its value. SerializeJsonData
 * writes all eight fields under those names, and Serialize turns the resulting dictionary into
 * text.
 */
using System;

// CPショップページボーナスData


namespace Simulation
{
	public class SimJsonCpShopBonusSerializer
	{
		public static string Serialize( SimJsonCpShopBonus __data )
		{
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		public static SimJsonCpShopBonus DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			SimJsonCpShopBonus __instance = new SimJsonCpShopBonus();

			// Stops at the object's end or at the end of the text; fields without a key in the
			// input keep 0 or an empty string.
			while(true)
			{
				DRAROTEC.SysJsonToken __token = __reader.GetToken();
				
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type == DRAROTEC.SysJsonToken.Type.EndOfText ) break;
				
				switch(__token.GetString())
				{
				case "price":
					{
						__instance.price = (int)__reader.GetToken().GetLong();
					}
					break;
				case "premiumPackId":
					{
						__instance.premiumPackId = (int)__reader.GetToken().GetLong();
					}
					break;
				case "category":
					{
						__instance.category = (int)__reader.GetToken().GetLong();
					}
					break;
				case "addCp":
					{
						__instance.addCp = (int)__reader.GetToken().GetLong();
					}
					break;
				case "start":
					{
						// start and end take GetLong's value directly, with no narrowing, unlike
						// the int fields above.
						__instance.start = __reader.GetToken().GetLong();
					}
					break;
				case "end":
					{
						__instance.end = __reader.GetToken().GetLong();
					}
					break;
				case "text":
					{
						// text and textEx replace their empty-string defaults with the token's
						// string.
						__instance.text = __reader.GetToken().GetString();
					}
					break;
				case "textEx":
					{
						__instance.textEx = __reader.GetToken().GetString();
					}
					break;
				default:
					// Unknown keys go to CheckOptionParams together with the type name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCpShopBonus",__token.GetString(),__reader);
					break;
				}
			}
			
			return __instance;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCpShopBonus __data )
		{
			// The keys written here match the case labels in DeserializeJsonReader one for one.
			DRAROTEC.SysJsonData __dict = DRAROTEC.SysJsonData.CreateDictionary();
			
			// IntProperty
			__dict["price"] = (DRAROTEC.SysJsonData)__data.price;
			
			// IntProperty
			__dict["premiumPackId"] = (DRAROTEC.SysJsonData)__data.premiumPackId;
			
			// IntProperty
			__dict["category"] = (DRAROTEC.SysJsonData)__data.category;
			
			// IntProperty
			__dict["addCp"] = (DRAROTEC.SysJsonData)__data.addCp;
			
			// LongProperty
			__dict["start"] = (DRAROTEC.SysJsonData)__data.start;
			
			// LongProperty
			__dict["end"] = (DRAROTEC.SysJsonData)__data.end;
			
			// StringProperty
			__dict["text"] = (DRAROTEC.SysJsonData)__data.text;
			
			// StringProperty
			__dict["textEx"] = (DRAROTEC.SysJsonData)__data.textEx;
			
			return __dict;
		}
	}
}
