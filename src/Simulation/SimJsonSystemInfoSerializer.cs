/*
 * Converts SimJsonSystemInfo to and from JSON using the DRAROTEC JSON types. Serialize builds a
 * dictionary node with SerializeJsonData and turns it into text. DeserializeJsonReader pulls
 * tokens from a reader: each key token is followed by its value token, which the matching case
 * reads and stores on a new object.
 */
using System;
using System.Collections.Generic;

//=========================
// 設定
//=========================
namespace Simulation
{
public class SimJsonSystemInfoSerializer
{
	//=========================
	// Json
	//=========================
	private static Dictionary<string, int> keyIndexMap = new Dictionary<string, int>
	{
		{ "delayFrame", 0 },
		{ "realTime", 1 },
		{ "sp_delegation", 2 },
		{ "sp_frequency", 3 },
		{ "sp_range", 4 },
		{ "sp_threshold", 5 },
		{ "webviewWaitFrame", 6 },
		{ "noLocation", 7 }
	};

	/// <summary>
	/// Serialize
	/// </summary>
	public static string Serialize(SimJsonSystemInfo __data)
	{
		return SerializeJsonData(__data).ToString(true,true);
	}

	/// <summary>
	/// Deserialize
	/// </summary>
	public static SimJsonSystemInfo DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		// Starts from a default-constructed object, so any field absent from the JSON keeps its
		// constructor value.
		SimJsonSystemInfo __data = new SimJsonSystemInfo();
		// The loop ends only on ObjectEnd or StreamEnd; each pass consumes one key token, and a
		// known key also consumes its value token.
		while(true)
		{
			DRAROTEC.SysJsonToken __token = __reader.GetToken();
			switch(__token.type)
			{
				case DRAROTEC.SysJsonToken.Type.ObjectBegin:
				{
					// An ObjectBegin carries no key, so the loop moves straight to the next token.
					continue;
				}
				case DRAROTEC.SysJsonToken.Type.ObjectEnd:
				{
					return __data;
				}
				case DRAROTEC.SysJsonToken.Type.StreamEnd:
				{
					// A stream that ends early still returns the fields read so far instead of
					// failing.
					return __data;
				}
			}

			// Any token not handled above is taken as a key name.
			switch(__token.GetString())
			{
				case "delayFrame":
				{
					// Integer fields are read as long and narrowed to Int32.
					__data.delayFrame = (Int32)__reader.GetToken().GetLong();
					break;
				}
				case "realTime":
				{
					__data.realTime = __reader.GetToken().GetLong();
					break;
				}
				case "sp_delegation":
				{
					__data.sp_delegation = __reader.GetToken().GetBool();
					break;
				}
				case "sp_frequency":
				{
					__data.sp_frequency = (Int32)__reader.GetToken().GetLong();
					break;
				}
				case "sp_range":
				{
					__data.sp_range = (Int32)__reader.GetToken().GetLong();
					break;
				}
				case "sp_threshold":
				{
					__data.sp_threshold = (Int32)__reader.GetToken().GetLong();
					break;
				}
				case "webviewWaitFrame":
				{
					__data.webviewWaitFrame = (Int32)__reader.GetToken().GetLong();
					break;
				}
				case "noLocation":
				{
					__data.noLocation = __reader.GetToken().GetBool();
					break;
				}
				default:
				{
					// Unknown keys go to CheckOptionParams with the type name and the reader, and
					// no field is assigned.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonSystemInfo", __token.GetString(), __reader);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Serialize
	/// </summary>
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonSystemInfo __data)
	{
		// Writes the same eight key names the deserializer matches.
		DRAROTEC.SysJsonData __node = DRAROTEC.SysJsonData.CreateDictionary();
		__node["delayFrame"] = (DRAROTEC.SysJsonData)__data.delayFrame;
		__node["realTime"] = (DRAROTEC.SysJsonData)__data.realTime;
		__node["sp_delegation"] = (DRAROTEC.SysJsonData)__data.sp_delegation;
		__node["sp_frequency"] = (DRAROTEC.SysJsonData)__data.sp_frequency;
		__node["sp_range"] = (DRAROTEC.SysJsonData)__data.sp_range;
		__node["sp_threshold"] = (DRAROTEC.SysJsonData)__data.sp_threshold;
		__node["webviewWaitFrame"] = (DRAROTEC.SysJsonData)__data.webviewWaitFrame;
		__node["noLocation"] = (DRAROTEC.SysJsonData)__data.noLocation;
		return __node;
	}
}
}
