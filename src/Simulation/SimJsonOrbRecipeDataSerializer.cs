/*
 * Reads and writes SimJsonOrbRecipeData as JSON. DeserializeJsonReader maps each key token to a
 * field and reads the next token as its value. SerializeJsonData puts all four fields into a
 * dictionary that Serialize renders.
 */
namespace Simulation
{
	using System;
	using System.Text;
	using DRAROTEC;

	public class SimJsonOrbRecipeDataSerializer
	{
		public static string Serialize(SimJsonOrbRecipeData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonOrbRecipeData DeserializeJsonReader(SysJsonReader __reader)
		{
			var root = new SimJsonOrbRecipeData();

			for (;;)
			{
				var __token = __reader.GetToken();
				if (__token.type == SysJsonToken.Type.ObjectBegin)
					continue;
				if (__token.type == SysJsonToken.Type.ObjectEnd)
					break;
				// Finished ends the loop as well as ObjectEnd, so truncated input returns whatever
				// fields were read so far.
				if (__token.type == SysJsonToken.Type.Finished)
					break;

				switch (__token.GetString())
				{
					case "receiptId":
						root.receiptId = (int)__reader.GetToken().GetLong();
						break;
					case "id":
						root.id = (int)__reader.GetToken().GetLong();
						break;
					case "num":
						root.num = (int)__reader.GetToken().GetLong();
						break;
					case "isNew":
						// isNew is the only field read with GetBool; the rest come through GetLong
						// cast to int.
						root.isNew = __reader.GetToken().GetBool();
						break;
					default:
						SysJsonUtil.CheckOptionParams("SimJsonOrbRecipeData", __token.GetString(), __reader);
						break;
				}
			}

			return root;
		}

		public static SysJsonData SerializeJsonData(SimJsonOrbRecipeData __data)
		{
			var root = SysJsonData.CreateDictionary();
			root["receiptId"] = __data.receiptId;
			root["id"] = __data.id;
			root["num"] = __data.num;
			root["isNew"] = __data.isNew;
			return root;
		}
	}
}
