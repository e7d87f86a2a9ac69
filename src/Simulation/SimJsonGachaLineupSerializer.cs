/*
 * Converts SimJsonGachaLineup to and from DRAROTEC JSON. Reading walks the top-level object token
 * by token and fills scalar fields directly. Each array element and the alchemyListData object go
 * to their own serializer on the same reader, so the position carries over. Writing sets the
 * scalar fields in a dictionary, then adds each array's elements and the alchemy list.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	public class SimJsonGachaLineupSerializer {
		public static string Serialize(SimJsonGachaLineup __data) {
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		/// <summary>
		/// Returns on the top-level ObjectEnd or at end of input. If the first token is already
		/// end, the result keeps every default: res and stat 0, empty msg and hash, and empty
		/// arrays.
		/// </summary>
		public static SimJsonGachaLineup DeserializeJsonReader(SysJsonReader __reader) {
			var __ret = new SimJsonGachaLineup();
			while(true) {
				var __token = __reader.GetToken();
				if(__token.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				else if(__token.type == SysJsonToken.Type.ObjectEnd) {
					break;
				}
				
				if(__token.type == SysJsonToken.Type.end) {
					break;
				}
				
				switch(__token.GetString()) {
				case "res": {
					__ret.res = (int)__reader.GetToken().GetLong();
					break;
				}
				case "msg": {
					__ret.msg = __reader.GetToken().GetString();
					break;
				}
				case "stat": {
					__ret.stat = (int)__reader.GetToken().GetLong();
					break;
				}
				case "hash": {
					__ret.hash = __reader.GetToken().GetString();
					break;
				}
				case "gachaLineup": {
					var __list = new List<SimJsonGachaLineupData>();
					while(true) {
						var __token2nd = __reader.GetToken();
						if(__token2nd.type == SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						else if(__token2nd.type == SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(__token2nd.type == SysJsonToken.Type.end) {
							break;
						}
						__list.Add(SimJsonGachaLineupDataSerializer.DeserializeJsonReader(__reader));
					}
					__ret.gachaLineup = __list.ToArray();
					break;
				}
				case "tradeLineup": {
					var __list = new List<SimJsonTradeLineupData>();
					while(true) {
						var __token2nd = __reader.GetToken();
						if(__token2nd.type == SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						else if(__token2nd.type == SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(__token2nd.type == SysJsonToken.Type.end) {
							break;
						}
						__list.Add(SimJsonTradeLineupDataSerializer.DeserializeJsonReader(__reader));
					}
					__ret.tradeLineup = __list.ToArray();
					break;
				}
				case "banners": {
					var __list = new List<SimJsonBannerData>();
					while(true) {
						var __token2nd = __reader.GetToken();
						if(__token2nd.type == SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						else if(__token2nd.type == SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(__token2nd.type == SysJsonToken.Type.end) {
							break;
						}
						__list.Add(SimJsonBannerDataSerializer.DeserializeJsonReader(__reader));
					}
					__ret.banners = __list.ToArray();
					break;
				}
				// tickers holds plain strings, so each element token is read directly with
				// GetString instead of going to a nested serializer.
				case "tickers": {
					var __list = new List<string>();
					while(true) {
						var __token2nd = __reader.GetToken();
						if(__token2nd.type == SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						else if(__token2nd.type == SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(__token2nd.type == SysJsonToken.Type.end) {
							break;
						}
						__list.Add(__token2nd.GetString());
					}
					__ret.tickers = __list.ToArray();
					break;
				}
				case "alchemyListData": {
					// A single nested object rather than an array: the nested reader gets the
					// reader before the object's opening brace and skips it itself, and its result
					// replaces the default instance.
					__ret.alchemyListData = SimJsonAlchemyListDataSerializer.DeserializeJsonReader(__reader);
					break;
				}
				// Uses SimJsonBannerDataSerializer as banners does, so both arrays hold the same
				// element type and are read the same way.
				case "alchemyBanners": {
					var __list = new List<SimJsonBannerData>();
					while(true) {
						var __token2nd = __reader.GetToken();
						if(__token2nd.type == SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						else if(__token2nd.type == SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(__token2nd.type == SysJsonToken.Type.end) {
							break;
						}
						__list.Add(SimJsonBannerDataSerializer.DeserializeJsonReader(__reader));
					}
					__ret.alchemyBanners = __list.ToArray();
					break;
				}
				case "items": {
					var __list = new List<SimJsonItemData>();
					while(true) {
						var __token2nd = __reader.GetToken();
						if(__token2nd.type == SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						else if(__token2nd.type == SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(__token2nd.type == SysJsonToken.Type.end) {
							break;
						}
						__list.Add(SimJsonItemDataSerializer.DeserializeJsonReader(__reader));
					}
					__ret.items = __list.ToArray();
					break;
				}
					
				default: {
					// Unknown keys go to CheckOptionParams under the name SimJsonGachaLineup, and
					// the loop reads whatever that call leaves unread as its next token.
					SysJsonUtil.CheckOptionParams("SimJsonGachaLineup", __token.GetString(), __reader);
					break;
				}
				}
			}
			
			return __ret;
		}
		
		/// <summary>
		/// Scalars are written on every call. An array key is only touched inside its foreach, so
		/// an empty array leaves the key out, and reading the result back keeps the default empty
		/// array. A null array field throws at its foreach.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonGachaLineup __data) {
			var __ret = SysJsonData.CreateDictionary();
			
			__ret["res"] = (long)__data.res;
			__ret["msg"] = __data.msg;
			__ret["stat"] = (long)__data.stat;
			__ret["hash"] = __data.hash;
			foreach(var __cur in __data.gachaLineup) {
				__ret["gachaLineup"].Add((SimJsonGachaLineupDataSerializer.Serialize(__cur)));
			}
			
			foreach(var __cur in __data.tradeLineup) {
				__ret["tradeLineup"].Add((SimJsonTradeLineupDataSerializer.Serialize(__cur)));
			}
			
			foreach(var __cur in __data.banners) {
				__ret["banners"].Add((SimJsonBannerDataSerializer.Serialize(__cur)));
			}
			
			foreach(var __cur in __data.tickers) {
				__ret["tickers"].Add((__cur));
			}
			
			// Written on every call, even when it is still the default instance from construction.
			__ret["alchemyListData"] = (SimJsonAlchemyListDataSerializer.Serialize(__data.alchemyListData));
			foreach(var __cur in __data.alchemyBanners) {
				__ret["alchemyBanners"].Add((SimJsonBannerDataSerializer.Serialize(__cur)));
			}
			
			foreach(var __cur in __data.items) {
				__ret["items"].Add((SimJsonItemDataSerializer.Serialize(__cur)));
			}
			
			return __ret;
		}
		
	}
}
