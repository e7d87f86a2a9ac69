/*
 * Plain public fields for one rank; strings start empty, not null.
 */
namespace Simulation
{
	public class SimJsonHunterRankBaseData
	{
		public int hunterRankId;
		public string name = string.Empty;
		public int icon;
		public int rankNum;
		public string shortName = string.Empty;
		public int layer;
		public int rankUpPoint;
		/// <summary>
		/// Stays null unless assigned.
		/// </summary>
		public SimJsonRewardData[] reward;
	}
}
