/*
 * Pairs an effect id with attack, critical and hp parameter records, each created up front so none
 * starts null.
 */
namespace Simulation
{
	public class SimJsonBreedMonsterLvupEffectInfo
	{
		public int effectId;
		public Simulation.SimJsonBreedMonsterLvupEffectData attack = new Simulation.SimJsonBreedMonsterLvupEffectData();
		public Simulation.SimJsonBreedMonsterLvupEffectData critical = new Simulation.SimJsonBreedMonsterLvupEffectData();
		public Simulation.SimJsonBreedMonsterLvupEffectData hp = new Simulation.SimJsonBreedMonsterLvupEffectData();
	}
}
