/*
 * Converts SimJsonNormalMissionData to and from the DRAROTEC JSON types. DeserializeJsonReader
 * reads key tokens from a SysJsonReader until an object end or an invalid token. For the mission
 * array, it passes the same reader to SimJsonNormalMissionItemDataSerializer once per element.
 * SerializeJsonData writes nextMissionNo and then appends each mission, and Serialize turns the
 * resulting node into text.
 */
namespace Simulation
{
// -------------------------------------------------------------------------
//	SimJsonNormalMissionDataSerializer
// -------------------------------------------------------------------------
public class SimJsonNormalMissionDataSerializer
{
	private static System.Collections.Generic.Dictionary<string,int> __nameToTag = null;
	
	public SimJsonNormalMissionDataSerializer()
	{
	}
	
	// This function can be called if the standard serializing call cannot be called due to lack of AOT.
	public static string Serialize(SimJsonNormalMissionData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	// [Serialize] Read from SysJsonReader and set up all the tags of this data.
	public static SimJsonNormalMissionData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonNormalMissionData __data = new SimJsonNormalMissionData();
		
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
			
			// Keys are matched by name, so input order is free. A repeated key overwrites the
			// earlier value, and an absent key keeps its default.
			switch(__t.GetString()){
				case "nextMissionNo":
					__data.nextMissionNo = (int)__reader.GetToken().GetLong();
					break;
				case "mission":
					{
						System.Collections.Generic.List<SimJsonNormalMissionItemData> __list = new System.Collections.Generic.List<SimJsonNormalMissionItemData>();
						// The opening bracket is skipped, and a closing bracket or an invalid
						// token ends the array. For [] the result is a zero-length mission array.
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
							// The token read above is normally the element's opening brace, and it
							// is already consumed here. The item deserializer starts at the
							// element's first key and returns after that element's closing brace.
							// The next pass then sees either the next element or the closing
							// bracket.
							__list.Add(SimJsonNormalMissionItemDataSerializer.DeserializeJsonReader(__reader));
						}
						// The array is replaced wholesale, so a repeated mission key keeps only
						// its last list.
						__data.mission = __list.ToArray();
					}
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonNormalMissionData", __t.GetString(), __reader);
					break;
			}
		}
		
		return __data;
	}
	
	// [Serialize] Setup SysJsonData from all the tags of this data.
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonNormalMissionData __data)
	{
		DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
		__json["nextMissionNo"] = __data.nextMissionNo;
		// When mission is empty the loop body never runs, and no Add is made under the mission
		// key.
		foreach(var __value in __data.mission)
		{
			__json["mission"].Add(SimJsonNormalMissionItemDataSerializer.Serialize(__value));
		}
		return __json;
	}
}
}
