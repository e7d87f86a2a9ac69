/*
 * Reads and writes SimJsonOrbLevelBaseData as JSON. Deserialization reads key tokens from one
 * SysJsonReader and the value after each. The recipe and shortRecipe keys hand that same reader to
 * their own deserializers, while abilityIds is read as a flat list of numbers. Serialization
 * writes every field into a SysJsonData dictionary, appending array entries one by one, and
 * Serialize renders it.
 */
namespace Simulation
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text;
	using DRAROTEC;

	public class SimJsonOrbLevelBaseDataSerializer
	{
		public static string Serialize(SimJsonOrbLevelBaseData __data)
		{
			return SerializeJsonData(__data).ToString(true, true);
		}

		public static SimJsonOrbLevelBaseData DeserializeJsonReader(SysJsonReader __reader)
		{
			var root = new SimJsonOrbLevelBaseData();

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
					case "level":
						root.level = (int)__reader.GetToken().GetLong();
						break;
					case "text":
						root.text = __reader.GetToken().GetString();
						break;
					case "recipe":
						var l_recipe = new List<SimJsonRecipeData>();
						// Each element's opening token is consumed here before
						// SimJsonRecipeDataSerializer reads its keys, and the loop ends on
						// ArrayEnd. For [] the result is an empty array.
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
					case "gold":
						root.gold = (int)__reader.GetToken().GetLong();
						break;
					case "price":
						root.price = (int)__reader.GetToken().GetLong();
						break;
					case "medal":
						root.medal = (int)__reader.GetToken().GetLong();
						break;
					case "abilityId":
						root.abilityId = (int)__reader.GetToken().GetLong();
						break;
					case "abilityIds":
						var l_abilityIds = new List<int>();
						// Here the token itself is the value: for [3, 7] the list gets 3 and 7,
						// each long cast to int.
						for (;;)
						{
							var __token2 = __reader.GetToken();
							if (__token2.type == SysJsonToken.Type.ArrayBegin)
								continue;
							if (__token2.type == SysJsonToken.Type.ArrayEnd)
								break;
							if (__token2.type == SysJsonToken.Type.Finished)
								break;
							l_abilityIds.Add((int)__token2.GetLong());
						}
						root.abilityIds = l_abilityIds.ToArray();
						break;
					case "abilityName":
						root.abilityName = __reader.GetToken().GetString();
						break;
					case "shortRecipe":
						// The nested reader returns after the shortRecipe object closes, so the
						// outer loop resumes at the next key.
						root.shortRecipe = SimJsonShortRecipeDataSerializer.DeserializeJsonReader(__reader);
						break;
					default:
						SysJsonUtil.CheckOptionParams("SimJsonOrbLevelBaseData", __token.GetString(), __reader);
						break;
				}
			}

			return root;
		}

		public static SysJsonData SerializeJsonData(SimJsonOrbLevelBaseData __data)
		{
			var root = SysJsonData.CreateDictionary();
			root["level"] = __data.level;
			root["text"] = __data.text;
			// recipe and abilityIds must not be null, since foreach walks them. An empty array
			// makes no Add call for its key.
			foreach (var value in __data.recipe)
			{
				root["recipe"].Add(SimJsonRecipeDataSerializer.SerializeJsonData(value));
			}
			root["gold"] = __data.gold;
			root["price"] = __data.price;
			root["medal"] = __data.medal;
			root["abilityId"] = __data.abilityId;
			foreach (var value in __data.abilityIds)
			{
				root["abilityIds"].Add(value);
			}
			root["abilityName"] = __data.abilityName;
			// shortRecipe is written as a nested dictionary from
			// SimJsonShortRecipeDataSerializer.SerializeJsonData.
			root["shortRecipe"] = SimJsonShortRecipeDataSerializer.SerializeJsonData(__data.shortRecipe);
			return root;
		}
	}
}
