/*
 * Holds a rarity, a level and the float experience value paired with them.
 */
namespace Simulation
{
	public class SimJsonBreedMonsterLvupExpData
	{
		public int rarity;
		public int lv;
		public float exp;
	}
}
