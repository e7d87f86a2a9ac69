/*
 * Stub server step for the Apple purchase-completion request: cmdEntry finishes at once by passing
 * Done a new SimJsonCompleteIapPurchaseApple with zero codes, an empty msg and a new cp_result.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerCompleteIapPurchaseApple : SimSeqHttpDummyServerBase {
		SimSeqHttpRequestCompleteIapPurchaseApple request_;

		public SimSeqDummyServerCompleteIapPurchaseApple(SimSeqHttpRequestCompleteIapPurchaseApple request)
		{
			this.request_ = request;
		}
		
		protected override void cmdEntry()
		{
			SimJsonCompleteIapPurchaseApple res = new SimJsonCompleteIapPurchaseApple();
			Done( res );
		}
	}
}
