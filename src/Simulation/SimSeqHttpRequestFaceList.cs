/*
 * Builds an HTTP request with no form fields and parses the reply into SimJsonFaceList. The reply
 * comes either from Deserialize or from the dummy-server path, and it is stored so that the
 * result-code, message and status getters can read it.
 */
using DRAROTEC;

namespace Simulation {
	public class SimSeqHttpRequestFaceList : SimSeqHttpRequestBase {
		private SysCommandRequest request_;

		public SimSeqHttpRequestFaceList()
		{
		}
		private SimJsonFaceList __jsonResult;
		public SimJsonFaceList jsonResult {
			get { return __jsonResult;}
		}

		protected override string url {
			get { return @"/socialsv/game/tutorial/FaceList.do"; }
		}

		/// <summary>
		/// The request has no parameters, so no fields are added.
		/// </summary>
		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest ) {
		}

		protected override object Deserialize( string __jsonText )
		{
			// Parses the reply text and keeps the result for jsonResult and the getters.
			__jsonResult = SimJsonFaceListSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader( __jsonText ) );
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 starts SimSeqDummyServerFaceList and waits for it. Phase 1 takes that
			// sequence's result and completes.
			switch( phase ) {
				case 0:
					WaitSequence( setupDummyServer_( new SimSeqDummyServerFaceList( this ) ) );
					phase++;
					break;
				case 1:
					// The value stays null if the result is not a SimJsonFaceList.
					__jsonResult = lastRequest.result as SimJsonFaceList;
					Done( __jsonResult );
					break;
				}
		}

		protected override int GetResCode()
		{
			// Gives -1 without a reply. GetResStatus does likewise, and GetErrorMessage gives an
			// empty string.
			return __jsonResult == null ? -1 : __jsonResult.res;
		}

		protected override string GetErrorMessage()
		{
			return __jsonResult == null ? string.Empty : __jsonResult.msg;
		}

		protected override int GetResStatus()
		{
			return __jsonResult == null ? -1 : __jsonResult.stat;
		}
	}
}
