/*
 * Dummy server step for a gacha purchase. Its entry completes at once with a default
 * SimJsonGachaPurchase: res 0, stat 0 and empty arrays.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerGachaPurchase : SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestGachaPurchase request_;

		public SimSeqDummyServerGachaPurchase( SimSeqHttpRequestGachaPurchase request )
		{
			request_ = request;
		}
		protected override void cmdEntry()
		{
			var json = new SimJsonGachaPurchase();
			Done(json);
		}
	}
}
