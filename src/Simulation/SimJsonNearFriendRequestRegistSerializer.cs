namespace Simulation
{
// -------------------------------------------------------------------------
//	SimJsonNearFriendRequestRegistSerializer
// -------------------------------------------------------------------------
public class SimJsonNearFriendRequestRegistSerializer
{
	private static System.Collections.Generic.Dictionary<string,int> __nameToTag = null;
	
	public SimJsonNearFriendRequestRegistSerializer()
	{
	}
	
	// This function can be called if the standard serializing call cannot be called due to lack of AOT.
	public static string Serialize(SimJsonNearFriendRequestRegist __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	// [Serialize] Read from SysJsonReader and set up all the tags of this data.
	public static SimJsonNearFriendRequestRegist DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonNearFriendRequestRegist __data = new SimJsonNearFriendRequestRegist();
		
		// Same flat-object loop as the offer reply: stops at the closing brace or an invalid
		// token.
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
				default:
					// Unrecognised keys go to CheckOptionParams, which must also skip their values
					// to keep the reader aligned on keys.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonNearFriendRequestRegist", __t.GetString(), __reader);
					break;
			}
		}
		
		return __data;
	}
	
	// [Serialize] Setup SysJsonData from all the tags of this data.
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonNearFriendRequestRegist __data)
	{
		DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
		__json["res"] = __data.res;
		__json["msg"] = __data.msg;
		__json["stat"] = __data.stat;
		return __json;
	}
}
}
