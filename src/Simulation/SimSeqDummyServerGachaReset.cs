/*
 * Dummy server step for a gacha reset. Its entry completes at once with a default
 * SimJsonGachaReset: res 0 and stat 0.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerGachaReset : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestGachaReset request_;

		public SimSeqDummyServerGachaReset( SimSeqHttpRequestGachaReset request )
		{
			request_ = request;
		}
		protected override void cmdEntry()
		{
			var json = new SimJsonGachaReset();
			Done(json);
		}
	}
}
