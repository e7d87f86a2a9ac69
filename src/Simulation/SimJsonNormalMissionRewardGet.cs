/*
 * Holds the res, stat and msg result fields, a nested normalMission object, integer counters and
 * ids, an int array and a scenario string. Every reference field starts non-null.
 */
namespace Simulation
{
// ------------------------------------------------------------
//	SimJsonNormalMissionRewardGetSerializer
// ------------------------------------------------------------
public class SimJsonNormalMissionRewardGet
{
	public string msg = string.Empty;
	public SimJsonNormalMissionData normalMission = new SimJsonNormalMissionData();
	public int gearPresentNum;
	public int nextTutorialId;
	public int res;
	public int[] rereaseMenu = new int[0];
	public string scenario = string.Empty;
	public int stat;
}

}
