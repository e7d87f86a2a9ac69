/*
 * Converts the solo-battle contest result response between object and JSON form. The common res,
 * msg and stat fields are handled inline, and the questResult object is delegated to
 * SimJsonContestQuestResultDataSerializer. SimSeqHttpRequestContestResultQuestSoloBattle
 * deserializes server text through this class.
 */
using System;

namespace Simulation
{
/// <summary>
/// Channel SimSeq JsonSerializer
/// </summary>
public class SimJsonContestResultQuestSoloBattleSerializer
{
	/// <summary>
	/// Serialize: SimJsonContestResultQuestSoloBattle -> json text
	/// </summary>
	public static string Serialize(SimJsonContestResultQuestSoloBattle __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// DeserializeJsonReader: json text -> SimJsonContestResultQuestSoloBattle
	/// </summary>
	public static SimJsonContestResultQuestSoloBattle DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonContestResultQuestSoloBattle __result = new SimJsonContestResultQuestSoloBattle();
		
		// Stops at the first closing brace or at the end of input. Braces inside questResult are
		// consumed by the nested reader, so they never reach this loop.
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
				case "questResult":
					// No value token is read first, because the nested reader takes the opening
					// brace itself.
					__result.questResult = SimJsonContestQuestResultDataSerializer.DeserializeJsonReader(__reader);
					break;
				default:
					// Unrecognised keys are passed, with this type's name and the reader, to
					// SysJsonUtil.CheckOptionParams.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonContestResultQuestSoloBattle", __token.GetString(), __reader);
					break;
				}
			}
		}
		
		return __result;
	}
	
	/// <summary>
	/// SerializeJsonData: SimJsonContestResultQuestSoloBattle -> DRAROTEC.SysJsonData
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonContestResultQuestSoloBattle __data)
	{
		DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
		
		// res
		__result["res"] = __data.res;
		// msg
		__result["msg"] = __data.msg;
		// stat
		__result["stat"] = __data.stat;
		// questResult
		__result["questResult"] = SimJsonContestQuestResultDataSerializer.Serialize(__data.questResult);
		
		return __result;
	}
}
}
