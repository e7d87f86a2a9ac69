/*
 * Holds the explore-info response: res, stat and msg, one detail record, and the reward and bonus
 * arrays. All start non-null, so a fresh instance has an empty message and zero-length arrays.
 */
namespace Simulation {
	/// <summary>フィールド探索データ</summary>
	public class SimJsonExploreInfo
	{
		public int		res;
		public int		stat;
		public string	msg = string.Empty;
		/// <summary>フィールド探索データ詳細</summary>
		public SimJsonExploreData data = new SimJsonExploreData();
		/// <summary>探索報酬 お宝関連</summary>
		public SimJsonExploreRewardData[] reward = new SimJsonExploreRewardData[0];
		/// <summary>探索ボーナス 違うお宝関連</summary>
		public SimJsonExploreBonusData[] bonus = new SimJsonExploreBonusData[0];
	}
}
