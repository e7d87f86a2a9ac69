namespace Simulation
{
	/// <summary>
	/// Skill level-up rates, indexed by skill level.
	/// </summary>
	public class SimJsonMonsterSkillLvupData
	{
		public float[] rate = new float[0];
	}
}
