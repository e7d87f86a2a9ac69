/*
 * Pairs a title string with a reward object that is constructed by default.
 */
namespace Simulation {
	///
	/// PvPResultRewardを外部ファイルに保存/復元するためのデータです.
	///
	public class SimJsonPvPResultReward {
		public string title = string.Empty;
		public SimJsonMultiRewardData reward = new SimJsonMultiRewardData();

	}
}
