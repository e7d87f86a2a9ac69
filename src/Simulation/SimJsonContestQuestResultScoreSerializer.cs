/*
 * Reads and writes a single row of a quest result's score breakdown: name and param as strings,
 * score and iconId as numbers. SimJsonContestQuestResultDataSerializer calls it once per element
 * of the normal array.
 */
using System;

namespace Simulation
{
/// <summary>
/// Channel SimSeq JsonSerializer
/// </summary>
public class SimJsonContestQuestResultScoreSerializer
{
	/// <summary>
	/// Serialize: SimJsonContestQuestResultScore -> json text
	/// </summary>
	public static string Serialize(SimJsonContestQuestResultScore __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// DeserializeJsonReader: json text -> SimJsonContestQuestResultScore
	/// </summary>
	public static SimJsonContestQuestResultScore DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonContestQuestResultScore __result = new SimJsonContestQuestResultScore();
		
		// The loop runs until this row's closing brace, so when called from the array reader it
		// returns right after one element and hands control back for the next.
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
				case "name":
					__result.name = __reader.GetToken().GetString();
					break;
				case "param":
					__result.param = __reader.GetToken().GetString();
					break;
				case "score":
					__result.score = (int)__reader.GetToken().GetLong();
					break;
				case "iconId":
					// A missing iconId leaves 0, the value the data class documents for an unset
					// icon.
					__result.iconId = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Unknown keys go to SysJsonUtil.CheckOptionParams along with the reader and
					// this type's name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonContestQuestResultScore", __token.GetString(), __reader);
					break;
				}
			}
		}
		
		return __result;
	}
	
	/// <summary>
	/// SerializeJsonData: SimJsonContestQuestResultScore -> DRAROTEC.SysJsonData
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonContestQuestResultScore __data)
	{
		DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
		
		// name
		__result["name"] = __data.name;
		// param
		__result["param"] = __data.param;
		// score
		__result["score"] = __data.score;
		// iconId
		__result["iconId"] = __data.iconId;
		
		return __result;
	}
}
}
