/*
 * Converts a guild ranking entry between its object form and JSON. Serialize builds a SysJsonData
 * dictionary through SerializeJsonData and renders it as text. DeserializeJsonReader pulls tokens
 * from a SysJsonReader and fills a fresh object key by key. Both directions use the same six keys,
 * so text written by one is understood by the other.
 */
using System;

namespace Simulation
{
/// <summary>
/// Channel SimSeq JsonSerializer
/// </summary>
public class SimJsonContestGuildRankingDataSerializer
{
	/// <summary>
	/// Serialize: SimJsonContestGuildRankingData -> json text
	/// </summary>
	public static string Serialize(SimJsonContestGuildRankingData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// DeserializeJsonReader: json text -> SimJsonContestGuildRankingData
	/// </summary>
	public static SimJsonContestGuildRankingData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonContestGuildRankingData __result = new SimJsonContestGuildRankingData();
		
		// Each pass reads one key token and then, inside the switch, its value token. The loop
		// ends at the object's closing brace or at the end of input, so a truncated text returns
		// whatever fields were read so far.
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
				case "guildId":
					// The value is read as a long and cast to int; in the default unchecked
					// context only the low 32 bits survive, so 4294967297 becomes 1.
					__result.guildId = (int)__reader.GetToken().GetLong();
					break;
				case "name":
					__result.name = __reader.GetToken().GetString();
					break;
				case "guildLv":
					__result.guildLv = (int)__reader.GetToken().GetLong();
					break;
				case "guildLeaderId":
					__result.guildLeaderId = (int)__reader.GetToken().GetLong();
					break;
				case "rank":
					__result.rank = (int)__reader.GetToken().GetLong();
					break;
				case "score":
					__result.score = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonContestGuildRankingData", __token.GetString(), __reader);
					break;
				}
			}
		}
		
		return __result;
	}
	
	/// <summary>
	/// SerializeJsonData: SimJsonContestGuildRankingData -> DRAROTEC.SysJsonData
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonContestGuildRankingData __data)
	{
		DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
		
		// guildId
		__result["guildId"] = __data.guildId;
		// name
		__result["name"] = __data.name;
		// guildLv
		__result["guildLv"] = __data.guildLv;
		// guildLeaderId
		__result["guildLeaderId"] = __data.guildLeaderId;
		// rank
		__result["rank"] = __data.rank;
		// score
		__result["score"] = __data.score;
		
		return __result;
	}
}
}
