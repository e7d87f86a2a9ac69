namespace Simulation
{
	/// <summary>
	/// A skill a bred monster has: its level and whether it is set.
	/// </summary>
	public class SimJsonMonsterSkillData
	{
		public int id;
		public int level;
		public bool set;
	}
}
