/*
 * Converts the competition history between SimJsonCompeBattleHistory and DRAROTEC JSON. It carries
 * no res, msg or stat, only two arrays: battleHistory, read through
 * SimJsonCompeBattleRecordSerializer, and rankingHistory, read through
 * SimJsonCompeRankingRecordSerializer. DeserializeJsonReader fills both from a SysJsonReader,
 * SerializeJsonData writes them into a dictionary node, and Serialize renders that node as text.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Simulation
{
	/// <summary>
	/// シリアライズ/デシリアライズ
	/// </summary>
	public class SimJsonCompeBattleHistorySerializer
	{
		static private Dictionary<string, int> dict__ = null;
		public SimJsonCompeBattleHistorySerializer () {}

		/// <summary>
		/// シリアライズ
		/// </summary>
		static public string Serialize(SimJsonCompeBattleHistory __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		static public SimJsonCompeBattleHistory DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonCompeBattleHistory();
			// Each pass takes a key, and the only keys handled here are the two arrays, so any
			// other key goes to CheckOptionParams. None ends reading early.
			while(true) {
				var __token = __reader.GetToken();
				if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd) {
					break;
				}
				if(__token.type == DRAROTEC.SysJsonToken.Type.None) {
					break;
				}
				switch(__token.GetString()) {
				case "battleHistory":
				{
					var list__=new List<SimJsonCompeBattleRecord>();
					// Each token other than ArrayBegin starts one record, which the record
					// deserializer reads, and ArrayEnd or None ends the list. For example, two
					// records give battleHistory a length of 2.
					while(true) {
						var __tok=__reader.GetToken();
						if(__tok.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						if(__tok.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(__tok.type == DRAROTEC.SysJsonToken.Type.None) {
							break;
						}
						list__.Add( SimJsonCompeBattleRecordSerializer.DeserializeJsonReader(__reader) );
					}
					data.battleHistory = list__.ToArray();
				}
					break;
				case "rankingHistory":
				{
					var list__=new List<SimJsonCompeRankingRecord>();
					while(true) {
						var __tok=__reader.GetToken();
						if(__tok.type == DRAROTEC.SysJsonToken.Type.ArrayBegin) {
							continue;
						}
						if(__tok.type == DRAROTEC.SysJsonToken.Type.ArrayEnd) {
							break;
						}
						if(__tok.type == DRAROTEC.SysJsonToken.Type.None) {
							break;
						}
						list__.Add( SimJsonCompeRankingRecordSerializer.DeserializeJsonReader(__reader) );
					}
					data.rankingHistory = list__.ToArray();
				}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeBattleHistory", __token.GetString(), __reader);
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Convert to json-data.
		/// </summary>
		static public DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeBattleHistory __data)
		{
			var jsonData = DRAROTEC.SysJsonData.CreateDictionary();
			// Each record is added as the string its Serialize returns. Empty arrays leave their
			// keys untouched here.
			foreach(var d in __data.battleHistory) {
				jsonData[ "battleHistory" ].Add( SimJsonCompeBattleRecordSerializer.Serialize(d) );
			}
			foreach(var d in __data.rankingHistory) {
				jsonData[ "rankingHistory" ].Add( SimJsonCompeRankingRecordSerializer.Serialize(d) );
			}
			return jsonData;
		}
	} // SimJsonCompeBattleHistory
	
} // Simulation
