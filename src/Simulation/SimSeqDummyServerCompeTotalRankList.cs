/*
 * Stub server step for the total-ranking request: cmdEntry hands Done a new
 * SimJsonCompeTotalRankList whose counts are zero and whose lists are empty.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerCompeTotalRankList : SimSeqHttpDummyServerBase {
		SimSeqHttpRequestCompeTotalRankList request_;

		public SimSeqDummyServerCompeTotalRankList(SimSeqHttpRequestCompeTotalRankList request)
		{
			this.request_ = request;
		}
		
		protected override void cmdEntry()
		{
			SimJsonCompeTotalRankList res = new SimJsonCompeTotalRankList();
			Done( res );
		}
	}
}
