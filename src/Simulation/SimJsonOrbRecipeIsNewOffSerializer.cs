/*
 * Reads and writes SimJsonOrbRecipeIsNewOff as JSON. The read loop takes key tokens until
 * ObjectEnd or Finished and reads the value token after res, msg or stat. SerializeJsonData writes
 * the same three keys into a dictionary that Serialize prints.
 */
namespace Simulation
{
	using System;
	using System.Text;
	using DRAROTEC;

	public class SimJsonOrbRecipeIsNewOffSerializer
	{
		public static string Serialize(SimJsonOrbRecipeIsNewOff __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonOrbRecipeIsNewOff DeserializeJsonReader(SysJsonReader __reader)
		{
			var root = new SimJsonOrbRecipeIsNewOff();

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
						root.res = (int)__reader.GetToken().GetLong();
						break;
					case "msg":
						root.msg = __reader.GetToken().GetString();
						break;
					case "stat":
						root.stat = (int)__reader.GetToken().GetLong();
						break;
					default:
						// Any other key is passed with the type name and reader to
						// SysJsonUtil.CheckOptionParams, and the loop carries on.
						SysJsonUtil.CheckOptionParams("SimJsonOrbRecipeIsNewOff", __token.GetString(), __reader);
						break;
				}
			}

			return root;
		}

		public static SysJsonData SerializeJsonData(SimJsonOrbRecipeIsNewOff __data)
		{
			var root = SysJsonData.CreateDictionary();
			root["res"] = __data.res;
			root["msg"] = __data.msg;
			root["stat"] = __data.stat;
			return root;
		}
	}
}
