using DRAROTEC;

namespace Simulation {
	public class SimSeqDummyServerFaceSet : DRAROTEC.SimSeqHttpDummyServerBase {
		private SimSeqHttpRequestFaceSet request_;

		public SimSeqDummyServerFaceSet( SimSeqHttpRequestFaceSet request )
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			// The reply has res, stat and nextTutorialId all at 0, and msg empty.
			var ret_ = new SimJsonFaceSet();
			Done( ret_ );
		}
	}
}
