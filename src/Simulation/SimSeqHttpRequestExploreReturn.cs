/*
 * Builds an HTTP request that sends optional exploreId and isUseCp fields and parses the reply
 * into SimJsonExploreReturn. setupField_ writes only the fields that were assigned. Deserialize
 * stores the parsed reply, and GetResCode, GetErrorMessage and GetResStatus read it afterwards.
 * cmdDummyServer can instead fill the same result from SimSeqDummyServerExploreReturn.
 */
using DRAROTEC;

namespace Simulation {
	public class SimSeqHttpRequestExploreReturn : SimSeqHttpRequestBase {
		private int __exploreId;
		/// <summary>
		/// Each value has its own flag. This lets an explicit 0 or false be sent while an
		/// unassigned field is left out.
		/// </summary>
		private bool __exploreId__set = false;
		private bool __isUseCp;
		private bool __isUseCp__set = false;
		private SysCommandRequest request_;

		public SimSeqHttpRequestExploreReturn()
		{
		}

		public int exploreId {
			set {
				__exploreId = value;
				__exploreId__set = true;
			}
			get { return __exploreId; }
		}
		public bool isUseCp {
			set {
				__isUseCp = value;
				__isUseCp__set = true;
			}
			get { return __isUseCp; }
		}
		private SimJsonExploreReturn __jsonResult;
		public SimJsonExploreReturn jsonResult {
			get { return __jsonResult;}
		}

		protected override string url {
			get { return @"/socialsv/game/explore/ExploreReturn.do"; }
		}

		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest ) {
			if( __exploreId__set ) {
				// Only fields whose flags were raised by their setters are added.
				httpRequest.AddField( @"exploreId" , __exploreId.ToString() );
			}
			if( __isUseCp__set ) {
				// bool.ToString gives True or False, with an initial capital letter.
				httpRequest.AddField( @"isUseCp" , __isUseCp.ToString() );
			}
		}

		protected override object Deserialize( string __jsonText )
		{
			// The parsed reply is kept in __jsonResult so that the status getters and jsonResult
			// can see it.
			__jsonResult = SimJsonExploreReturnSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader( __jsonText ) );
			return __jsonResult;
		}

		protected override void cmdDummyServer()
		{
			// Phase 0 starts the dummy-server sequence, waits for it and advances the phase. Phase
			// 1 takes that sequence's result and finishes with it.
			switch( phase ) {
				case 0:
					WaitSequence( setupDummyServer_( new SimSeqDummyServerExploreReturn( this ) ) );
					phase++;
					break;
				case 1:
					// The as cast leaves __jsonResult null if the result is not a
					// SimJsonExploreReturn.
					__jsonResult = lastRequest.result as SimJsonExploreReturn;
					Done( __jsonResult );
					break;
				}
		}

		protected override int GetResCode()
		{
			// Gives -1 when no reply has been stored. GetResStatus does the same, and
			// GetErrorMessage gives an empty string in that case.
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
