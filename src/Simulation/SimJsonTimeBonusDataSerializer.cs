/*
 * Maps SimJsonTimeBonusData to and from JSON. DeserializeJsonReader reads key tokens from a
 * SysJsonReader until the object closes and sets the matching field. SerializeJsonData writes both
 * integers into a dictionary, which Serialize renders as text.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimJsonTimeBonusDataSerializer
	{
		public static string Serialize(SimJsonTimeBonusData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonTimeBonusData DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonTimeBonusData();
			for(;;)
			{
				var token = __reader.GetToken();
				if(token.type == SysJsonToken.Type.ObjectBegin){continue;}
				if(token.type == SysJsonToken.Type.ObjectEnd){break;}
				if(token.type == SysJsonToken.Type.EndOfText){break;}
				switch(token.GetString())
				{
				case "time":
					// GetLong returns a long, and the explicit cast narrows it. In C#'s default
					// unchecked context a value beyond int range wraps, so 4294967297 becomes 1.
					data.time = (int)__reader.GetToken().GetLong();
					break;
				case "color":
					data.color = (int)__reader.GetToken().GetLong();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonTimeBonusData",token.GetString(),__reader);
					break;
				}
			}
			return data;
		}

		public static SysJsonData SerializeJsonData(SimJsonTimeBonusData __data)
		{
			var sysd_12	= SysJsonData.CreateDictionary();
			sysd_12["time"]	= (SysJsonData)(__data.time);
			sysd_12["color"]	= (SysJsonData)(__data.color);
			return sysd_12;
		}
	}
}
