/*
 * Builds an HTTP request with optional face and gender integers and parses the reply into
 * SimJsonFaceSet. Each value is paired with a flag, so setupField_ sends only what was assigned.
 * The stored reply, whether it comes from Deserialize or from the dummy-server path, supplies the
 * result code, message and status.
 */
using DRAROTEC;

namespace Simulation {
	public class SimSeqHttpRequestFaceSet : SimSeqHttpRequestBase {
		private int __face;
		/// <summary>
		/// Raised by the face setter, so a face of 0 is sent once assigned, while an unassigned
		/// face is omitted.
		/// </summary>
		private bool __face__set = false;
		private int __gender;
		/// <summary>
		/// Works the same way for gender.
		/// </summary>
		private bool __gender__set = false;
		private SysCommandRequest request_;

		public SimSeqHttpRequestFaceSet()
		{
		}

		public int face {
			set {
				__face = value;
				__face__set = true;
			}
			get { return __face; }
		}
		public int gender {
			set {
				__gender = value;
				__gender__set = true;
			}
			get { return __gender; }
		}
		private SimJsonFaceSet __jsonResult;
		public SimJsonFaceSet jsonResult {
			get { return __jsonResult;}
		}

		protected override string url {
			get { return @"/socialsv/game/tutorial/FaceSet.do"; }
		}

		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest ) {
			if( __face__set ) {
				// Values are written as decimal text via int.ToString. The face field comes before
				// gender when both are set.
				httpRequest.AddField( @"face" , __face.ToString() );
			}
			if( __gender__set ) {
				httpRequest.AddField( @"gender" , __gender.ToString() );
			}
		}

		protected override object Deserialize( string __jsonText )
		{
			// The parsed reply is held in __jsonResult, which also makes nextTutorialId available
			// through jsonResult.
			__jsonResult = SimJsonFaceSetSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader( __jsonText ) );
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 waits on SimSeqDummyServerFaceSet and moves to phase 1. Phase 1 reads that
			// result and calls Done.
			switch( phase ) {
				case 0:
					WaitSequence( setupDummyServer_( new SimSeqDummyServerFaceSet( this ) ) );
					phase++;
					break;
				case 1:
					// The value becomes null if the dummy result has another type.
					__jsonResult = lastRequest.result as SimJsonFaceSet;
					Done( __jsonResult );
					break;
				}
		}

		protected override int GetResCode()
		{
			// Gives -1 when no reply is stored, matching GetResStatus. The message in that case is
			// empty.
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
