/*
 * Reads and writes SimJsonOrbEvolution as JSON. The read loop takes each key token and then the
 * value token after it, and hands the nested orb object to SimJsonOrbDataSerializer on the same
 * reader. Writing builds a SysJsonData dictionary that Serialize renders to text.
 */
namespace Simulation
{
	using System;
	using System.Text;
	using DRAROTEC;

	public class SimJsonOrbEvolutionSerializer
	{
		public static string Serialize(SimJsonOrbEvolution __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonOrbEvolution DeserializeJsonReader(SysJsonReader __reader)
		{
			var root = new SimJsonOrbEvolution();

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
					case "orb":
						// The orb deserializer continues from the current reader position and
						// returns after the orb object's closing token, so this loop resumes with
						// the next key.
						root.orb = SimJsonOrbDataSerializer.DeserializeJsonReader(__reader);
						break;
					default:
						SysJsonUtil.CheckOptionParams("SimJsonOrbEvolution", __token.GetString(), __reader);
						break;
				}
			}

			return root;
		}

		public static SysJsonData SerializeJsonData(SimJsonOrbEvolution __data)
		{
			var root = SysJsonData.CreateDictionary();
			root["res"] = __data.res;
			root["msg"] = __data.msg;
			root["stat"] = __data.stat;
			root["orb"] = (SysJsonData)SimJsonOrbDataSerializer.Serialize(__data.orb);
			return root;
		}
	}
}
