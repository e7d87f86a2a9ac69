/*
 * Answers the multi-battle parameter request locally: cmdEntry hands a new
 * SimJsonQuestMultiBattleParameter, with res 0, empty msg and default battle data, straight to
 * Done.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerQuestMultiBattleParameter : SimSeqHttpDummyServerBase
	{
		SimSeqHttpRequestQuestMultiBattleParameter request_;

		public SimSeqDummyServerQuestMultiBattleParameter(SimSeqHttpRequestQuestMultiBattleParameter request)
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			var result = new SimJsonQuestMultiBattleParameter();
			Done(result);
		}
	}
}
