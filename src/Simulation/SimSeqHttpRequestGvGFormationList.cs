/*
 * Formation-list request sequence for the GvGFormationList.do path, and it sends no fields.
 * Deserialize parses the reply into jsonResult, and in dummy-server mode cmdDummyServer obtains
 * the reply from SimSeqDummyServerGvGFormationList. The result accessors fall back to -1 and empty
 * text when jsonResult is null.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestGvGFormationList : SimSeqHttpRequestBase
	{
		public SimJsonGvGFormationList jsonResult { get { return __jsonResult; } }
		private SimJsonGvGFormationList __jsonResult;
	
		private SysCommandRequest request_;
	
		override protected string url { get {
			return @"/socialsv/game/gvg/GvGFormationList.do";
		} }
	
		override protected void setupField_( SysHttpRequest httpRequest )
		{
		}
	
		override protected object Deserialize( string __jsonText )
		{
			__jsonResult = SimJsonGvGFormationListSerializer.DeserializeJsonReader( new SysJsonReader( __jsonText ) );
			return __jsonResult;
		}
	
		override protected void cmdDummyServer()
		{
			// Phase 0 starts the dummy server sequence and advances phase, so the next call takes
			// branch 1. Branch 1 reads lastRequest.result, and the as cast yields null for any
			// other type.
			switch ( phase ) {
				case 0:
					WaitSequence( setupDummyServer_( new SimSeqDummyServerGvGFormationList( this ) ) );
					phase++;
					break;

				case 1:
					__jsonResult = lastRequest.result as SimJsonGvGFormationList;
					Done( __jsonResult );
					break;
			}
		}
	
		override protected int GetResCode() { return __jsonResult != null ? __jsonResult.res : -1; }
		override protected string GetErrorMessage() { return __jsonResult != null ? __jsonResult.msg : string.Empty; }
		override protected int GetResStatus() { return __jsonResult != null ? __jsonResult.stat : -1; }
	}
}
