namespace Simulation
{
	/// <summary>
	/// Per-monster model and battle options (the reply form of MonsterData.MonsterOption; size is the MonsterSize name).
	/// </summary>
	public class SimJsonMonsterOptionData
	{
		public int monsterId;
		public string animPrefix = string.Empty;
		public string baseModel = string.Empty;
		public string model = string.Empty;
		public string seName = string.Empty;
		public string size = string.Empty;
		public float scale = 1.0f;
		public float offsetX;
		public float offsetY;
		public float offsetZ;
		public int startAction;
		public string[] effectNodes = new string[0];
		public string[] weakNodes = new string[0];
		public int propertyFlag;
	}
}
