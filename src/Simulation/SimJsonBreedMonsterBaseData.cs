/*
 * Plain data holder for one monster's base figures, egg and level-table numbers, and skill
 * level-up entries.
 */
namespace Simulation
{
	public class SimJsonBreedMonsterBaseData
	{
		public int monsterId;
		public int rarity;
		public float power;
		public float critical;
		public float hp;
		public int eggId;
		public int levelTblNo;
		public float hpMag;
		public float attMag;
		public Simulation.SimJsonMonsterSkillLvupInfo[] skillLvup = new Simulation.SimJsonMonsterSkillLvupInfo[]{};
		public long startTime;
	}
}
