/*
 * Dummy-server handler for the present-receive request: on entry it completes at once with a new,
 * default SimJsonPresentRecv.
 */
using DRAROTEC;

namespace Simulation {
	public class SimSeqDummyServerPresentRecv : SimSeqHttpDummyServerBase {
		private SimSeqHttpRequestPresentRecv request_;
		public SimSeqDummyServerPresentRecv( SimSeqHttpRequestPresentRecv request ) {
			request_ = request;
		}
		protected override void cmdEntry() {
			var result = new SimJsonPresentRecv();
			Done(result);
		}
	}
}
