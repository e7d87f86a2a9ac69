/*
 * Converts SimJsonNormalLoginBonusData to and from the DRAROTEC JSON types. DeserializeJsonReader
 * pulls tokens from one SysJsonReader, treating each as a key and reading its value with the next
 * token. It stops at an object end or an invalid token. Each element of the rewards array goes to
 * SimJsonLoginBonusRewardDataSerializer on the same reader. SerializeJsonData builds a dictionary
 * node from the fields, and Serialize renders that node as text.
 */
namespace Simulation
{
// -------------------------------------------------------------------------
//	SimJsonNormalLoginBonusDataSerializer
// -------------------------------------------------------------------------
public class SimJsonNormalLoginBonusDataSerializer
{
	private static System.Collections.Generic.Dictionary<string,int> __nameToTag = null;
	
	public SimJsonNormalLoginBonusDataSerializer()
	{
	}
	
	// This function can be called if the standard serializing call cannot be called due to lack of AOT.
	public static string Serialize(SimJsonNormalLoginBonusData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	// [Serialize] Read from SysJsonReader and set up all the tags of this data.
	public static SimJsonNormalLoginBonusData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonNormalLoginBonusData __data = new SimJsonNormalLoginBonusData();
		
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
			
			// Keys are matched by name, so their order in the input does not matter. A repeated
			// key overwrites the earlier value, and a missing key leaves the constructor default,
			// for example an empty rewards array.
			switch(__t.GetString()){
				case "month":
					// The value arrives as a long and is narrowed to int by the cast.
					__data.month = (int)__reader.GetToken().GetLong();
					break;
				case "days":
					__data.days = (int)__reader.GetToken().GetLong();
					break;
				case "rewards":
					{
						System.Collections.Generic.List<SimJsonLoginBonusRewardData> __list = new System.Collections.Generic.List<SimJsonLoginBonusRewardData>();
						// The array is read token by token. The opening bracket is skipped, a
						// closing bracket or an invalid token ends the loop, and any other token
						// begins an element. For [] the list stays empty, so rewards becomes a
						// zero-length array, not null.
						while(true)
						{
							DRAROTEC.SysJsonToken __l = __reader.GetToken();
							if(__l.type == DRAROTEC.SysJsonToken.Type.ArrayBegin)
							{
								continue;
							}
							if(__l.type == DRAROTEC.SysJsonToken.Type.ArrayEnd || __l.type == DRAROTEC.SysJsonToken.Type.Invalid)
							{
								break;
							}
							__list.Add(SimJsonLoginBonusRewardDataSerializer.DeserializeJsonReader(__reader));
						}
						// The whole rewards array is replaced, so a repeated rewards key keeps
						// only the last list.
						__data.rewards = __list.ToArray();
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonNormalLoginBonusData", __t.GetString(), __reader);
					break;
			}
		}
		
		return __data;
	}
	
	// [Serialize] Setup SysJsonData from all the tags of this data.
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonNormalLoginBonusData __data)
	{
		DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
		__json["month"] = __data.month;
		__json["days"] = __data.days;
		// With an empty rewards array the loop body never runs, so nothing is added under the
		// rewards key.
		foreach(var __value in __data.rewards)
		{
			__json["rewards"].Add(SimJsonLoginBonusRewardDataSerializer.Serialize(__value));
		}
		return __json;
	}
}
}
