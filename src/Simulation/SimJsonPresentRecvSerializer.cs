/*
 * Converts SimJsonPresentRecv to and from SysJson form. DeserializeJsonReader pulls key and value
 * tokens from a SysJsonReader into a new object. It hands each element of the list and faceList
 * arrays to SimJsonPresentDataSerializer and SimJsonPrizeDataSerializer, which advance the same
 * reader through that element before control returns here. SerializeJsonData builds a dictionary
 * with the same keys, and Serialize renders that dictionary as text.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation{
	#region Serializer
	public class SimJsonPresentRecvSerializer {
		//========================================================
		//Serialize
		//========================================================
		/**
		 *	JSONにシリアライズする
		 *	
		 *	@param __data シリアライズするデータ
		 */
		public static string Serialize(SimJsonPresentRecv __data) {
			return SerializeJsonData(__data).ToString(true,true);
		}
		//========================================================
		//DeserializeJsonReader
		//========================================================
		/**
		 *	JSONをデシリアライズする
		 *	
		 *	@param __reader jsonのパース済の状態
		 */
		public static SimJsonPresentRecv DeserializeJsonReader(SysJsonReader __reader) {
			var dat = new SimJsonPresentRecv();
			// Each pass reads one key token and then its value. Skipping ObjectBegin lets this
			// work whether or not the opening token was already consumed, and ObjectEnd or End_
			// ends the object. Keys may come in any order, a repeated key keeps its last value,
			// and a missing key leaves the field as the new object had it.
			while(true) {
				var token = __reader.GetToken();
				if(token.type==SysJsonToken.Type.ObjectBegin) continue;
				if(token.type==SysJsonToken.Type.ObjectEnd) break;
				if(token.type==SysJsonToken.Type.End_) break;
				switch(token.GetString()) {
				case "res":
					// GetLong is narrowed with a plain cast, so in the default unchecked context
					// an out-of-range value keeps only its low 32 bits: 4294967297 becomes 1.
					dat.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					dat.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					dat.stat = (int)__reader.GetToken().GetLong();
					break;
				case "list":
					var __s18ce = new List<SimJsonPresentData>();
					// Array delimiters are skipped or end the loop. Any other token starts an
					// element and is consumed here, and the nested deserializer reads that element
					// from the following tokens. An empty array gives a zero-length result.
					while(true) {
						var __tkn18ce = __reader.GetToken();
						if(__tkn18ce.type==SysJsonToken.Type.ArrayBegin) continue;
						if(__tkn18ce.type==SysJsonToken.Type.ArrayEnd) break;
						if(__tkn18ce.type==SysJsonToken.Type.End_) break;
						__s18ce.Add(SimJsonPresentDataSerializer.DeserializeJsonReader(__reader));
					}
					dat.list = __s18ce.ToArray();
					break;
				case "itemNum":
					dat.itemNum = (int)__reader.GetToken().GetLong();
					break;
				case "page":
					dat.page = (int)__reader.GetToken().GetLong();
					break;
				case "pageMax":
					dat.pageMax = (int)__reader.GetToken().GetLong();
					break;
				case "cp":
					dat.cp = (int)__reader.GetToken().GetLong();
					break;
				case "recvNum":
					dat.recvNum = (int)__reader.GetToken().GetLong();
					break;
				case "faceList":
					var __s4000 = new List<SimJsonPrizeData>();
					while(true) {
						var __tkn4000 = __reader.GetToken();
						if(__tkn4000.type==SysJsonToken.Type.ArrayBegin) continue;
						if(__tkn4000.type==SysJsonToken.Type.ArrayEnd) break;
						if(__tkn4000.type==SysJsonToken.Type.End_) break;
						__s4000.Add(SimJsonPrizeDataSerializer.DeserializeJsonReader(__reader));
					}
					dat.faceList = __s4000.ToArray();
					break;
				default:
					// Keys not matched above go to SysJsonUtil.CheckOptionParams with this type's
					// name and the reader, after which the loop reads the next key.
					SysJsonUtil.CheckOptionParams("SimJsonPresentRecv",token.GetString(),__reader);
					break;
				}
			}
			return dat;
		}
		//========================================================
		//SerializeJsonData
		//========================================================
		/**
		 *	SimJsonPresentRecvのシリアライズ用
		 *	
		 *	@param __data シリアライズするデータ
		 */
		public static SysJsonData SerializeJsonData(SimJsonPresentRecv __data) {
			var __serializeedData__ = SysJsonData.CreateDictionary();
			__serializeedData__["res"] = (SysJsonData)((long)__data.res);
			__serializeedData__["msg"] = (SysJsonData)(__data.msg);
			__serializeedData__["stat"] = (SysJsonData)((long)__data.stat);
			// Each element is rendered to a string by SimJsonPresentDataSerializer.Serialize, and
			// that string is converted to SysJsonData before being appended under the list key.
			// faceList is built the same way with the prize serializer.
			foreach(var __value18ce in __data.list) {
				__serializeedData__["list"].Add((SysJsonData)SimJsonPresentDataSerializer.Serialize(__value18ce));
			}
			__serializeedData__["itemNum"] = (SysJsonData)((long)__data.itemNum);
			__serializeedData__["page"] = (SysJsonData)((long)__data.page);
			__serializeedData__["pageMax"] = (SysJsonData)((long)__data.pageMax);
			__serializeedData__["cp"] = (SysJsonData)((long)__data.cp);
			__serializeedData__["recvNum"] = (SysJsonData)((long)__data.recvNum);
			foreach(var __value4000 in __data.faceList) {
				__serializeedData__["faceList"].Add((SysJsonData)SimJsonPrizeDataSerializer.Serialize(__value4000));
			}
			return __serializeedData__;
		}
	}
	#endregion
}
