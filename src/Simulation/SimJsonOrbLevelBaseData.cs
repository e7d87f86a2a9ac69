/*
 * Per-level orb data: display text, recipes, gold, price, medal, and ability ids and name,
 * defaulting to zero or empty.
 */
namespace Simulation
{
	public class SimJsonOrbLevelBaseData
	{
		public int level = 0;
		public string text = string.Empty;
		public SimJsonRecipeData[] recipe = new SimJsonRecipeData[0] {};
		public int gold = 0;
		public int price = 0;
		public int medal = 0;
		public int abilityId = 0;
		public int[] abilityIds = new int[0] {};
		public string abilityName = string.Empty;
		public SimJsonShortRecipeData shortRecipe = new SimJsonShortRecipeData();
	}
}
