/*
 * Orb evolution requirements: gold, level, recipes and start time, defaulting to zero or empty.
 */
namespace Simulation
{
	public class SimJsonOrbEvolutionBaseData
	{
		public int orbId = 0;
		public int gold = 0;
		public int needLevel = 0;
		public SimJsonRecipeData[] recipe = new SimJsonRecipeData[0] {};
		public SimJsonShortRecipeData shortRecipe = new SimJsonShortRecipeData();
		public long startTime = 0;
	}
}
