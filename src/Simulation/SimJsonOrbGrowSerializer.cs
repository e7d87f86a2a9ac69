/*
 * Reads and writes SimJsonOrbGrow as JSON. DeserializeJsonReader matches each key token against
 * res, msg and stat and reads the next token as its value. SerializeJsonData builds the dictionary
 * that Serialize prints.
 */
namespace Simulation
{
	using System;
	using System.Text;
	using DRAROTEC;

	public class SimJsonOrbGrowSerializer
	{
		public static string Serialize(SimJsonOrbGrow __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonOrbGrow DeserializeJsonReader(SysJsonReader __reader)
		{
			var root = new SimJsonOrbGrow();

			for (;;)
			{
				var __token = __reader.GetToken();
				if (__token.type == SysJsonToken.Type.ObjectBegin)
					continue;
				if (__token.type == SysJsonToken.Type.ObjectEnd)
					break;
				if (__token.type == SysJsonToken.Type.Finished)
					break;

				switch (__token.GetString())
				{
					case "res":
						// The long value is cast to int, so in an unchecked context 4294967297
						// becomes 1.
						root.res = (int)__reader.GetToken().GetLong();
						break;
					case "msg":
						root.msg = __reader.GetToken().GetString();
						break;
					case "stat":
						root.stat = (int)__reader.GetToken().GetLong();
						break;
					// Unrecognised keys go to SysJsonUtil.CheckOptionParams together with the type
					// name and the reader.
					default:
						SysJsonUtil.CheckOptionParams("SimJsonOrbGrow", __token.GetString(), __reader);
						break;
				}
			}

			return root;
		}

		public static SysJsonData SerializeJsonData(SimJsonOrbGrow __data)
		{
			var root = SysJsonData.CreateDictionary();
			root["res"] = __data.res;
			root["msg"] = __data.msg;
			root["stat"] = __data.stat;
			return root;
		}
	}
}
