/*
 * Builds an HTTP request carrying an optional exploreId and parses the reply into
 * SimJsonExploreStart. The reply, whether it comes from Deserialize or from the dummy-server path
 * in cmdDummyServer, is stored in __jsonResult. The result-code, message and status getters all
 * read from there.
 */
using DRAROTEC;

namespace Simulation {
	public class SimSeqHttpRequestExploreStart : SimSeqHttpRequestBase {
		private int __exploreId;
		/// <summary>
		/// The flag records whether the setter ran, so an explicit 0 is still sent and an
		/// unassigned id is left out.
		/// </summary>
		private bool __exploreId__set = false;
		private SysCommandRequest request_;

		public SimSeqHttpRequestExploreStart()
		{
		}

		public int exploreId {
			set {
				__exploreId = value;
				__exploreId__set = true;
			}
			get { return __exploreId; }
		}
		private SimJsonExploreStart __jsonResult;
		public SimJsonExploreStart jsonResult {
			get { return __jsonResult;}
		}

		protected override string url {
			get { return @"/socialsv/game/explore/ExploreStart.do"; }
		}

		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest ) {
			if( __exploreId__set ) {
				// int.ToString is used to turn the id into a form field value.
				httpRequest.AddField( @"exploreId" , __exploreId.ToString() );
			}
		}

		protected override object Deserialize( string __jsonText )
		{
			// The reply is parsed from text and kept for the status getters.
			__jsonResult = SimJsonExploreStartSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader( __jsonText ) );
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 waits on a SimSeqDummyServerExploreStart sequence and moves on to phase 1.
			// Phase 1 collects that sequence's result and calls Done.
			switch( phase ) {
				case 0:
					WaitSequence( setupDummyServer_( new SimSeqDummyServerExploreStart( this ) ) );
					phase++;
					break;
				case 1:
					// The value becomes null if the dummy result is of another type, and the
					// getters then return -1 or an empty string.
					__jsonResult = lastRequest.result as SimJsonExploreStart;
					Done( __jsonResult );
					break;
				}
		}

		protected override int GetResCode()
		{
			// Gives -1 until a reply is stored. GetResStatus also uses -1 for that case.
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
