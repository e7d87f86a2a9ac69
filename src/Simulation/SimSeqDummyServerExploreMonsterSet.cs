/*
 * Answers the monster-registration request in simulation with a default SimJsonExploreMonsterSet,
 * so res and stat are 0 and msg is empty.
 */
namespace Simulation {
	/// <summary>モンスター登録</summary>
	public class SimSeqDummyServerExploreMonsterSet : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestExploreMonsterSet		request_;
		public SimSeqDummyServerExploreMonsterSet(SimSeqHttpRequestExploreMonsterSet request)
		{
			this.request_ = request;
		}
		protected override void cmdEntry()
		{
			SimJsonExploreMonsterSet res = new SimJsonExploreMonsterSet();
			Done(res);
		}
	}
}
