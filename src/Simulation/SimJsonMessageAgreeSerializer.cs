/*
 * Converts a SimJsonMessageAgree response, which holds only res, msg and stat, to and from
 * DRAROTEC JSON using the shared reader loop and dictionary builder.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMessageAgreeSerializer
	{
		public static string Serialize(SimJsonMessageAgree __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		/// <summary>
		/// Reads until ObjectEnd or End. res and stat are narrowed from long to int, and any other
		/// key goes to CheckOptionParams under this type's name.
		/// </summary>
		public static SimJsonMessageAgree DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMessageAgree __data = new SimJsonMessageAgree();
			while (true)
			{
				DRAROTEC.SysJsonToken token = __reader.GetToken();
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectBegin)
				{
					continue;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.ObjectEnd)
				{
					break;
				}
				if (token.type == DRAROTEC.SysJsonToken.Type.End)
				{
					break;
				}
				switch (token.GetString())
				{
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
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMessageAgree", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMessageAgree __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			// The ints widen to long to match the reader's integer type, and msg is stored as is.
			json["res"] = (long)__data.res;
			json["msg"] = __data.msg;
			json["stat"] = (long)__data.stat;
			return json;
		}
	}
}
