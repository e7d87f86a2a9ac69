/*
 * Holds one prize record of five int fields and one string, and converts it to and from SysJson
 * form. DeserializeJsonReader reads key and value token pairs into a new SimJsonPrizeData until
 * ObjectEnd or End_. SerializeJsonData writes all six fields into a dictionary, which Serialize
 * turns into text.
 */
using System;
using DRAROTEC;

namespace Simulation {
	public class SimJsonPrizeData {
		public int type;
		
		public int id;
		
		public int val;
		
		public int param1;
		
		public int param2;
		
		/// <summary>
		/// Starts as an empty string, so a record whose JSON lacks paramStr1 still serializes a
		/// string here.
		/// </summary>
		public string paramStr1 = string.Empty;

		public SimJsonPrizeData() {
		}
	}
	#region Serializer
	public class SimJsonPrizeDataSerializer {
		//========================================================
		//Serialize
		//========================================================
		/**
		 *	JSONにシリアライズする
		 *	
		 *	@param __data シリアライズするデータ
		 */
		public static string Serialize(SimJsonPrizeData __data) {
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
		public static SimJsonPrizeData DeserializeJsonReader(SysJsonReader __reader) {
			var dat = new SimJsonPrizeData();
			// ObjectBegin is skipped rather than required, so this reads correctly both before and
			// after the element's opening token has been taken, as happens when it is called from
			// an array loop.
			while(true) {
				var token = __reader.GetToken();
				if(token.type==SysJsonToken.Type.ObjectBegin) continue;
				if(token.type==SysJsonToken.Type.ObjectEnd) break;
				if(token.type==SysJsonToken.Type.End_) break;
				switch(token.GetString()) {
				case "type":
					// Every int field here is cut from GetLong by an unchecked cast, so 2147483648
					// would become -2147483648.
					dat.type = (int)__reader.GetToken().GetLong();
					break;
				case "id":
					dat.id = (int)__reader.GetToken().GetLong();
					break;
				case "val":
					dat.val = (int)__reader.GetToken().GetLong();
					break;
				case "param1":
					dat.param1 = (int)__reader.GetToken().GetLong();
					break;
				case "param2":
					dat.param2 = (int)__reader.GetToken().GetLong();
					break;
				case "paramStr1":
					dat.paramStr1 = __reader.GetToken().GetString();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonPrizeData",token.GetString(),__reader);
					break;
				}
			}
			return dat;
		}
		//========================================================
		//SerializeJsonData
		//========================================================
		/**
		 *	SimJsonPrizeDataのシリアライズ用
		 *	
		 *	@param __data シリアライズするデータ
		 */
		public static SysJsonData SerializeJsonData(SimJsonPrizeData __data) {
			var __serializeedData__ = SysJsonData.CreateDictionary();
			__serializeedData__["type"] = (SysJsonData)((long)__data.type);
			__serializeedData__["id"] = (SysJsonData)((long)__data.id);
			__serializeedData__["val"] = (SysJsonData)((long)__data.val);
			__serializeedData__["param1"] = (SysJsonData)((long)__data.param1);
			__serializeedData__["param2"] = (SysJsonData)((long)__data.param2);
			__serializeedData__["paramStr1"] = (SysJsonData)(__data.paramStr1);
			return __serializeedData__;
		}
	}
	#endregion
}
