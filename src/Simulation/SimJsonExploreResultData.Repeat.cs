/*
 * Declares the explore result record: id, clear count, result code, exp and title, plus the
 * monsters, one reward and the breed rewards. Each starts non-null.
 */
namespace Simulation {
	/// <summary>フィールド探索一覧データ</summary>
	public class SimJsonExploreResultData
	{
		public int			exploreId;
		public int			numClear;
		public int			result;
		public int			exp;
		public string		title = string.Empty;
		/// <summary>モンスター</summary>
		public SimJsonExploreMonsterData[] monsters = new SimJsonExploreMonsterData[0];
		/// <summary>探索報酬 お宝関連</summary>
		public SimJsonExploreRewardData reward = new SimJsonExploreRewardData();
		/// <summary>繁殖報酬データ</summary>
		public SimJsonMultiRewardData[] breedReward = new SimJsonMultiRewardData[0];
	}
}
