/*
 * Holds one PvP attack record with an id, title, rival name, badge, rival rank, time and result.
 * It converts the record to and from SysJson form by reading key and value tokens into a new
 * instance and by writing each field into a dictionary that Serialize renders as text.
 */
using System;
using DRAROTEC;

namespace Simulation {
	public class SimJsonPvPAttackRecordData {
		/// <summary>
		/// id and time are long, so they are read from GetLong and written back without any
		/// narrowing and keep the full 64-bit range. badge and rivalRank are int and lose the high
		/// bits of values beyond the int range.
		/// </summary>
		public long id;
		
		public string title = string.Empty;
		
		public string rivalName = string.Empty;
		
		public int badge;
		
		public int rivalRank;
		
		public long time;
		
		public string result = string.Empty;

		public SimJsonPvPAttackRecordData() {
		}
	}
	#region Serializer
	public class SimJsonPvPAttackRecordDataSerializer {
		//========================================================
		//Serialize
		//========================================================
		/**
		 *	JSONにシリアライズする
		 *	
		 *	@param __data シリアライズするデータ
		 */
		public static string Serialize(SimJsonPvPAttackRecordData __data) {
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
		public static SimJsonPvPAttackRecordData DeserializeJsonReader(SysJsonReader __reader) {
			var dat = new SimJsonPvPAttackRecordData();
			// The loop stops at ObjectEnd or End_, so input that ends early still returns a record
			// holding the fields read up to that point, with the rest left at their initial
			// values.
			while(true) {
				var token = __reader.GetToken();
				if(token.type==SysJsonToken.Type.ObjectBegin) continue;
				if(token.type==SysJsonToken.Type.ObjectEnd) break;
				if(token.type==SysJsonToken.Type.End_) break;
				switch(token.GetString()) {
				case "id":
					dat.id = __reader.GetToken().GetLong();
					break;
				case "title":
					dat.title = __reader.GetToken().GetString();
					break;
				case "rivalName":
					dat.rivalName = __reader.GetToken().GetString();
					break;
				case "badge":
					dat.badge = (int)__reader.GetToken().GetLong();
					break;
				case "rivalRank":
					dat.rivalRank = (int)__reader.GetToken().GetLong();
					break;
				case "time":
					dat.time = __reader.GetToken().GetLong();
					break;
				case "result":
					dat.result = __reader.GetToken().GetString();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonPvPAttackRecordData",token.GetString(),__reader);
					break;
				}
			}
			return dat;
		}
		//========================================================
		//SerializeJsonData
		//========================================================
		/**
		 *	SimJsonPvPAttackRecordDataのシリアライズ用
		 *	
		 *	@param __data シリアライズするデータ
		 */
		public static SysJsonData SerializeJsonData(SimJsonPvPAttackRecordData __data) {
			var __serializeedData__ = SysJsonData.CreateDictionary();
			// id and time go straight into SysJsonData as long values. badge and rivalRank are
			// widened to long first, so every numeric key is written through the same long
			// conversion.
			__serializeedData__["id"] = (SysJsonData)(__data.id);
			__serializeedData__["title"] = (SysJsonData)(__data.title);
			__serializeedData__["rivalName"] = (SysJsonData)(__data.rivalName);
			__serializeedData__["badge"] = (SysJsonData)((long)__data.badge);
			__serializeedData__["rivalRank"] = (SysJsonData)((long)__data.rivalRank);
			__serializeedData__["time"] = (SysJsonData)(__data.time);
			__serializeedData__["result"] = (SysJsonData)(__data.result);
			return __serializeedData__;
		}
	}
	#endregion
}
