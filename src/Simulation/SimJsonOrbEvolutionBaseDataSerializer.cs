/*
 * Reads and writes SimJsonOrbEvolutionBaseData as JSON. Deserialization walks one SysJsonReader
 * that it shares with the nested recipe and shortRecipe deserializers, which pick up reading where
 * this loop left off and return once their object closes. Serialization builds a SysJsonData
 * dictionary, appending each recipe element one by one, and Serialize turns it into text.
 */
namespace Simulation
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using DRAROTEC;

	public class SimJsonOrbEvolutionBaseDataSerializer
	{
		public static string Serialize(SimJsonOrbEvolutionBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonOrbEvolutionBaseData DeserializeJsonReader(SysJsonReader __reader)
		{
			var root = new SimJsonOrbEvolutionBaseData();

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
					case "recipe":
						var l_recipe = new List<SimJsonRecipeData>();
						// The array loop consumes each element's opening token itself, and then
						// the element deserializer reads that element's keys. An empty array such
						// as [] yields a zero-length array.
						for (;;)
						{
							var __token2 = __reader.GetToken();
							if (__token2.type == SysJsonToken.Type.ArrayBegin)
								continue;
							if (__token2.type == SysJsonToken.Type.ArrayEnd)
								break;
							if (__token2.type == SysJsonToken.Type.Finished)
								break;
							l_recipe.Add(SimJsonRecipeDataSerializer.DeserializeJsonReader(__reader));
						}
						root.recipe = l_recipe.ToArray();
						break;
					case "orbId":
						root.orbId = (int)__reader.GetToken().GetLong();
						break;
					case "gold":
						root.gold = (int)__reader.GetToken().GetLong();
						break;
					case "needLevel":
						root.needLevel = (int)__reader.GetToken().GetLong();
						break;
					case "shortRecipe":
						root.shortRecipe = SimJsonShortRecipeDataSerializer.DeserializeJsonReader(__reader);
						break;
					case "startTime":
						// startTime is read as a full long, unlike the int fields, which are cast
						// down from GetLong.
						root.startTime = __reader.GetToken().GetLong();
						break;
					default:
						SysJsonUtil.CheckOptionParams("SimJsonOrbEvolutionBaseData", __token.GetString(), __reader);
						break;
				}
			}

			return root;
		}

		public static SysJsonData SerializeJsonData(SimJsonOrbEvolutionBaseData __data)
		{
			var root = SysJsonData.CreateDictionary();
			// The recipe array must not be null, since foreach walks it. With no elements, no Add
			// is made for the recipe key.
			foreach (var value in __data.recipe)
			{
				root["recipe"].Add(SimJsonRecipeDataSerializer.SerializeJsonData(value));
			}
			root["orbId"] = __data.orbId;
			root["gold"] = __data.gold;
			root["needLevel"] = __data.needLevel;
			root["shortRecipe"] = SimJsonShortRecipeDataSerializer.SerializeJsonData(__data.shortRecipe);
			root["startTime"] = __data.startTime;
			return root;
		}
	}
}
