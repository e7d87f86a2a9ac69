/*
 * Converts the CP product list response to and from JSON. The top-level keys res, msg and stat
 * fill the result fields. product_list is read as an array, and each element goes through
 * SimJsonCpProductDataSerializer on the same reader. SimSeqHttpRequestCpProductList feeds response
 * text into DeserializeJsonReader, and SerializeJsonData mirrors the key names.
 */
using System;
using System.Collections.Generic;

// CP商品一覧取得レスポンスクラス


namespace Simulation
{
	public class SimJsonCpProductListSerializer
	{
		public static string Serialize( SimJsonCpProductList __data )
		{
			return SerializeJsonData(__data).ToString(true,true);
		}
		
		public static SimJsonCpProductList DeserializeJsonReader( DRAROTEC.SysJsonReader __reader )
		{
			SimJsonCpProductList __instance = new SimJsonCpProductList();
			
			// Loops over keys until ObjectEnd or EndOfText; the object's opening brace is skipped.
			while(true)
			{
				DRAROTEC.SysJsonToken __token = __reader.GetToken();
				
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin ) continue;
				if( __token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd ) break;
				if( __token.type == DRAROTEC.SysJsonToken.Type.EndOfText ) break;
				
				switch(__token.GetString())
				{
				case "res":
					{
						__instance.res = (int)__reader.GetToken().GetLong();
					}
					break;
				case "msg":
					{
						__instance.msg = __reader.GetToken().GetString();
					}
					break;
				case "stat":
					{
						__instance.stat = (int)__reader.GetToken().GetLong();
					}
					break;
				case "product_list":
					{
						List<SimJsonCpProductData> __list_product_list = new List<SimJsonCpProductData>();
						
						// Reads array tokens until ArrayEnd. For example, [{...},{...}] yields two
						// entries, and [] gives a zero-length array.
						for(;;)
						{
							DRAROTEC.SysJsonToken __token1 = __reader.GetToken();
							
							if( __token1.type == DRAROTEC.SysJsonToken.Type.ArrayBegin ) continue;
							if( __token1.type == DRAROTEC.SysJsonToken.Type.ArrayEnd ) break;
							if( __token1.type == DRAROTEC.SysJsonToken.Type.EndOfText ) break;
							
							// The element's first token was taken by this loop, so the product
							// serializer starts reading at the element's keys.
							__list_product_list.Add(SimJsonCpProductDataSerializer.DeserializeJsonReader(__reader));
						}
						
						// When the key is present its array replaces the default; a missing key
						// keeps the zero-length array.
						__instance.product_list = __list_product_list.ToArray();
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCpProductList",__token.GetString(),__reader);
					break;
				}
			}
			
			return __instance;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonCpProductList __data )
		{
			// Writes res, msg and stat, then one entry per product under product_list.
			DRAROTEC.SysJsonData __dict = DRAROTEC.SysJsonData.CreateDictionary();
			
			// IntProperty
			__dict["res"] = (DRAROTEC.SysJsonData)__data.res;
			
			// StringProperty
			__dict["msg"] = (DRAROTEC.SysJsonData)__data.msg;
			
			// IntProperty
			__dict["stat"] = (DRAROTEC.SysJsonData)__data.stat;
			
			// StructArrayProperty
			foreach( SimJsonCpProductData __item in __data.product_list )
			{
				__dict["product_list"].Add( (DRAROTEC.SysJsonData)(SimJsonCpProductDataSerializer.Serialize(__item)) );
			}
			
			return __dict;
		}
	}
}
