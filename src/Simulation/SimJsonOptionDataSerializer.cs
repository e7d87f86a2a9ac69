namespace Simulation
{
// -------------------------------------------------------------------------
//	SimJsonOptionDataSerializer
// -------------------------------------------------------------------------
public class SimJsonOptionDataSerializer
{
	private static System.Collections.Generic.Dictionary<string,int> __nameToTag = null;
	
	public SimJsonOptionDataSerializer()
	{
	}
	
	// This function can be called if the standard serializing call cannot be called due to lack of AOT.
	public static string Serialize(SimJsonOptionData __data)
	{
		return SerializeJsonData(__data).ToString(true, true);
	}
	
	// [Serialize] Read from SysJsonReader and set up all the tags of this data.
	public static SimJsonOptionData DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
	{
		SimJsonOptionData __data = new SimJsonOptionData();
		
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
				case "key":
					// The key stays empty when the reply omits it.
					__data.key = __reader.GetToken().GetString();
					break;
				case "val":
					__data.val = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonOptionData", __t.GetString(), __reader);
					break;
			}
		}
		
		return __data;
	}
	
	// [Serialize] Setup SysJsonData from all the tags of this data.
	public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonOptionData __data)
	{
		DRAROTEC.SysJsonData __json = DRAROTEC.SysJsonData.CreateDictionary();
		__json["key"] = __data.key;
		__json["val"] = __data.val;
		return __json;
	}
}
}
