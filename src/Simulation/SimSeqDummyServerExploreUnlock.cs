using DRAROTEC;

namespace Simulation {
	public class SimSeqDummyServerExploreUnlock : DRAROTEC.SimSeqHttpDummyServerBase {
		private SimSeqHttpRequestExploreUnlock request_;

		public SimSeqDummyServerExploreUnlock( SimSeqHttpRequestExploreUnlock request )
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			// The reply has res and stat at 0 and an empty msg.
			var ret_ = new SimJsonExploreUnlock();
			Done( ret_ );
		}
	}
}
