/*
 * Converts a contest reward notice between object and JSON form: icon, title, detail text and the
 * reward contents. The reward contents are delegated to SimJsonMultiRewardDataSerializer in both
 * directions.
 */
using System;

namespace Simulation
{
/// <summary>
/// Channel SimSeq JsonSerializer
/// </summary>
public class SimJsonContestRewardDataSerializer
{
	/// <summary>
	/// Serialize: SimJsonContestRewardData -> json text
	/// </summary>
	public static string Serialize(SimJsonContestRewardData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	/// <summary>
	/// DeserializeJsonReader: json text -> SimJsonContestRewardData
	/// </summary>
	public static SimJsonContestRewardData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonContestRewardData __result = new SimJsonContestRewardData();
		
		// Key and value tokens are read in pairs until this object's closing brace or the end of
		// input; missing keys leave empty strings, 0 or a fresh reward object.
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
				case "iconId":
					__result.iconId = (int)__reader.GetToken().GetLong();
					break;
				case "title":
					__result.title = __reader.GetToken().GetString();
					break;
				case "detail":
					__result.detail = __reader.GetToken().GetString();
					break;
				case "reward":
					// The nested reader is given the reader at the nested object's opening brace
					// and returns after its closing brace, so this loop picks up at the next key.
					__result.reward = SimJsonMultiRewardDataSerializer.DeserializeJsonReader(__reader);
					break;
				default:
					// Unknown keys go to SysJsonUtil.CheckOptionParams with this type's name.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonContestRewardData", __token.GetString(), __reader);
					break;
				}
			}
		}
		
		return __result;
	}
	
	/// <summary>
	/// SerializeJsonData: SimJsonContestRewardData -> DRAROTEC.SysJsonData
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonContestRewardData __data)
	{
		DRAROTEC.SysJsonData __result = DRAROTEC.SysJsonData.CreateDictionary();
		
		// iconId
		__result["iconId"] = __data.iconId;
		// title
		__result["title"] = __data.title;
		// detail
		__result["detail"] = __data.detail;
		// reward
		__result["reward"] = SimJsonMultiRewardDataSerializer.Serialize(__data.reward);
		
		return __result;
	}
}
}
