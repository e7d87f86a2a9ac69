/*
 * Holds a mission array that starts empty rather than null, and the integer nextMissionNo, which
 * defaults to zero.
 */
namespace Simulation
{
// ------------------------------------------------------------
//	SimJsonNormalMissionDataSerializer
//	NormalMissionデータ
// ------------------------------------------------------------
public class SimJsonNormalMissionData
{
	public SimJsonNormalMissionItemData[] mission = new SimJsonNormalMissionItemData[0];
	public int nextMissionNo;
}

}
