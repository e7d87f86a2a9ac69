namespace Simulation
{
	/// <summary>
	/// One level of a monster skill: the passive it gives and its description.
	/// </summary>
	public class SimJsonMonsterSkillLevelData
	{
		public int level;
		public int passiveId;
		public string detail = string.Empty;
	}
}
