/*
 * Reads and writes a shop catalog entry as JSON. Items are passed to SimJsonShopItemSerializer.
 * DeserializeJsonReader reads keys in any order from a shared token reader. Its item_list loop
 * adds a flag, so values that do not open with ArrayBegin give an empty list. SerializeJsonData
 * writes the scalar keys first and then appends one value per item.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonShopCatalogSerializer
	{
		private static Dictionary<string, int> table__ = null;
		
		public static string Serialize(SimJsonShopCatalog __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		public static SimJsonShopCatalog DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonShopCatalog __data = new SimJsonShopCatalog();
			
			for (; ; )
			{
				// ObjectBegin is skipped, and ObjectEnd or None ends the entry. Missing keys leave
				// 0, an empty string, or an empty item list.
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
					case "goods_id":
					{
						// In an unchecked context the int cast keeps only the low 32 bits. The
						// start and end fields below are read without a cast, so they keep the
						// full long range.
						__data.goods_id = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "category":
					{
						__data.category = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "price":
					{
						__data.price = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "bought":
					{
						__data.bought = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "limit":
					{
						__data.limit = (int)__reader.GetToken().GetLong();
						break;
					}
					
					case "start":
					{
						// No cast is applied, because the field is a long.
						__data.start = __reader.GetToken().GetLong();
						break;
					}
					
					case "end":
					{
						__data.end = __reader.GetToken().GetLong();
						break;
					}
					
					case "title":
					{
						__data.title = __reader.GetToken().GetString();
						break;
					}
					
					case "text":
					{
						__data.text = __reader.GetToken().GetString();
						break;
					}
					
					case "item_list":
					{
						var _array_ = new List<SimJsonShopItem>();
						// Set once ArrayBegin has been seen. Before that, no token is treated as
						// an item.
						bool _arrayStarted_ = false;
						
						for (; ; )
						{
							var arrayToken = __reader.GetToken();
							
							if (arrayToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								_arrayStarted_ = true;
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
							
							// If the first token is anything other than ArrayBegin, ArrayEnd or
							// None, reading stops with no items and that token is consumed. For
							// example, a lone scalar value gives item_list of length 0.
							if (!_arrayStarted_)
							{
								break;
							}
							
							// The token that began this element has already been consumed, and the
							// nested reader runs until the item's ObjectEnd.
							_array_.Add(SimJsonShopItemSerializer.DeserializeJsonReader(__reader));
						}
						
						// A repeated item_list key replaces the earlier list.
						__data.item_list = _array_.ToArray();
						break;
					}
					
					default:
					{
						// Unrecognised keys go to CheckOptionParams with the class name and the
						// reader.
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonShopCatalog", token.GetString(), __reader);
						break;
					}
				}
			}
			
			return __data;
		}
		
		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonShopCatalog __data)
		{
			DRAROTEC.SysJsonData __json_data = DRAROTEC.SysJsonData.CreateDictionary();
			
			__json_data["goods_id"] = __data.goods_id;
			__json_data["category"] = __data.category;
			__json_data["price"] = __data.price;
			__json_data["bought"] = __data.bought;
			__json_data["limit"] = __data.limit;
			__json_data["start"] = __data.start;
			__json_data["end"] = __data.end;
			__json_data["title"] = __data.title;
			__json_data["text"] = __data.text;
			
			foreach (var _value_ in __data.item_list)
			{
				// Each item is appended as the string from Serialize, not as a nested SysJsonData.
				// With no items nothing is added.
				__json_data["item_list"].Add(SimJsonShopItemSerializer.Serialize(_value_));
			}
			
			return __json_data;
		}
	}
}
