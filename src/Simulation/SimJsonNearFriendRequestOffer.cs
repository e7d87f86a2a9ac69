/*
 * Maps the friend-offer reply (res, msg, stat and offer_result) to and from JSON through the
 * DRAROTEC reader and dictionary types. It uses the same read-key-then-value pattern as the other
 * serializers here.
 */
namespace Simulation
{
// ------------------------------------------------------------
public class SimJsonNearFriendRequestOffer
{
	public string msg = string.Empty;
	/// <summary>
	/// These ints have no initializer and so start at 0, the same as an explicit 0.
	/// </summary>
	public int offer_result;
	public int res;
	public int stat;
}

// -------------------------------------------------------------------------
//	SimJsonNearFriendRequestOfferSerializer
// -------------------------------------------------------------------------
public class SimJsonNearFriendRequestOfferSerializer
{
	private static System.Collections.Generic.Dictionary<string,int> __nameToTag = null;
	
	public SimJsonNearFriendRequestOfferSerializer()
	{
	}
	
	// This function can be called if the standard serializing call cannot be called due to lack of AOT.
	public static string Serialize(SimJsonNearFriendRequestOffer __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	// [Serialize] Read from SysJsonReader and set up all the tags of this data.
	public static SimJsonNearFriendRequestOffer DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonNearFriendRequestOffer __data = new SimJsonNearFriendRequestOffer();
		
		while(true)
		{
			DRAROTEC.SysJsonToken __t = __reader.GetToken();
			if(__t.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
			{
				continue;
			}
			// Reading stops at ObjectEnd or an Invalid token. A Null token is not part of this
			// test, so it falls through to the key switch.
			if(__t.type == DRAROTEC.SysJsonToken.Type.ObjectEnd || __t.type == DRAROTEC.SysJsonToken.Type.Invalid)
			{
				break;
			}
			
			// Each case reads its value from the token right after the key, so "offer_result":2
			// sets offer_result to 2, and a repeat of the key overwrites it.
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
				case "offer_result":
					__data.offer_result = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonNearFriendRequestOffer", __t.GetString(), __reader);
					break;
			}
		}
		
		return __data;
	}
	
	// [Serialize] Setup SysJsonData from all the tags of this data.
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonNearFriendRequestOffer __data)
	{
		DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
		// The ints are assigned without the explicit long cast used in the other serializers, so
		// this depends on SysJsonData accepting an int.
		__json["res"] = __data.res;
		__json["msg"] = __data.msg;
		__json["stat"] = __data.stat;
		__json["offer_result"] = __data.offer_result;
		return __json;
	}
}
}
