/*
 * Converts SimJsonGachaData to and from the DRAROTEC JSON types. Reading pulls tokens from a
 * SysJsonReader one at a time: each key token picks a field, and the next token, or for arrays the
 * tokens up to ArrayEnd, supplies its value. Nested objects go to the matching element serializer
 * on the same reader. Writing builds a SysJsonData dictionary field by field, nesting each child's
 * tree, and Serialize turns that tree into text. Both directions use the same key name for every
 * field.
 */
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	public class SimJsonGachaDataSerializer {
		/// <summary>
		/// Builds the tree with SerializeJsonData and renders it with ToString(true, true); the two
		/// flags are passed to SysJsonData as they are.
		/// </summary>
		public static string Serialize(SimJsonGachaData __data) {
			return SerializeJsonData(__data).ToString(true, true);
		}
		
		/// <summary>
		/// Consumes tokens until this object's ObjectEnd or the end of input, so on return the
		/// reader sits just past this object and a caller can go on reading the enclosing array or
		/// object. A repeated key overwrites the earlier value, and for arrays the later list
		/// replaces the earlier one entirely.
		/// </summary>
		public static SimJsonGachaData DeserializeJsonReader(SysJsonReader __reader) {
			var __ret = new SimJsonGachaData();
			while(true) {
				var __token = __reader.GetToken();
				// Skipping ObjectBegin instead of requiring it lets this work both when the caller
				// has already consumed the opening brace, as the parents' array loops do, and when
				// it has not.
				if(__token.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				else if(__token.type == SysJsonToken.Type.ObjectEnd) {
					break;
				}
				
				// Also stops at end of input, so a truncated document returns the fields read so
				// far instead of looping forever.
				if(__token.type == SysJsonToken.Type.end) {
					break;
				}
				
				// Any token that is not a brace or end is taken as a key name, and the GetToken
				// call inside the matching case reads its value.
				switch(__token.GetString()) {
				case "gachaId": {
					// GetLong yields a long and the (int) cast narrows it, so a value outside the
					// int range does not keep its value; the same holds for every int field below.
					__ret.gachaId = (int)__reader.GetToken().GetLong();
					break;
				}
				case "gachaType": {
					__ret.gachaType = (int)__reader.GetToken().GetLong();
					break;
				}
				case "bannerId": {
					__ret.bannerId = (int)__reader.GetToken().GetLong();
					break;
				}
				case "bannerData": {
					// Each loop pass reads one element: the token just read is the element's
					// opening token, and the element reader consumes the rest of that object up to
					// its ObjectEnd. An empty [] reads ArrayBegin, then ArrayEnd, and leaves a
					// zero-length array, not null.
					var __list = new List<SimJsonGachaBannerData>();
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
						__list.Add(SimJsonGachaBannerDataSerializer.DeserializeJsonReader(__reader));
					}
					__ret.bannerData = __list.ToArray();
					break;
				}
				case "isNew": {
					__ret.isNew = (int)__reader.GetToken().GetLong();
					break;
				}
				case "limit": {
					__ret.limit = __reader.GetToken().GetString();
					break;
				}
				case "isSingle": {
					__ret.isSingle = __reader.GetToken().GetBool();
					break;
				}
				case "singleItemId": {
					__ret.singleItemId = (int)__reader.GetToken().GetLong();
					break;
				}
				case "singleItemNum": {
					__ret.singleItemNum = (int)__reader.GetToken().GetLong();
					break;
				}
				case "isMulti": {
					__ret.isMulti = __reader.GetToken().GetBool();
					break;
				}
				case "paidOnly": {
					__ret.paidOnly = __reader.GetToken().GetBool();
					break;
				}
				case "multiItemId": {
					__ret.multiItemId = (int)__reader.GetToken().GetLong();
					break;
				}
				case "multiItemNum": {
					__ret.multiItemNum = (int)__reader.GetToken().GetLong();
					break;
				}
				case "multiNum": {
					__ret.multiNum = (int)__reader.GetToken().GetLong();
					break;
				}
				case "multiStar": {
					__ret.multiStar = __reader.GetToken().GetBool();
					break;
				}
				case "feature": {
					var __list = new List<SimJsonGachaFeatureData>();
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
						__list.Add(SimJsonGachaFeatureDataSerializer.DeserializeJsonReader(__reader));
					}
					__ret.feature = __list.ToArray();
					break;
				}
				case "isRateUp": {
					__ret.isRateUp = __reader.GetToken().GetBool();
					break;
				}
				case "rate": {
					var __list = new List<float>();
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
						// Here the elements are the number tokens themselves, read from __token2nd
						// with GetDouble and narrowed; e.g. [0.5, 0.25] yields { 0.5f, 0.25f }.
						__list.Add((float)__token2nd.GetDouble());
					}
					__ret.rate = __list.ToArray();
					break;
				}
				case "rateUp": {
					var __list = new List<float>();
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
						__list.Add((float)__token2nd.GetDouble());
					}
					__ret.rateUp = __list.ToArray();
					break;
				}
				case "sky": {
					__ret.sky = (int)__reader.GetToken().GetLong();
					break;
				}
				case "body": {
					__ret.body = (int)__reader.GetToken().GetLong();
					break;
				}
				case "head": {
					__ret.head = (int)__reader.GetToken().GetLong();
					break;
				}
				case "isFree": {
					__ret.isFree = __reader.GetToken().GetBool();
					break;
				}
				case "freeTime": {
					__ret.freeTime = (int)__reader.GetToken().GetLong();
					break;
				}
				case "freeNum": {
					__ret.freeNum = (int)__reader.GetToken().GetLong();
					break;
				}
				case "title": {
					__ret.title = __reader.GetToken().GetString();
					break;
				}
				case "forceMulti": {
					__ret.forceMulti = __reader.GetToken().GetBool();
					break;
				}
				case "advertise": {
					__ret.advertise = __reader.GetToken().GetString();
					break;
				}
				case "discountSingle": {
					__ret.discountSingle = __reader.GetToken().GetBool();
					break;
				}
				case "discountMulti": {
					__ret.discountMulti = __reader.GetToken().GetBool();
					break;
				}
				case "discountSingleNum": {
					__ret.discountSingleNum = __reader.GetToken().GetString();
					break;
				}
				case "discountMultiNum": {
					__ret.discountMultiNum = __reader.GetToken().GetString();
					break;
				}
				case "rewardSingle": {
					__ret.rewardSingle = __reader.GetToken().GetString();
					break;
				}
				case "rewardMulti": {
					__ret.rewardMulti = __reader.GetToken().GetString();
					break;
				}
				case "showLineup": {
					__ret.showLineup = __reader.GetToken().GetBool();
					break;
				}
				case "url": {
					__ret.url = __reader.GetToken().GetString();
					break;
				}
				case "isMulti2": {
					__ret.isMulti2 = __reader.GetToken().GetBool();
					break;
				}
				case "multiItemId2": {
					__ret.multiItemId2 = (int)__reader.GetToken().GetLong();
					break;
				}
				case "multiItemNum2": {
					__ret.multiItemNum2 = (int)__reader.GetToken().GetLong();
					break;
				}
				case "multiNum2": {
					__ret.multiNum2 = (int)__reader.GetToken().GetLong();
					break;
				}
				case "discountMulti2": {
					__ret.discountMulti2 = __reader.GetToken().GetBool();
					break;
				}
				case "discountMultiNum2": {
					__ret.discountMultiNum2 = __reader.GetToken().GetString();
					break;
				}
				case "rewardMulti2": {
					__ret.rewardMulti2 = __reader.GetToken().GetString();
					break;
				}
				case "canRetry": {
					__ret.canRetry = __reader.GetToken().GetBool();
					break;
				}
				case "isBox": {
					__ret.isBox = __reader.GetToken().GetBool();
					break;
				}
				case "isBoxResetable": {
					__ret.isBoxResetable = __reader.GetToken().GetBool();
					break;
				}
				case "itemNumInBox": {
					__ret.itemNumInBox = (int)__reader.GetToken().GetLong();
					break;
				}
				case "nowBoxStep": {
					__ret.nowBoxStep = (int)__reader.GetToken().GetLong();
					break;
				}
					
				default: {
					// The class name, the key and the reader go to CheckOptionParams. The next
					// loop pass reads whatever part of the key's value that call leaves unread as
					// if it were a key.
					SysJsonUtil.CheckOptionParams("SimJsonGachaData", __token.GetString(), __reader);
					break;
				}
				}
			}
			
			return __ret;
		}
		
		/// <summary>
		/// Writes every scalar field on each call, casting ints to long and floats to double. An
		/// array key is only touched inside its foreach, so an empty array writes nothing under its
		/// key, and reading that output back leaves the default empty array.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonGachaData __data) {
			var __ret = SysJsonData.CreateDictionary();
			
			__ret["gachaId"] = (long)__data.gachaId;
			__ret["gachaType"] = (long)__data.gachaType;
			__ret["bannerId"] = (long)__data.bannerId;
			// Iterates the field directly, so a null bannerData throws here; the same holds for
			// feature, rate and rateUp below.
			foreach(var __cur in __data.bannerData) {
				// Each child is added as a nested SysJsonData tree made by SerializeJsonData.
				__ret["bannerData"].Add((SimJsonGachaBannerDataSerializer.SerializeJsonData(__cur)));
			}
			
			__ret["isNew"] = (long)__data.isNew;
			__ret["limit"] = __data.limit;
			__ret["isSingle"] = __data.isSingle;
			__ret["singleItemId"] = (long)__data.singleItemId;
			__ret["singleItemNum"] = (long)__data.singleItemNum;
			__ret["isMulti"] = __data.isMulti;
			__ret["paidOnly"] = __data.paidOnly;
			__ret["multiItemId"] = (long)__data.multiItemId;
			__ret["multiItemNum"] = (long)__data.multiItemNum;
			__ret["multiNum"] = (long)__data.multiNum;
			__ret["multiStar"] = __data.multiStar;
			foreach(var __cur in __data.feature) {
				__ret["feature"].Add((SimJsonGachaFeatureDataSerializer.SerializeJsonData(__cur)));
			}
			
			__ret["isRateUp"] = __data.isRateUp;
			foreach(var __cur in __data.rate) {
				// Widened before adding; e.g. a stored 0.1f is added as 0.10000000149011612.
				var __tmp = (double)__cur;
				__ret["rate"].Add((__tmp));
			}
			
			foreach(var __cur in __data.rateUp) {
				var __tmp = (double)__cur;
				__ret["rateUp"].Add((__tmp));
			}
			
			__ret["sky"] = (long)__data.sky;
			__ret["body"] = (long)__data.body;
			__ret["head"] = (long)__data.head;
			__ret["isFree"] = __data.isFree;
			__ret["freeTime"] = (long)__data.freeTime;
			__ret["freeNum"] = (long)__data.freeNum;
			__ret["title"] = __data.title;
			__ret["forceMulti"] = __data.forceMulti;
			__ret["advertise"] = __data.advertise;
			__ret["discountSingle"] = __data.discountSingle;
			__ret["discountMulti"] = __data.discountMulti;
			__ret["discountSingleNum"] = __data.discountSingleNum;
			__ret["discountMultiNum"] = __data.discountMultiNum;
			__ret["rewardSingle"] = __data.rewardSingle;
			__ret["rewardMulti"] = __data.rewardMulti;
			__ret["showLineup"] = __data.showLineup;
			__ret["url"] = __data.url;
			__ret["isMulti2"] = __data.isMulti2;
			__ret["multiItemId2"] = (long)__data.multiItemId2;
			__ret["multiItemNum2"] = (long)__data.multiItemNum2;
			__ret["multiNum2"] = (long)__data.multiNum2;
			__ret["discountMulti2"] = __data.discountMulti2;
			__ret["discountMultiNum2"] = __data.discountMultiNum2;
			__ret["rewardMulti2"] = __data.rewardMulti2;
			__ret["canRetry"] = __data.canRetry;
			__ret["isBox"] = __data.isBox;
			__ret["isBoxResetable"] = __data.isBoxResetable;
			__ret["itemNumInBox"] = (long)__data.itemNumInBox;
			__ret["nowBoxStep"] = (long)__data.nowBoxStep;
			
			return __ret;
		}
		
	}
}
