/*
 * Converts SimJsonCompeTotalRankList to and from the SysJsonReader and SysJsonData types. Reading
 * takes key/value token pairs and narrows integer values from GetLong to Int32. It fills both rank
 * lists by calling SimJsonCompeRankPlayerDataSerializer once per array element on the shared
 * reader. Writing emits a dictionary in a fixed key order, adding each list element under its key.
 * Unrecognized keys go to SysJsonUtil.CheckOptionParams with this type's name.
 */
using System;
using System.Text;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonCompeTotalRankListSerializer
	{
		static Dictionary<string, int> fieldIndex;
		public static string Serialize(SimJsonCompeTotalRankList __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}
		public static SimJsonCompeTotalRankList DeserializeJsonReader(SysJsonReader __reader)
		{
			string key;
			SimJsonCompeTotalRankList data = new SimJsonCompeTotalRankList();
			// The loop stops at ObjectEnd or a None token, and any ObjectBegin is skipped. Fields
			// absent from the input keep their initial values, such as the empty list arrays.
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
					case "point":
						data.point = (Int32) __reader.GetToken().GetLong();
						break;
					case "friendRank":
						data.friendRank = (Int32) __reader.GetToken().GetLong();
						break;
					case "friendNum":
						data.friendNum = (Int32) __reader.GetToken().GetLong();
						break;
					case "friendRankList": {
						List<SimJsonCompeRankPlayerData> val = new List<SimJsonCompeRankPlayerData>();
						// ArrayBegin is skipped, and ArrayEnd or None ends the list. Every other
						// token is consumed here, and the element is then read from the reader's
						// next position.
						while (true) {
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
							val.Add(SimJsonCompeRankPlayerDataSerializer.DeserializeJsonReader(__reader));
						}
						data.friendRankList = val.ToArray();
						break;
					}
					case "totalRank":
						data.totalRank = (Int32) __reader.GetToken().GetLong();
						break;
					case "totalRankList": {
						// Built the same way as friendRankList. Whatever this yields, even a
						// zero-length array from an empty JSON array, replaces the default array.
						List<SimJsonCompeRankPlayerData> val = new List<SimJsonCompeRankPlayerData>();
						while (true) {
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
							val.Add(SimJsonCompeRankPlayerDataSerializer.DeserializeJsonReader(__reader));
						}
						data.totalRankList = val.ToArray();
						break;
					}
					default:{
						// The key token is already consumed at this point, leaving its value for
						// CheckOptionParams to handle with the reader.
						SysJsonUtil.CheckOptionParams("SimJsonCompeTotalRankList", token.GetString(), __reader);
						break;}
				}
			}
			return data;
		}
		public static SysJsonData SerializeJsonData(SimJsonCompeTotalRankList __data)
		{
			SysJsonData json = SysJsonData.CreateDictionary();
			json["res"] = (SysJsonData) __data.res;
			json["msg"] = (SysJsonData) __data.msg;
			json["stat"] = (SysJsonData) __data.stat;
			json["point"] = (SysJsonData) __data.point;
			json["friendRank"] = (SysJsonData) __data.friendRank;
			json["friendNum"] = (SysJsonData) __data.friendNum;
			// Iterating the arrays means a null friendRankList or totalRankList throws
			// NullReferenceException. An empty array adds nothing under its key.
			foreach (SimJsonCompeRankPlayerData val in __data.friendRankList) {
				json["friendRankList"].Add((SysJsonData) SimJsonCompeRankPlayerDataSerializer.Serialize(val));
			}
			json["totalRank"] = (SysJsonData) __data.totalRank;
			foreach (SimJsonCompeRankPlayerData val in __data.totalRankList) {
				json["totalRankList"].Add((SysJsonData) SimJsonCompeRankPlayerDataSerializer.Serialize(val));
			}
			return json;
		}
	}
}
