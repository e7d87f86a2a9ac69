/*
 * Answers a blacklist info request locally: cmdEntry builds a result with res 0, an empty message
 * and an empty player list, and passes it to Done.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerBlacklistInfo : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestBlacklistInfo request_;

		public SimSeqDummyServerBlacklistInfo(SimSeqHttpRequestBlacklistInfo request)
		{
			this.request_ = request;
		}

		protected override void cmdEntry()
		{
			SimJsonBlacklistInfo result = new SimJsonBlacklistInfo
			{
				res = 0,
				msg = string.Empty,
				black_list = new SimJsonPlayerData[0]
			};
			this.Done(result);
		}
	}
}
