/*
 * Converts one competition battle record (date, order, rank, score) between
 * SimJsonCompeBattleRecord and DRAROTEC JSON. DeserializeJsonReader parses key/value tokens from a
 * SysJsonReader, SerializeJsonData builds a dictionary node, and Serialize renders that node as
 * text. SimJsonCompeBattleHistorySerializer calls it for each battleHistory element.
 */
using System;
using System.Collections.Generic;
using System.Text;
namespace Simulation
{
	/// <summary>
	/// シリアライズ/デシリアライズ
	/// </summary>
	public class SimJsonCompeBattleRecordSerializer
	{
		static private Dictionary<string, int> dict__ = null;
		public SimJsonCompeBattleRecordSerializer () {}

		/// <summary>
		/// シリアライズ
		/// </summary>
		static public string Serialize(SimJsonCompeBattleRecord __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// デシリアライズ
		/// </summary>
		static public SimJsonCompeBattleRecord DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonCompeBattleRecord();
			// The loop only skips ObjectBegin, so it reads the same whether or not that token was
			// already taken by the caller. It reads up to this record's ObjectEnd.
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
				case "date":
					data.date = __reader.GetToken().GetString();
					break;
				case "order":
					data.order = (int)__reader.GetToken().GetLong();
					break;
				case "rank":
					data.rank = __reader.GetToken().GetString();
					break;
				case "score":
					// order and score arrive as longs and are cast to int.
					data.score = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonCompeBattleRecord", __token.GetString(), __reader);
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Convert to json-data.
		/// </summary>
		static public DRAROTEC.SysJsonData SerializeJsonData(SimJsonCompeBattleRecord __data)
		{
			var jsonData = DRAROTEC.SysJsonData.CreateDictionary();
			// Keys are written in the order date, order, rank, score, with the two ints widened to
			// long.
			jsonData[ "date"  ] = __data.date;
			jsonData[ "order"  ] = (long)__data.order;
			jsonData[ "rank"  ] = __data.rank;
			jsonData[ "score"  ] = (long)__data.score;
			return jsonData;
		}
	} // SimJsonCompeBattleRecord
	
} // Simulation
