/*
 * Converts the whole contest ranking response between object and JSON form. The top level carries
 * the common res, msg and stat fields plus the player's own score and position. The leading player
 * goes through SimJsonPlayerDataSerializer and each ranking row through
 * SimJsonContestRankingDataSerializer. SimSeqHttpRequestContestRanking feeds server text into
 * DeserializeJsonReader and reads res, msg and stat back from the result.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{

/// <summary>
/// Channel SimSeq JsonSerializer
/// </summary>
public class SimJsonContestRankingSerializer
{
	/// <summary>
	/// Serialize: SimJsonContestRanking -> json text
	/// </summary>
	public static string Serialize(SimJsonContestRanking __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// DeserializeJsonReader: json text -> SimJsonContestRanking
	/// </summary>
	public static SimJsonContestRanking DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonContestRanking __result = new SimJsonContestRanking();
		
		while (true)
		{
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
			{
				continue;
			}
			else if(__token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
			{
				break;
			}
			else if(__token.type == DRAROTEC.SysJsonToken.Type.End)
			{
				break;
			}
			else
			{
				switch(__token.GetString())
				{
				case "res":
					__result.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					__result.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					__result.stat = (int)__reader.GetToken().GetLong();
					break;
				case "first":
					// first is a nested object, so no value token is read here; the player reader
					// takes the opening brace and stops at its closing brace.
					__result.first = SimJsonPlayerDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "firstScore":
					__result.firstScore = (int)__reader.GetToken().GetLong();
					break;
				case "playerScore":
					__result.playerScore = (int)__reader.GetToken().GetLong();
					break;
				case "playerRanking":
					// playerRanking is copied as sent. The data class documents -1 for a player
					// who did not take part, and nothing here changes that value.
					__result.playerRanking = (int)__reader.GetToken().GetLong();
					break;
				case "ranking":
				{
					// The rows collect in a List and become an array only at the closing bracket;
					// with no ranking key at all, the field keeps its initial empty array.
					List<SimJsonContestRankingData> __array = new List<SimJsonContestRankingData>();
					while (true)
					{
						DRAROTEC.SysJsonToken __elementToken = __reader.GetToken();
						if(__elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
						{
							continue;
						}
						else if(__elementToken.type == DRAROTEC.SysJsonToken.Type.ArrayEnd)
						{
							break;
						}
						else if(__elementToken.type == DRAROTEC.SysJsonToken.Type.End)
						{
							break;
						}
						else
						{
							// Each non-bracket token starts one row, which the row serializer
							// reads up to that row's closing brace; three row objects give a
							// three-element array.
							__array.Add(SimJsonContestRankingDataSerializer.DeserializeJsonReader(__reader));
						}
					}
					__result.ranking = __array.ToArray();
					break;
				}
				case "url":
					__result.url = __reader.GetToken().GetString();
					break;
				case "judgeMsg":
					__result.judgeMsg = __reader.GetToken().GetString();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonContestRanking", __token.GetString(), __reader);
					break;
				}
			}
		}
		
		return __result;
	}
	
	/// <summary>
	/// SerializeJsonData: SimJsonContestRanking -> DRAROTEC.SysJsonData
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonContestRanking __data)
	{
		DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
		
		// res
		__result["res"] = __data.res;
		// msg
		__result["msg"] = __data.msg;
		// stat
		__result["stat"] = __data.stat;
		// first
		__result["first"] = SimJsonPlayerDataSerializer.Serialize(__data.first);
		// firstScore
		__result["firstScore"] = __data.firstScore;
		// playerScore
		__result["playerScore"] = __data.playerScore;
		// playerRanking
		__result["playerRanking"] = __data.playerRanking;
		// ranking
		foreach(var __arrayElement in __data.ranking)
		{
		__result["ranking"].Add(SimJsonContestRankingDataSerializer.Serialize(__arrayElement));
		}
		// url
		__result["url"] = __data.url;
		// judgeMsg
		__result["judgeMsg"] = __data.judgeMsg;
		
		return __result;
	}
}
}
