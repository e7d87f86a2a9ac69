/*
 * Holds one item group: its id, its name and its reward entries.
 */
namespace Simulation
{
	public class SimJsonItemGroupData
	{
		public int groupId = 0;
		public string groupName = string.Empty;
		public SimJsonRewardData[] itemList = new SimJsonRewardData[0];
	}
}
