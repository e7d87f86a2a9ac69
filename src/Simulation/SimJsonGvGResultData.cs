/*
 * Holds the outcome of one guild battle and converts it to and from JSON. The outcome covers the
 * win flag, times, scores, rank and point figures, point rates, promotion, scenario text and a
 * list of SimJsonGvGResultReward entries. The deserializer follows the same key-by-key token loop
 * as the other serializers, but ends it on an Error token rather than Unknown. SerializeJsonData
 * assigns fields straight into a dictionary and appends each reward as a nested dictionary.
 */
using System;
using System.Collections.Generic;


namespace Simulation
{
	public class SimJsonGvGResultData
	{
		/// <summary>
		/// Each field has an explicit initial value. A key missing from the JSON leaves false, 0 or
		/// an empty string, and reward stays a zero-length array.
		/// </summary>
		public bool isWin = false;
		public string title = string.Empty;
		public long startTime = 0L;
		public long endTime = 0L;
		public int rivalScore = 0;
		public string guildName = string.Empty;
		public string rivalName = string.Empty;
		public string rank = string.Empty;
		public string nextRrank = string.Empty;
		public int rankPoint = 0;
		public int rivalRankPoint = 0;
		public int rankPointGain = 0;
		public int nextRankPoint = 0;
		public int guildScore = 0;
		public float guildPointRate = 0;
		public int guildPoint = 0;
		public int playerScore = 0;
		public float playerPointRate = 0;
		public int playerPoint = 0;
		public SimJsonGvGResultReward[] reward = new SimJsonGvGResultReward[0];
		public string scenario = string.Empty;
		public int promote = 0;

	}

	
	// Serializer.
	public class SimJsonGvGResultDataSerializer
	{
		public static string Serialize(SimJsonGvGResultData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Skips an opening brace and ends at the closing brace or an Error token, returning what
		/// was read. Every other token is treated as a key, and its value is read with one more
		/// GetToken.
		/// </summary>
		public static SimJsonGvGResultData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			var data = new SimJsonGvGResultData();
			for (;;)
			{
				var tk = __reader.GetToken();
				if (tk.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				else if (tk.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				else if (tk.type == DRAROTEC.SysJsonToken.Type.Error)
				{
					break;
				}

				switch (tk.GetString())
				{
					case "isWin":
						data.isWin = __reader.GetToken().GetBool();
						break;
					case "title":
						data.title = __reader.GetToken().GetString();
						break;
					case "startTime":
						data.startTime = __reader.GetToken().GetLong();
						break;
					case "endTime":
						data.endTime = __reader.GetToken().GetLong();
						break;
					case "rivalScore":
						data.rivalScore = (int)__reader.GetToken().GetLong();
						break;
					case "guildName":
						data.guildName = __reader.GetToken().GetString();
						break;
					case "rivalName":
						data.rivalName = __reader.GetToken().GetString();
						break;
					case "rank":
						data.rank = __reader.GetToken().GetString();
						break;
					case "nextRrank":
						data.nextRrank = __reader.GetToken().GetString();
						break;
					case "rankPoint":
						data.rankPoint = (int)__reader.GetToken().GetLong();
						break;
					case "rivalRankPoint":
						data.rivalRankPoint = (int)__reader.GetToken().GetLong();
						break;
					case "rankPointGain":
						data.rankPointGain = (int)__reader.GetToken().GetLong();
						break;
					case "nextRankPoint":
						data.nextRankPoint = (int)__reader.GetToken().GetLong();
						break;
					case "guildScore":
						data.guildScore = (int)__reader.GetToken().GetLong();
						break;
					case "guildPointRate":
						// Both point rates arrive as double and are narrowed to float.
						data.guildPointRate = (float)__reader.GetToken().GetDouble();
						break;
					case "guildPoint":
						data.guildPoint = (int)__reader.GetToken().GetLong();
						break;
					case "playerScore":
						data.playerScore = (int)__reader.GetToken().GetLong();
						break;
					case "playerPointRate":
						data.playerPointRate = (float)__reader.GetToken().GetDouble();
						break;
					case "playerPoint":
						data.playerPoint = (int)__reader.GetToken().GetLong();
						break;
					case "reward":
						{
							// Elements are collected until the closing bracket or an Error token.
							// The token that opens an element is consumed here, and
							// SimJsonGvGResultRewardSerializer then reads that element's contents.
							var __list = new List<SimJsonGvGResultReward>();
							for (;;)
							{
								var elementToken = __reader.GetToken();
								if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
								{
									continue;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
								{
									break;
								}
								else if (elementToken.type == DRAROTEC.SysJsonToken.Type.Error)
								{
									break;
								}
								
								__list.Add(SimJsonGvGResultRewardSerializer.DeserializeJsonReader(__reader));
							}
							// An empty JSON array leaves a zero-length reward array, not null.
							data.reward = __list.ToArray();
						}
						break;
					case "scenario":
						data.scenario = __reader.GetToken().GetString();
						break;
					case "promote":
						data.promote = (int)__reader.GetToken().GetLong();
						break;
					default:
						// Keys not listed above go to DRAROTEC.SysJsonUtil.CheckOptionParams under
						// this type's name.
						DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGvGResultData", tk.GetString(), __reader);
						break;
				}
			}
			return data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonGvGResultData __data)
		{
			var result = DRAROTEC.SysJsonData.CreateDictionary();
			// Values are assigned without explicit casts, so each field type's conversion to
			// SysJsonData is applied implicitly; floats are passed as float rather than widened
			// first.
			result["isWin"] = __data.isWin;
			result["title"] = __data.title;
			result["startTime"] = __data.startTime;
			result["endTime"] = __data.endTime;
			result["rivalScore"] = __data.rivalScore;
			result["guildName"] = __data.guildName;
			result["rivalName"] = __data.rivalName;
			result["rank"] = __data.rank;
			result["nextRrank"] = __data.nextRrank;
			result["rankPoint"] = __data.rankPoint;
			result["rivalRankPoint"] = __data.rivalRankPoint;
			result["rankPointGain"] = __data.rankPointGain;
			result["nextRankPoint"] = __data.nextRankPoint;
			result["guildScore"] = __data.guildScore;
			result["guildPointRate"] = __data.guildPointRate;
			result["guildPoint"] = __data.guildPoint;
			result["playerScore"] = __data.playerScore;
			result["playerPointRate"] = __data.playerPointRate;
			result["playerPoint"] = __data.playerPoint;
			foreach (var __item in __data.reward)
			{
				// Each reward is added as the SysJsonData dictionary returned by
				// SerializeJsonData, not as text. An empty reward array writes nothing under
				// "reward".
				result["reward"].Add(SimJsonGvGResultRewardSerializer.SerializeJsonData(__item));
			}
			result["scenario"] = __data.scenario;
			result["promote"] = __data.promote;
			return result;
		}
 }
}
