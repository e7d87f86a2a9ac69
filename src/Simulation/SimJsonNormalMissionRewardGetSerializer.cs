/*
 * Converts SimJsonNormalMissionRewardGet to and from the DRAROTEC JSON types.
 * DeserializeJsonReader reads key tokens from a SysJsonReader until an object end or an invalid
 * token. It delegates the nested normalMission object to SimJsonNormalMissionDataSerializer on the
 * same reader and collects the rereaseMenu integers itself. SerializeJsonData writes the scalar
 * fields, the nested mission data and each array entry into a dictionary node, and Serialize
 * renders that node as text.
 */
namespace Simulation
{
// -------------------------------------------------------------------------
//	SimJsonNormalMissionRewardGetSerializer
// -------------------------------------------------------------------------
public class SimJsonNormalMissionRewardGetSerializer
{
	private static System.Collections.Generic.Dictionary<string,int> __nameToTag = null;
	
	public SimJsonNormalMissionRewardGetSerializer()
	{
	}
	
	// This function can be called if the standard serializing call cannot be called due to lack of AOT.
	public static string Serialize(SimJsonNormalMissionRewardGet __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	// [Serialize] Read from SysJsonReader and set up all the tags of this data.
	public static SimJsonNormalMissionRewardGet DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonNormalMissionRewardGet __data = new SimJsonNormalMissionRewardGet();
		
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
			
			// Keys are matched by name, so order is free. A repeated key overwrites the earlier
			// value, and a missing key keeps its default, for example 0 for res and stat.
			switch(__t.GetString()){
				case "res":
					__data.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					__data.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					__data.stat = (int)__reader.GetToken().GetLong();
					break;
				case "normalMission":
					// The nested serializer skips the value's opening brace and stops after its
					// matching closing brace. The next token read by this loop is therefore the
					// following key of this object.
					__data.normalMission = SimJsonNormalMissionDataSerializer.DeserializeJsonReader(__reader);
					break;
				case "rereaseMenu":
					{
						System.Collections.Generic.List<int> __list = new System.Collections.Generic.List<int>();
						// The opening bracket is skipped, and a closing bracket or an invalid
						// token ends the array. Any other token is itself an element, so [3,7]
						// yields {3, 7} and [] yields a zero-length array.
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
							// The element token is used directly. Unlike the object arrays, no
							// nested deserializer is called.
							__list.Add((int)__l.GetLong());
						}
						__data.rereaseMenu = __list.ToArray();
					}
					break;
				case "scenario":
					__data.scenario = __reader.GetToken().GetString();
					break;
				case "nextTutorialId":
					__data.nextTutorialId = (int)__reader.GetToken().GetLong();
					break;
				case "gearPresentNum":
					__data.gearPresentNum = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonNormalMissionRewardGet", __t.GetString(), __reader);
					break;
			}
		}
		
		return __data;
	}
	
	// [Serialize] Setup SysJsonData from all the tags of this data.
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonNormalMissionRewardGet __data)
	{
		DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
		__json["res"] = __data.res;
		__json["msg"] = __data.msg;
		__json["stat"] = __data.stat;
		// normalMission is stored as the text that SimJsonNormalMissionDataSerializer.Serialize
		// renders from the nested data.
		__json["normalMission"] = SimJsonNormalMissionDataSerializer.Serialize(__data.normalMission);
		// An empty rereaseMenu leaves the loop body unrun, so no Add is made under that key.
		foreach(var __value in __data.rereaseMenu)
		{
			__json["rereaseMenu"].Add(__value);
		}
		__json["scenario"] = __data.scenario;
		__json["nextTutorialId"] = __data.nextTutorialId;
		__json["gearPresentNum"] = __data.gearPresentNum;
		return __json;
	}
}
}
