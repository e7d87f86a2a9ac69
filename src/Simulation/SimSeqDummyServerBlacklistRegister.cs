/*
 * Local answer to a blacklist register request: cmdEntry completes with a new
 * SimJsonBlacklistRegister, whose res and stat are 0 and whose msg is empty.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerBlacklistRegister : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestBlacklistRegister request_;

		public SimSeqDummyServerBlacklistRegister(SimSeqHttpRequestBlacklistRegister request)
		{
			this.request_ = request;
		}

		protected override void cmdEntry()
		{
			SimJsonBlacklistRegister result = new SimJsonBlacklistRegister();
			this.Done(result);
		}
	}
}
