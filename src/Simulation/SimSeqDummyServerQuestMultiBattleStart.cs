/*
 * Answers the multi-battle start request locally: cmdEntry passes a new
 * SimJsonQuestMultiBattleStart with empty host, port 0 and res 0 to Done.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerQuestMultiBattleStart : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestQuestMultiBattleStart request_;

		public SimSeqDummyServerQuestMultiBattleStart(SimSeqHttpRequestQuestMultiBattleStart request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			var result = new SimJsonQuestMultiBattleStart();
			Done(result);
		}
	}
}
