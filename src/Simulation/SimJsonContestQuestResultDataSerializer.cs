/*
 * Converts a contest quest result, including its list of score breakdown rows, between object and
 * JSON form. Scalars are read and written inline, while each element of normal goes through
 * SimJsonContestQuestResultScoreSerializer. On reading, the elements are gathered in a List and
 * turned into an array once the array closes.
 */
using System;
using System.Collections.Generic;

namespace Simulation
{

/// <summary>
/// Channel SimSeq JsonSerializer
/// </summary>
public class SimJsonContestQuestResultDataSerializer
{
	/// <summary>
	/// Serialize: SimJsonContestQuestResultData -> json text
	/// </summary>
	public static string Serialize(SimJsonContestQuestResultData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// DeserializeJsonReader: json text -> SimJsonContestQuestResultData
	/// </summary>
	public static SimJsonContestQuestResultData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonContestQuestResultData __result = new SimJsonContestQuestResultData();
		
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
				case "questId":
					__result.questId = (int)__reader.GetToken().GetLong();
					break;
				case "playerScore":
					__result.playerScore = (int)__reader.GetToken().GetLong();
					break;
				case "normal":
				{
					// Elements accumulate in a List because the count is not known until the
					// closing bracket; an empty JSON array yields a zero-length array, matching
					// the field's initial value.
					List<SimJsonContestQuestResultScore> __array = new List<SimJsonContestQuestResultScore>();
					while (true)
					{
						DRAROTEC.SysJsonToken __elementToken = __reader.GetToken();
						// The first token after the key is the opening bracket and is skipped; any
						// later token that is not a bracket or end marker is treated as the start
						// of one element.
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
							// The element reader continues from the reader's current position.
							// Because its loop skips ObjectBegin and stops at ObjectEnd, it
							// consumes one element's keys per call; for example, two objects
							// produce two entries.
							__array.Add(SimJsonContestQuestResultScoreSerializer.DeserializeJsonReader(__reader));
						}
					}
					__result.normal = __array.ToArray();
					break;
				}
				case "score":
					__result.score = (int)__reader.GetToken().GetLong();
					break;
				case "highscore":
					__result.highscore = (int)__reader.GetToken().GetLong();
					break;
				case "rewardMessage":
					__result.rewardMessage = __reader.GetToken().GetString();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonContestQuestResultData", __token.GetString(), __reader);
					break;
				}
			}
		}
		
		return __result;
	}
	
	/// <summary>
	/// SerializeJsonData: SimJsonContestQuestResultData -> DRAROTEC.SysJsonData
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonContestQuestResultData __data)
	{
		DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
		
		// questId
		__result["questId"] = __data.questId;
		// playerScore
		__result["playerScore"] = __data.playerScore;
		// normal
		foreach(var __arrayElement in __data.normal)
		{
		__result["normal"].Add(SimJsonContestQuestResultScoreSerializer.Serialize(__arrayElement));
		}
		// score
		__result["score"] = __data.score;
		// highscore
		__result["highscore"] = __data.highscore;
		// rewardMessage
		__result["rewardMessage"] = __data.rewardMessage;
		
		return __result;
	}
}
}
