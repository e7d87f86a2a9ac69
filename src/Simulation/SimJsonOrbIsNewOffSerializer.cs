/*
 * Reads and writes SimJsonOrbIsNewOff as JSON. DeserializeJsonReader loops over key tokens until
 * ObjectEnd or Finished, reading the value token after each known key. SerializeJsonData writes
 * res, msg and stat into a dictionary that Serialize renders.
 */
namespace Simulation
{
	using System;
	using System.Text;
	using DRAROTEC;

	public class SimJsonOrbIsNewOffSerializer
	{
		public static string Serialize(SimJsonOrbIsNewOff __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonOrbIsNewOff DeserializeJsonReader(SysJsonReader __reader)
		{
			var root = new SimJsonOrbIsNewOff();

			for (;;)
			{
				// An ObjectBegin token is skipped, so the method works whether or not the caller
				// already consumed the opening brace.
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
						root.res = (int)__reader.GetToken().GetLong();
						break;
					case "msg":
						root.msg = __reader.GetToken().GetString();
						break;
					case "stat":
						root.stat = (int)__reader.GetToken().GetLong();
						break;
					default:
						SysJsonUtil.CheckOptionParams("SimJsonOrbIsNewOff", __token.GetString(), __reader);
						break;
				}
			}

			return root;
		}

		public static SysJsonData SerializeJsonData(SimJsonOrbIsNewOff __data)
		{
			var root = SysJsonData.CreateDictionary();
			root["res"] = __data.res;
			root["msg"] = __data.msg;
			root["stat"] = __data.stat;
			return root;
		}
	}
}
