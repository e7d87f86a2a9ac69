namespace Simulation
{
	/// <summary>
	/// Reply of taking a daily mission's reward: the daily missions as they now stand, and the scenario and gear presents it brings.
	/// </summary>
	public class SimJsonMissionRewardGet
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public SimJsonDailyMissionData dailyMission = new SimJsonDailyMissionData();
		public string scenario = string.Empty;
		public int gearPresentNum;
	}
}
