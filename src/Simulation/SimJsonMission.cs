namespace Simulation
{
	/// <summary>
	/// Reply of the mission list request: the normal, daily, weekly and event missions.
	/// </summary>
	public class SimJsonMission
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public SimJsonNormalMissionData normalMission = new SimJsonNormalMissionData();
		public SimJsonDailyMissionData dailyMission = new SimJsonDailyMissionData();
		public SimJsonWeeklyMissionData weeklyMission = new SimJsonWeeklyMissionData();
		public SimJsonEventMissionData eventMission = new SimJsonEventMissionData();
	}
}
