/*
 * Answers the multi-battle result call locally. It finishes at once with a default reply: codes 0,
 * empty message and an empty nested quest result.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerResultQuestMultiBattle : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestResultQuestMultiBattle												request_;
		
		public SimSeqDummyServerResultQuestMultiBattle(SimSeqHttpRequestResultQuestMultiBattle request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			SimJsonResultQuestMultiBattle __instanceSimJsonResultQuestMultiBattle = new SimJsonResultQuestMultiBattle();
			Done(__instanceSimJsonResultQuestMultiBattle);
		}
	}
}
