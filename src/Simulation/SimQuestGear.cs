/*
 * Plain data holders for a quest gear's level and awakening state and its orb slots.
 */
namespace Simulation
{
	public class SimQuestGearInfo
	{
		public int id;
		public int level;
		public int awakeCount;
		public bool awake;
		public SimQuestGearOrbInfo[] orb;
	}
	
	public class SimQuestGearOrbInfo
	{
		public int id;
		public int level;
		public int slotLevel;
	}
}
