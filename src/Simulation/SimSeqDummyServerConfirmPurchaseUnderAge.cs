/*
 * Stub server step for the under-age purchase confirmation: cmdEntry passes Done a new
 * SimJsonConfirmPurchaseUnderAge whose codes are zero and whose strings are empty.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqDummyServerConfirmPurchaseUnderAge : SimSeqHttpDummyServerBase {
		SimSeqHttpRequestConfirmPurchaseUnderAge request_;

		public SimSeqDummyServerConfirmPurchaseUnderAge(SimSeqHttpRequestConfirmPurchaseUnderAge request)
		{
			this.request_ = request;
		}
		
		protected override void cmdEntry()
		{
			SimJsonConfirmPurchaseUnderAge res = new SimJsonConfirmPurchaseUnderAge();
			Done( res );
		}
	}
}
