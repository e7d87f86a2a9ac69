using DRAROTEC;

namespace Simulation {
	public class SimSeqDummyServerExploreStart : DRAROTEC.SimSeqHttpDummyServerBase {
		private SimSeqHttpRequestExploreStart request_;

		public SimSeqDummyServerExploreStart( SimSeqHttpRequestExploreStart request )
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			// The reply has res and stat at 0 and msg empty, and Done hands it back.
			var ret_ = new SimJsonExploreStart();
			Done( ret_ );
		}
	}
}
