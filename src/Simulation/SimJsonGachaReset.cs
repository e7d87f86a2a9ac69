/*
 * Holds the bare result of a gacha reset (code, status and message) and converts it to and from
 * DRAROTEC JSON. It uses the same key-driven token loop as the other response types.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	public class SimJsonGachaReset
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
	}
}

namespace Simulation
{
	public class SimJsonGachaResetSerializer
	{

		public static string Serialize( SimJsonGachaReset __data )
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonGachaReset DeserializeJsonReader( SysJsonReader __reader ) {
			var data = new SimJsonGachaReset();

			while(true)
			{
				var token = __reader.GetToken();

				if(token.type == SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				else if(token.type == SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				else if(token.type == SysJsonToken.Type.End)
				{
					break;
				}

				switch(token.GetString())
				{
				// Keys absent from the input keep their defaults: 0 for res and stat and an empty
				// msg. This matches the default object the dummy reset server returns.
				case "res":
					data.res = (int)__reader.GetToken().GetLong();
					break;
				case "msg":
					data.msg = __reader.GetToken().GetString();
					break;
				case "stat":
					data.stat = (int)__reader.GetToken().GetLong();
					break;
				default:
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonGachaReset", token.GetString(), __reader);
					break;
				}
			}
			return data;
		}

		/// <summary>
		/// Always emits all three keys, since none of them depends on an array.
		/// </summary>
		public static DRAROTEC.SysJsonData SerializeJsonData( SimJsonGachaReset __data ) {
			var jdata = DRAROTEC.SysJsonData.CreateDictionary();
			jdata["res"] = (long)__data.res;
			jdata["msg"] = __data.msg;
			jdata["stat"] = (long)__data.stat;
			return jdata;
		}
	}
}
