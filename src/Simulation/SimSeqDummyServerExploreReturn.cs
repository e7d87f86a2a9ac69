using DRAROTEC;

namespace Simulation {
	public class SimSeqDummyServerExploreReturn : DRAROTEC.SimSeqHttpDummyServerBase {
		private SimSeqHttpRequestExploreReturn request_;

		public SimSeqDummyServerExploreReturn( SimSeqHttpRequestExploreReturn request )
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			// The result has res 0, msg empty and stat 0.
			var ret_ = new SimJsonExploreReturn();
			Done( ret_ );
		}
	}
}
