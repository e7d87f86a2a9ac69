/*
 * Holds level bounds and a limit-break maximum for one rarity.
 */
namespace Simulation
{
	public class SimJsonBreedMonsterMaxLevelData
	{
		public int rarity;
		public int levelMax;
		public int levelDefault;
		public int maxLimitBreak;
	}
}
