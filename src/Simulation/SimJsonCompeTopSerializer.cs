/*
 * Converts SimJsonCompeTop to and from the SysJsonReader and SysJsonData types.
 * DeserializeJsonReader reads tokens as key/value pairs. It reads scalar values directly and hands
 * nested objects and arrays to the matching per-type serializers, which carry on from the same
 * reader's current position. SerializeJsonData builds a dictionary in a fixed key order, nesting
 * the form each sub-serializer produces, and Serialize renders that tree as text. Keys the switch
 * does not know are passed to SysJsonUtil.CheckOptionParams.
 */
using System;
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonCompeTopSerializer
	{
		static Dictionary<string, int> fieldIndex;
		public static string Serialize(SimJsonCompeTop __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		public static SimJsonCompeTop DeserializeJsonReader(SysJsonReader __reader)
		{
			string key;
			SimJsonCompeTop data = new SimJsonCompeTop();
			// Each pass reads one token. ObjectBegin is skipped rather than required, so reading
			// works whether or not the opening token was already consumed. ObjectEnd or None ends
			// the loop, and any key never seen keeps the value SimJsonCompeTop's constructor gave
			// it.
			while (true) {
				SysJsonToken token = __reader.GetToken();
				if (token.type == SysJsonToken.Type.ObjectBegin) {
					continue;
				}
				if (token.type == SysJsonToken.Type.ObjectEnd) {
					break;
				}
				if (token.type == SysJsonToken.Type.None) {
					break;
				}

				// The key is taken from this token and its value by a second GetToken inside each
				// case, so keys and values are consumed strictly in pairs.
				key = token.GetString();
				switch (key) {
					case "res":
						data.res = (Int32) __reader.GetToken().GetLong();
						break;
					case "msg":
						data.msg = __reader.GetToken().GetString();
						break;
					case "stat":
						data.stat = (Int32) __reader.GetToken().GetLong();
						break;
					case "rankingReport": {
						List<SimJsonCompeRankingReport> val = new List<SimJsonCompeRankingReport>();
						while (true) {
							// For an object element, this read consumes its opening token before
							// the element serializer runs. An empty array ends on the first
							// ArrayEnd and yields a zero-length array.
							SysJsonToken jsonToken100 = __reader.GetToken();
							if (jsonToken100.type == SysJsonToken.Type.ArrayBegin) {
								continue;
							}
							if (jsonToken100.type == SysJsonToken.Type.ArrayEnd) {
								break;
							}
							if (jsonToken100.type == SysJsonToken.Type.None) {
								break;
							}
							val.Add(SimJsonCompeRankingReportSerializer.DeserializeJsonReader(__reader));
						}
						data.rankingReport = val.ToArray();
						break;
					}
					case "eventBegin":
						data.eventBegin = SimJsonCompeEventBeginSerializer.DeserializeJsonReader(__reader);
						break;
					case "battleHistory":
						data.battleHistory = SimJsonCompeBattleHistorySerializer.DeserializeJsonReader(__reader);
						break;
					case "eventInfo":
						data.eventInfo = SimJsonCompeEventInfoSerializer.DeserializeJsonReader(__reader);
						break;
					case "hunterRankInfo":
						data.hunterRankInfo = SimJsonCompeHunterRankInfoSerializer.DeserializeJsonReader(__reader);
						break;
					case "questData":
						data.questData = SimJsonQuestDataSerializer.DeserializeJsonReader(__reader);
						break;
					case "compeRuleData":
						data.compeRuleData = SimJsonCompeRuleDataSerializer.DeserializeJsonReader(__reader);
						break;
					default:{
						// The unmatched key is already consumed here, so its value is left for
						// CheckOptionParams to deal with through the reader.
						SysJsonUtil.CheckOptionParams("SimJsonCompeTop", token.GetString(), __reader);
						break;}
				}
			}
			return data;
		}
		public static SysJsonData SerializeJsonData(SimJsonCompeTop __data)
		{
			SysJsonData json = SysJsonData.CreateDictionary();
			json["res"] = (SysJsonData) __data.res;
			json["msg"] = (SysJsonData) __data.msg;
			json["stat"] = (SysJsonData) __data.stat;
			// A null rankingReport makes this foreach throw NullReferenceException. With zero
			// elements, nothing is added under the key.
			foreach (SimJsonCompeRankingReport val in __data.rankingReport) {
				json["rankingReport"].Add((SysJsonData) SimJsonCompeRankingReportSerializer.Serialize(val));
			}
			json["eventBegin"] = (SysJsonData) SimJsonCompeEventBeginSerializer.Serialize(__data.eventBegin);
			json["battleHistory"] = (SysJsonData) SimJsonCompeBattleHistorySerializer.Serialize(__data.battleHistory);
			json["eventInfo"] = (SysJsonData) SimJsonCompeEventInfoSerializer.Serialize(__data.eventInfo);
			json["hunterRankInfo"] = (SysJsonData) SimJsonCompeHunterRankInfoSerializer.Serialize(__data.hunterRankInfo);
			json["questData"] = (SysJsonData) SimJsonQuestDataSerializer.Serialize(__data.questData);
			json["compeRuleData"] = (SysJsonData) SimJsonCompeRuleDataSerializer.Serialize(__data.compeRuleData);
			return json;
		}
	}
}
