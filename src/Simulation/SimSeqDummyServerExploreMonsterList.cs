/*
 * Answers the explored-monster list request in simulation with a default
 * SimJsonExploreMonsterList, whose codes are 0, whose message is empty and whose monsters array is
 * empty.
 */
namespace Simulation {
	/// <summary>探索したことあるモンスター一覧</summary>
	public class SimSeqDummyServerExploreMonsterList : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestExploreMonsterList		request_;
		public SimSeqDummyServerExploreMonsterList(SimSeqHttpRequestExploreMonsterList request)
		{
			this.request_ = request;
		}
		protected override void cmdEntry()
		{
			SimJsonExploreMonsterList res = new SimJsonExploreMonsterList();
			Done(res);
		}
	}
}
