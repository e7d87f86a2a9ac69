namespace Simulation
{
	/// <summary>
	/// A monster skill: its names, its highest level and the data of each level.
	/// </summary>
	public class SimJsonMonsterSkillBaseData
	{
		public int id;
		public string name = string.Empty;
		public string shortName = string.Empty;
		public int max;
		public SimJsonMonsterSkillLevelData[] data = new SimJsonMonsterSkillLevelData[0];
	}
}
