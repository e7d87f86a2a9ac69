/*
 * Reads and writes a reply that carries only the common res/msg/stat header. The token loop fills
 * those three fields and hands any other key to CheckOptionParams. The writer emits the same three
 * keys.
 */
using System.Collections.Generic;

namespace Simulation
{
	public class SimJsonMonsterNameSetSerializer
	{
		public static string Serialize(SimJsonMonsterNameSet __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonMonsterNameSet DeserializeJsonReader(DRAROTEC.SysJsonReader __reader)
		{
			SimJsonMonsterNameSet __data = new SimJsonMonsterNameSet();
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
				// Keys may come in any order, and a key that is missing leaves its field at its
				// default.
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
					DRAROTEC.SysJsonUtil.CheckOptionParams("SimJsonMonsterNameSet", token.GetString(), __reader);
					break;
				}
			}
			return __data;
		}

		public static DRAROTEC.SysJsonData SerializeJsonData(SimJsonMonsterNameSet __data)
		{
			DRAROTEC.SysJsonData json = DRAROTEC.SysJsonData.CreateDictionary();
			// res and stat are widened to long, matching the GetLong calls on reading.
			json["res"] = (long)__data.res;
			json["msg"] = __data.msg;
			json["stat"] = (long)__data.stat;
			return json;
		}
	}
}
