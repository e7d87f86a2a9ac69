/*
 * Dummy-server handler for the profile request: it finishes immediately with a new SimJsonProfile
 * whose res and stat are 0 and whose strings are empty.
 */
using DRAROTEC;

namespace Simulation {
	public class SimSeqDummyServerProfile : SimSeqHttpDummyServerBase {
		private SimSeqHttpRequestProfile request_;
		public SimSeqDummyServerProfile( SimSeqHttpRequestProfile request ) {
			request_ = request;
		}
		protected override void cmdEntry() {
			var result = new SimJsonProfile();
			Done(result);
		}
	}
}
