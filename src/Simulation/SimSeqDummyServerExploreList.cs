/*
 * Answers the explore-list request in simulation with a default SimJsonExploreList: zero codes, an
 * empty message, and empty list and result arrays.
 */
namespace Simulation {
	/// <summary>フィールド探索一覧取得</summary>
	public class SimSeqDummyServerExploreList : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestExploreList		request_;
		public SimSeqDummyServerExploreList(SimSeqHttpRequestExploreList request)
		{
			this.request_ = request;
		}
		protected override void cmdEntry()
		{
			SimJsonExploreList res = new SimJsonExploreList();
			Done(res);
		}
	}
}
