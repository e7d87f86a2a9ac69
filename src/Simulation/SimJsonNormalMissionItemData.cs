/*
 * Holds one mission entry: ids, title and content text, clear and get flags, progress and
 * progressBase, a reward object, reward group values and transition values. Strings start empty
 * and reward starts as a new object, so none begins null.
 */
namespace Simulation
{
// ------------------------------------------------------------
//	SimJsonNormalMissionItemDataSerializer
//	NormalMissionデータ
// ------------------------------------------------------------
public class SimJsonNormalMissionItemData
{
	public int category;
	public string content = string.Empty;
	public bool isClear;
	public bool isGet;
	public int missionId;
	public int progress;
	public int progressBase;
	public SimJsonRewardData reward = new SimJsonRewardData();
	public int rewardItemGroupId;
	public int rewardItemGroupNum;
	public string title = string.Empty;
	public int transition;
	public int transitionParam;
}

}
