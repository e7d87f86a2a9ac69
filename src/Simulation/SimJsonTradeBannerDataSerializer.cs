/*
 * Converts SimJsonTradeBannerData to and from JSON. The deserializer takes tokens from a
 * SysJsonReader until ObjectEnd or end of text, and the key string picks the field to set. The
 * serializer stores the three fields in a dictionary that Serialize renders as text.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonTradeBannerDataSerializer
	{
		public static string Serialize(SimJsonTradeBannerData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonTradeBannerData DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonTradeBannerData();
			for(;;)
			{
				var token = __reader.GetToken();
				if(token.type == SysJsonToken.Type.ObjectBegin){continue;}
				if(token.type == SysJsonToken.Type.ObjectEnd){break;}
				if(token.type == SysJsonToken.Type.EndOfText){break;}
				switch(token.GetString())
				{
				case "tradeBannerId":
					// Both integer keys narrow the reader's long with a cast, which wraps
					// out-of-range values, so 4294967297 becomes 1.
					data.tradeBannerId = (int)__reader.GetToken().GetLong();
					break;
				case "tradeLimit":
					data.tradeLimit = __reader.GetToken().GetString();
					break;
				case "tradeMonsterId":
					data.tradeMonsterId = (int)__reader.GetToken().GetLong();
					break;
				default:
					// Unknown keys are handed on with the type name and the reader, and parsing
					// then continues.
					SysJsonUtil.CheckOptionParams("SimJsonTradeBannerData",token.GetString(),__reader);
					break;
				}
			}
			return data;
		}

		public static SysJsonData SerializeJsonData(SimJsonTradeBannerData __data)
		{
			var sysd_19	= SysJsonData.CreateDictionary();
			sysd_19["tradeBannerId"]	= (SysJsonData)(__data.tradeBannerId);
			sysd_19["tradeLimit"]	= (SysJsonData)(__data.tradeLimit);
			sysd_19["tradeMonsterId"]	= (SysJsonData)(__data.tradeMonsterId);
			return sysd_19;
		}
	}
}
