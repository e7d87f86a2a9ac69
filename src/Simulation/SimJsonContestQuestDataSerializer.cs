/*
 * Maps a contest quest record to and from JSON. The qualify field is a nested object, so both
 * directions delegate it to SimJsonQuestQualifyDataSerializer, while questId and message are
 * handled inline.
 */
using System;

namespace Simulation
{
/// <summary>
/// Channel SimSeq JsonSerializer
/// </summary>
public class SimJsonContestQuestDataSerializer
{
	/// <summary>
	/// Serialize: SimJsonContestQuestData -> json text
	/// </summary>
	public static string Serialize(SimJsonContestQuestData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// DeserializeJsonReader: json text -> SimJsonContestQuestData
	/// </summary>
	public static SimJsonContestQuestData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonContestQuestData __result = new SimJsonContestQuestData();
		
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
				case "qualify":
					// The nested reader gets the same reader without a value token being consumed
					// first. It skips the opening brace itself and stops at its closing brace,
					// leaving this loop positioned at the next key.
					__result.qualify = SimJsonQuestQualifyDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "message":
					__result.message = __reader.GetToken().GetString();
					break;
				default:
					// Keys other than the three known ones are passed, with this type's name and
					// the reader, to SysJsonUtil.CheckOptionParams. A missing key simply leaves
					// the field's initial value, such as an empty message.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonContestQuestData", __token.GetString(), __reader);
					break;
				}
			}
		}
		
		return __result;
	}
	
	/// <summary>
	/// SerializeJsonData: SimJsonContestQuestData -> DRAROTEC.SysJsonData
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonContestQuestData __data)
	{
		DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
		
		// questId
		__result["questId"] = __data.questId;
		// qualify
		__result["qualify"] = SimJsonQuestQualifyDataSerializer.Serialize(__data.qualify);
		// message
		__result["message"] = __data.message;
		
		return __result;
	}
}
}
