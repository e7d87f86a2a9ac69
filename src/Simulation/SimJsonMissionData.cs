namespace Simulation
{
	/// <summary>
	/// One daily or weekly mission: its progress, whether it is cleared and got, and its reward.
	/// </summary>
	public class SimJsonMissionData
	{
		public long missionUniqueId;
		public int type;
		public bool isClear;
		public bool isGet;
		public string title = string.Empty;
		public string content = string.Empty;
		public int progress;
		public int progressBase;
		public SimJsonRewardData reward = new SimJsonRewardData();
	}
}
