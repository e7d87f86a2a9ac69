/*
 * Converts a SimJsonOrbEquip to and from JSON. DeserializeJsonReader reads key tokens off a
 * SysJsonReader and takes the token after each key as that key's value. SerializeJsonData builds
 * the dictionary that Serialize renders as text.
 */
namespace Simulation
{
	using System;
	using System.Text;
	using DRAROTEC;

	public class SimJsonOrbEquipSerializer
	{
		public static string Serialize(SimJsonOrbEquip __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonOrbEquip DeserializeJsonReader(SysJsonReader __reader)
		{
			var root = new SimJsonOrbEquip();

			for (;;)
			{
				var __token = __reader.GetToken();
				if (__token.type == SysJsonToken.Type.ObjectBegin)
					continue;
				// ObjectEnd or Finished ends the read, so keys missing from the input leave res,
				// stat and msg at their defaults.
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
						SysJsonUtil.CheckOptionParams("SimJsonOrbEquip", __token.GetString(), __reader);
						break;
				}
			}

			return root;
		}

		public static SysJsonData SerializeJsonData(SimJsonOrbEquip __data)
		{
			var root = SysJsonData.CreateDictionary();
			root["res"] = __data.res;
			root["msg"] = __data.msg;
			root["stat"] = __data.stat;
			return root;
		}
	}
}
