using DRAROTEC;

namespace Simulation
{
	public class SimJsonTimeBonusDataSerializer
	{
		public static string Serialize(SimJsonTimeBonusData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Same key loop as the other readers; a missing key leaves zero, and an unknown one goes
		/// to the option check.
		/// </summary>
		public static SimJsonTimeBonusData DeserializeJsonReader(SysJsonReader __reader)
		{
			var data = new SimJsonTimeBonusData();
			for(;;)
			{
				var tok05 = __reader.GetToken();
				if(tok05.type == SysJsonToken.Type.ObjectBegin){continue;}
				if(tok05.type == SysJsonToken.Type.ObjectEnd){break;}
				if(tok05.type == SysJsonToken.Type.EndOfText){break;}
				switch(tok05.GetString())
				{
				case "time":
					// A long read from the token is narrowed to int here.
					data.time = (int)__reader.GetToken().GetLong();
					break;
				case "color":
					data.color = (int)__reader.GetToken().GetLong();
					break;
				default:
					SysJsonUtil.CheckOptionParams("SimJsonTimeBonusData",tok05.GetString(),__reader);
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Writes exactly the two keys that the reader accepts.
		/// </summary>
		public static SysJsonData SerializeJsonData(SimJsonTimeBonusData __data)
		{
			var sysd_12	= SysJsonData.CreateDictionary();
			sysd_12["time"]	= (SysJsonData)(__data.time);
			sysd_12["color"]	= (SysJsonData)(__data.color);
			return sysd_12;
		}
	}
}
