/*
 * Holds the explore-list response: res, stat and msg, plus the list entries and the result
 * records. Both arrays start empty rather than null.
 */
namespace Simulation {
	/// <summary>フィールド探索一覧データ</summary>
	public class SimJsonExploreList
	{
		public int		res;
		public int		stat;
		public string	msg = string.Empty;
		/// <summary>フィールド探索一覧データ</summary>
		public SimJsonExploreListData[] list = new SimJsonExploreListData[0];
		/// <summary>探索報酬データ(未受取の報酬がある場合のみ返却）</summary>
		public SimJsonExploreResultData[] result = new SimJsonExploreResultData[0];
	}
}
