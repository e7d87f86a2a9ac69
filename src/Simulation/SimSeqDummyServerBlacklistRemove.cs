/*
 * cmdEntry completes at once with a new SimJsonBlacklistRemove, giving res 0, stat 0 and an empty
 * msg.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerBlacklistRemove : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestBlacklistRemove request_;

		public SimSeqDummyServerBlacklistRemove(SimSeqHttpRequestBlacklistRemove request)
		{
			this.request_ = request;
		}

		protected override void cmdEntry()
		{
			SimJsonBlacklistRemove result = new SimJsonBlacklistRemove();
			this.Done(result);
		}
	}
}
