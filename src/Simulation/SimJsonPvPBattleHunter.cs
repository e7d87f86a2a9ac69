/*
 * Holds a PvP battle-hunter reply and converts it to and from SysJson form. The reply has a result
 * code, message, status, an array of SimJsonPvPBattleHunterData, searchGold and questId. Array
 * elements are read one by one through SimJsonPvPBattleHunterDataSerializer on the shared reader
 * and written back through that serializer's SerializeJsonData. SimSeqDummyServerPvPBattleHunter
 * completes with a default instance of this type.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
	public class SimJsonPvPBattleHunter {
		public int res;
		public string msg = string.Empty;
		public int stat;
		/// <summary>
		/// Starts as a zero-length array, so SerializeJsonData can iterate it even when the reply
		/// had no battleHunterData key.
		/// </summary>
		public SimJsonPvPBattleHunterData[] battleHunterData = new SimJsonPvPBattleHunterData[0];
		public int searchGold;
		public int questId;

		public SimJsonPvPBattleHunter() {
		}
	}
	#region Serializer
	public class SimJsonPvPBattleHunterSerializer {
		//========================================================
		//Serialize
		//========================================================
		/**
		 *	JSONにシリアライズする
		 *	
		 *	@param __data シリアライズするデータ
		 */
		public static string Serialize(SimJsonPvPBattleHunter __data) {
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
		public static SimJsonPvPBattleHunter DeserializeJsonReader(SysJsonReader __reader) {
			var dat = new SimJsonPvPBattleHunter();
			while(true) {
				var token = __reader.GetToken();
				if(token.type==SysJsonToken.Type.ObjectBegin) continue;
				if(token.type==SysJsonToken.Type.ObjectEnd) break;
				if(token.type==SysJsonToken.Type.End_) break;
				switch(token.GetString()) {
				case "res":
					dat.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					dat.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					dat.stat = (int)__reader.GetToken().GetLong();
					break;
				case "battleHunterData":
					var __s5184 = new List<SimJsonPvPBattleHunterData>();
					// Tokens are read until ArrayEnd or End_. Each other token marks the start of
					// an element, and the nested deserializer reads that element from the next
					// token on. Elements keep their input order in the resulting array.
					while(true) {
						var __tkn5184 = __reader.GetToken();
						if(__tkn5184.type==SysJsonToken.Type.ArrayBegin) continue;
						if(__tkn5184.type==SysJsonToken.Type.ArrayEnd) break;
						if(__tkn5184.type==SysJsonToken.Type.End_) break;
						__s5184.Add(SimJsonPvPBattleHunterDataSerializer.DeserializeJsonReader(__reader));
					}
					dat.battleHunterData = __s5184.ToArray();
					break;
				case "searchGold":
					dat.searchGold = (int)__reader.GetToken().GetLong();
					break;
				case "questId":
					dat.questId = (int)__reader.GetToken().GetLong();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonPvPBattleHunter",token.GetString(),__reader);
					break;
				}
			}
			return dat;
		}
		//========================================================
		//SerializeJsonData
		//========================================================
		/**
		 *	SimJsonPvPBattleHunterのシリアライズ用
		 *	
		 *	@param __data シリアライズするデータ
		 */
		public static SysJsonData SerializeJsonData(SimJsonPvPBattleHunter __data) {
			var __serializeedData__ = SysJsonData.CreateDictionary();
			__serializeedData__["res"] = (SysJsonData)((long)__data.res);
			__serializeedData__["msg"] = (SysJsonData)(__data.msg);
			__serializeedData__["stat"] = (SysJsonData)((long)__data.stat);
			foreach(var __value5184 in __data.battleHunterData) {
				// Each element's SysJsonData comes directly from SerializeJsonData with no
				// intermediate text. This differs from the string path used for nested values in
				// the other serializers here.
				__serializeedData__["battleHunterData"].Add(SimJsonPvPBattleHunterDataSerializer.SerializeJsonData(__value5184));
			}
			__serializeedData__["searchGold"] = (SysJsonData)((long)__data.searchGold);
			__serializeedData__["questId"] = (SysJsonData)((long)__data.questId);
			return __serializeedData__;
		}
	}
	#endregion
}
