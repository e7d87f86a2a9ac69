/*
 * Plain data holder for one bred monster: level, stats, experience, counters for normal and pvp
 * play, flags, skills, a nested SimJsonMonsterpediaData record and success rates. Reference fields
 * start as empty arrays, an empty string or a new object, so a fresh instance has no nulls.
 */
namespace Simulation
{
	public class SimJsonBreedMonsterData
	{
		public int id;
		public int level;
		public int exceedLimit;
		public int attack;
		public int hp;
		public int defense;
		public int exp;
		public int[] sally = new int[]{};
		public int defeat;
		public bool isNew;
		public Simulation.SimJsonMonsterpediaData monster = new Simulation.SimJsonMonsterpediaData();
		public int sortieNum;
		public Simulation.SimJsonMonsterSkillData[] skill = new Simulation.SimJsonMonsterSkillData[]{};
		public int maxSkill;
		public int[] pvpSally = new int[]{};
		public int pvpDefeat;
		public int pvpSortieNum;
		public int position;
		public string name = string.Empty;
		public bool isGvgMain;
		public bool isExplore;
		public bool isExploreSelected;
		public float[] successRate = new float[]{};
	}
}
