/*
 * Converts a finished contest's summary between object and JSON form: title, time window, score,
 * position and reward. The reward object is delegated to SimJsonGvGRewardDataSerializer in both
 * directions.
 */
using System;

namespace Simulation
{
/// <summary>
/// Channel SimSeq JsonSerializer
/// </summary>
public class SimJsonContestResultDataSerializer
{
	/// <summary>
	/// Serialize: SimJsonContestResultData -> json text
	/// </summary>
	public static string Serialize(SimJsonContestResultData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// DeserializeJsonReader: json text -> SimJsonContestResultData
	/// </summary>
	public static SimJsonContestResultData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonContestResultData __result = new SimJsonContestResultData();
		
		// The loop reads a key and then its value until this object's closing brace or the end of
		// input, filling a fresh object whose unread fields keep their defaults.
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
				case "title":
					__result.title = __reader.GetToken().GetString();
					break;
				case "startTime":
					// startTime and endTime are stored as long, so unlike the other numbers they
					// are taken from GetLong without narrowing.
					__result.startTime = __reader.GetToken().GetLong();
					break;
				case "endTime":
					__result.endTime = __reader.GetToken().GetLong();
					break;
				case "score":
					__result.score = (int)__reader.GetToken().GetLong();
					break;
				case "ranking":
					// ranking is narrowed to int like score; in the default unchecked context, a
					// value above int range keeps only its low 32 bits.
					__result.ranking = (int)__reader.GetToken().GetLong();
					break;
				case "reward":
					// The reward reader consumes the nested object from its opening to its closing
					// brace, so the next token seen here is the following key.
					__result.reward = SimJsonGvGRewardDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "rewardText":
					__result.rewardText = __reader.GetToken().GetString();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonContestResultData", __token.GetString(), __reader);
					break;
				}
			}
		}
		
		return __result;
	}
	
	/// <summary>
	/// SerializeJsonData: SimJsonContestResultData -> DRAROTEC.SysJsonData
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonContestResultData __data)
	{
		DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
		
		// title
		__result["title"] = __data.title;
		// startTime
		__result["startTime"] = __data.startTime;
		// endTime
		__result["endTime"] = __data.endTime;
		// score
		__result["score"] = __data.score;
		// ranking
		__result["ranking"] = __data.ranking;
		// reward
		__result["reward"] = SimJsonGvGRewardDataSerializer.Serialize(__data.reward);
		// rewardText
		__result["rewardText"] = __data.rewardText;
		
		return __result;
	}
}
}
