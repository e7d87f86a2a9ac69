/*
 * Builds an HTTP request with an optional exploreId field and parses the reply into
 * SimJsonExploreUnlock. Deserialize or the dummy-server path stores the reply in __jsonResult. The
 * overridden getters derive the result code, message and status from it.
 */
using DRAROTEC;

namespace Simulation {
	public class SimSeqHttpRequestExploreUnlock : SimSeqHttpRequestBase {
		private int __exploreId;
		/// <summary>
		/// Set only by the exploreId setter, so an id is sent only if it was assigned, even when
		/// the value is 0.
		/// </summary>
		private bool __exploreId__set = false;
		private SysCommandRequest request_;

		public SimSeqHttpRequestExploreUnlock()
		{
		}

		public int exploreId {
			set {
				__exploreId = value;
				__exploreId__set = true;
			}
			get { return __exploreId; }
		}
		private SimJsonExploreUnlock __jsonResult;
		public SimJsonExploreUnlock jsonResult {
			get { return __jsonResult;}
		}

		protected override string url {
			get { return @"/socialsv/game/explore/ExploreUnlock.do"; }
		}

		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest ) {
			if( __exploreId__set ) {
				// The id is written as decimal text via int.ToString.
				httpRequest.AddField( @"exploreId" , __exploreId.ToString() );
			}
		}

		protected override object Deserialize( string __jsonText )
		{
			// Kept in __jsonResult so that jsonResult and the status getters expose it.
			__jsonResult = SimJsonExploreUnlockSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader( __jsonText ) );
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 launches SimSeqDummyServerExploreUnlock, waits on it and advances to phase
			// 1. Phase 1 reads lastRequest.result and finishes.
			switch( phase ) {
				case 0:
					WaitSequence( setupDummyServer_( new SimSeqDummyServerExploreUnlock( this ) ) );
					phase++;
					break;
				case 1:
					// The as cast turns a result of any other type into null.
					__jsonResult = lastRequest.result as SimJsonExploreUnlock;
					Done( __jsonResult );
					break;
				}
		}

		protected override int GetResCode()
		{
			// No stored reply gives -1 here, -1 from GetResStatus and an empty message.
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
