/*
 * Converts SimJsonNormalMissionItemData to and from the DRAROTEC JSON types. DeserializeJsonReader
 * loops over key tokens from a SysJsonReader. It reads each scalar value with one more token and
 * delegates the reward object to SimJsonRewardDataSerializer on the same reader. The loop stops at
 * an object end or an invalid token. It also skips an object-begin token, so it works whether or
 * not the caller already consumed the opening brace. SerializeJsonData copies every field into a
 * dictionary node, and Serialize renders that node as text.
 */
namespace Simulation
{
// -------------------------------------------------------------------------
//	SimJsonNormalMissionItemDataSerializer
// -------------------------------------------------------------------------
public class SimJsonNormalMissionItemDataSerializer
{
	private static System.Collections.Generic.Dictionary<string,int> __nameToTag = null;
	
	public SimJsonNormalMissionItemDataSerializer()
	{
	}
	
	// This function can be called if the standard serializing call cannot be called due to lack of AOT.
	public static string Serialize(SimJsonNormalMissionItemData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	// [Serialize] Read from SysJsonReader and set up all the tags of this data.
	public static SimJsonNormalMissionItemData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonNormalMissionItemData __data = new SimJsonNormalMissionItemData();
		
		while(true)
		{
			DRAROTEC.SysJsonToken __t = __reader.GetToken();
			if(__t.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
			{
				continue;
			}
			if(__t.type == DRAROTEC.SysJsonToken.Type.ObjectEnd || __t.type == DRAROTEC.SysJsonToken.Type.Invalid)
			{
				break;
			}
			
			// Matching is by key name, so input order does not matter, and a repeated key
			// overwrites the earlier value. For input {"missionId":5} the result has missionId 5,
			// title and content empty, both flags false and every other integer 0.
			switch(__t.GetString()){
				case "missionId":
					// Integer values are read as long and narrowed to int by the cast.
					__data.missionId = (int)__reader.GetToken().GetLong();
					break;
				case "isClear":
					// isClear and isGet are read with GetBool rather than as numbers.
					__data.isClear = __reader.GetToken().GetBool();
					break;
				case "isGet":
					__data.isGet = __reader.GetToken().GetBool();
					break;
				case "title":
					__data.title = __reader.GetToken().GetString();
					break;
				case "category":
					__data.category = (int)__reader.GetToken().GetLong();
					break;
				case "reward":
					// No token is read here. The reward value's tokens are left for
					// SimJsonRewardDataSerializer on the same reader, and this loop resumes with
					// whatever token follows what that serializer consumed.
					__data.reward = SimJsonRewardDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "progress":
					__data.progress = (int)__reader.GetToken().GetLong();
					break;
				case "progressBase":
					__data.progressBase = (int)__reader.GetToken().GetLong();
					break;
				case "content":
					__data.content = __reader.GetToken().GetString();
					break;
				case "transition":
					__data.transition = (int)__reader.GetToken().GetLong();
					break;
				case "transitionParam":
					__data.transitionParam = (int)__reader.GetToken().GetLong();
					break;
				case "rewardItemGroupId":
					__data.rewardItemGroupId = (int)__reader.GetToken().GetLong();
					break;
				case "rewardItemGroupNum":
					__data.rewardItemGroupNum = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonNormalMissionItemData", __t.GetString(), __reader);
					break;
			}
		}
		
		// A stream that ends without an object end still returns, because an invalid token also
		// ends the loop. Fields never reached keep their defaults.
		return __data;
	}
	
	// [Serialize] Setup SysJsonData from all the tags of this data.
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonNormalMissionItemData __data)
	{
		DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
		__json["missionId"] = __data.missionId;
		__json["isClear"] = __data.isClear;
		__json["isGet"] = __data.isGet;
		__json["title"] = __data.title;
		__json["category"] = __data.category;
		// The reward is stored as the output of SimJsonRewardDataSerializer.Serialize under the
		// reward key.
		__json["reward"] = SimJsonRewardDataSerializer.Serialize(__data.reward);
		__json["progress"] = __data.progress;
		__json["progressBase"] = __data.progressBase;
		__json["content"] = __data.content;
		__json["transition"] = __data.transition;
		__json["transitionParam"] = __data.transitionParam;
		__json["rewardItemGroupId"] = __data.rewardItemGroupId;
		__json["rewardItemGroupNum"] = __data.rewardItemGroupNum;
		return __json;
	}
}
}
