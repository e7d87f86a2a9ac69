/*
 * Field holder that SimJsonDailyMissionDataSerializer fills and writes, with mission starting as
 * an empty array.
 */
namespace Simulation
{
	public class SimJsonDailyMissionData
	{
		public int time;
		public SimJsonMissionData[] mission = new SimJsonMissionData[0];
	}
}
