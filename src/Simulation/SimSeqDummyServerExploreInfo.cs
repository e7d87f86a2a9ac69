/*
 * Answers the explore-info request in simulation with a default SimJsonExploreInfo: res and stat
 * are 0, msg is empty and its arrays are empty.
 */
namespace Simulation {
	/// <summary>探索情報</summary>
	public class SimSeqDummyServerExploreInfo : DRAROTEC.SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestExploreInfo		request_;
		public SimSeqDummyServerExploreInfo(SimSeqHttpRequestExploreInfo request)
		{
			this.request_ = request;
		}
		protected override void cmdEntry()
		{
			SimJsonExploreInfo res = new SimJsonExploreInfo();
			Done(res);
		}
	}
}
