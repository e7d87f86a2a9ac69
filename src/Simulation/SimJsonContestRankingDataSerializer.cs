/*
 * Converts one entry of a contest ranking list between object and JSON form.
 * SimJsonContestRankingSerializer calls it for every element of its ranking array in both
 * directions. Missing keys keep the data class defaults, so guildId and guildLv stay 0 for an
 * entry without a guild.
 */
using System;

namespace Simulation
{
/// <summary>
/// Channel SimSeq JsonSerializer
/// </summary>
public class SimJsonContestRankingDataSerializer
{
	/// <summary>
	/// Serialize: SimJsonContestRankingData -> json text
	/// </summary>
	public static string Serialize(SimJsonContestRankingData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// DeserializeJsonReader: json text -> SimJsonContestRankingData
	/// </summary>
	public static SimJsonContestRankingData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonContestRankingData __result = new SimJsonContestRankingData();
		
		// Tokens alternate key then value. ObjectBegin is skipped, so the method works whether or
		// not the caller already consumed the opening brace.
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
				case "userId":
					__result.userId = (int)__reader.GetToken().GetLong();
					break;
				case "name":
					__result.name = __reader.GetToken().GetString();
					break;
				case "guildId":
					__result.guildId = (int)__reader.GetToken().GetLong();
					break;
				case "guildLv":
					__result.guildLv = (int)__reader.GetToken().GetLong();
					break;
				case "rank":
					__result.rank = (int)__reader.GetToken().GetLong();
					break;
				case "score":
					// Like every integer here, score arrives as a long and is narrowed to int by
					// an explicit cast.
					__result.score = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonContestRankingData", __token.GetString(), __reader);
					break;
				}
			}
		}
		
		return __result;
	}
	
	/// <summary>
	/// SerializeJsonData: SimJsonContestRankingData -> DRAROTEC.SysJsonData
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonContestRankingData __data)
	{
		// Writes the same six keys that DeserializeJsonReader recognises.
		DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
		
		// userId
		__result["userId"] = __data.userId;
		// name
		__result["name"] = __data.name;
		// guildId
		__result["guildId"] = __data.guildId;
		// guildLv
		__result["guildLv"] = __data.guildLv;
		// rank
		__result["rank"] = __data.rank;
		// score
		__result["score"] = __data.score;
		
		return __result;
	}
}
}
