namespace Simulation
{
// -------------------------------------------------------------------------
//	SimJsonNearFriendRequestRemoveSerializer
// -------------------------------------------------------------------------
public class SimJsonNearFriendRequestRemoveSerializer
{
	private static System.Collections.Generic.Dictionary<string,int> __nameToTag = null;
	
	public SimJsonNearFriendRequestRemoveSerializer()
	{
	}
	
	// This function can be called if the standard serializing call cannot be called due to lack of AOT.
	public static string Serialize(SimJsonNearFriendRequestRemove __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	// [Serialize] Read from SysJsonReader and set up all the tags of this data.
	public static SimJsonNearFriendRequestRemove DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonNearFriendRequestRemove __data = new SimJsonNearFriendRequestRemove();
		
		// Same flat-object loop: ends at the closing brace or at an invalid token from a truncated
		// reply.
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
					// Unknown keys are handed to CheckOptionParams so their values are consumed
					// before the next key.
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonNearFriendRequestRemove", __t.GetString(), __reader);
					break;
			}
		}
		
		return __data;
	}
	
	// [Serialize] Setup SysJsonData from all the tags of this data.
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonNearFriendRequestRemove __data)
	{
		DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
		__json["res"] = __data.res;
		__json["msg"] = __data.msg;
		__json["stat"] = __data.stat;
		return __json;
	}
}
}
