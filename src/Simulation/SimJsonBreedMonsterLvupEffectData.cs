/*
 * Holds five float parameters for one part of a level-up effect.
 */
namespace Simulation
{
	public class SimJsonBreedMonsterLvupEffectData
	{
		public float param1;
		public float param2;
		public float param3;
		public float param4;
		public float param5;
	}
}
