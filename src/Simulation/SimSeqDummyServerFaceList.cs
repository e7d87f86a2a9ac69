using DRAROTEC;

namespace Simulation {
	public class SimSeqDummyServerFaceList : DRAROTEC.SimSeqHttpDummyServerBase {
		private SimSeqHttpRequestFaceList request_;

		public SimSeqDummyServerFaceList( SimSeqHttpRequestFaceList request )
		{
			request_ = request;
		}

		protected override void cmdEntry()
		{
			// The reply has res 0, stat 0, an empty msg and an empty faces array.
			var ret_ = new SimJsonFaceList();
			Done( ret_ );
		}
	}
}
