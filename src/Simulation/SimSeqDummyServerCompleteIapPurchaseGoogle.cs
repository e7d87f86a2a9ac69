/*
 * Stub server step for the Google purchase-completion request: cmdEntry finishes immediately,
 * giving Done a new SimJsonCompleteIapPurchaseGoogle with zero codes, an empty msg and a fresh
 * cp_result.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerCompleteIapPurchaseGoogle : SimSeqHttpDummyServerBase {
		SimSeqHttpRequestCompleteIapPurchaseGoogle request_;

		public SimSeqDummyServerCompleteIapPurchaseGoogle(SimSeqHttpRequestCompleteIapPurchaseGoogle request)
		{
			this.request_ = request;
		}
		
		protected override void cmdEntry()
		{
			SimJsonCompleteIapPurchaseGoogle res = new SimJsonCompleteIapPurchaseGoogle();
			Done( res );
		}
	}
}
