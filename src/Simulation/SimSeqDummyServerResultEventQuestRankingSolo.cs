/*
 * Answers the solo ranking result call locally. It finishes with a default reply whose numbers are
 * 0, message is empty and nested results are freshly built.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerResultEventQuestRankingSolo : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestResultEventQuestRankingSolo												request_;
		
		/// <summary>
		/// Keeps the calling request in request_, though cmdEntry builds its reply without it.
		/// </summary>
		public SimSeqDummyServerResultEventQuestRankingSolo(SimSeqHttpRequestResultEventQuestRankingSolo request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			SimJsonResultEventQuestRankingSolo __instanceSimJsonResultEventQuestRankingSolo = new SimJsonResultEventQuestRankingSolo();
			Done(__instanceSimJsonResultEventQuestRankingSolo);
		}
	}
}
