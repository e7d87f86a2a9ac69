/*
 * Log-info request sequence. lastLogId and gvgId are sent as fields only once assigned, and
 * Deserialize parses the reply from GvGLogInfo.do into jsonResult. In dummy-server mode,
 * cmdDummyServer takes its reply from SimSeqDummyServerGvGLogInfo. Code, status and message come
 * from jsonResult, falling back to -1 or empty text when it is null.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestGvGLogInfo : SimSeqHttpRequestBase
	{
		public long lastLogId {
			get { return __lastLogId; }
			set { __lastLogId = value; __lastLogId__set = true; }
		}
		private long __lastLogId;
		private bool __lastLogId__set;
	
		public int gvgId {
			get { return __gvgId; }
			set { __gvgId = value; __gvgId__set = true; }
		}
		private int __gvgId;
		private bool __gvgId__set;
	
		public SimJsonGvGLogInfo jsonResult { get { return __jsonResult; } }
		private SimJsonGvGLogInfo __jsonResult;
	
		private SysCommandRequest request_;
	
		override protected string url { get {
			return @"/socialsv/game/gvg/GvGLogInfo.do";
		} }
	
		override protected void setupField_( SysHttpRequest httpRequest )
		{
			// Values go out as their ToString() text; for example, lastLogId 1234 sends "1234",
			// while an unassigned lastLogId sends nothing rather than 0.
			if ( __lastLogId__set ) {
				httpRequest.AddField( "lastLogId", __lastLogId.ToString() );
			}
			if ( __gvgId__set ) {
				httpRequest.AddField( "gvgId", __gvgId.ToString() );
			}
		}
	
		override protected object Deserialize( string __jsonText )
		{
			__jsonResult = SimJsonGvGLogInfoSerializer.DeserializeJsonReader( new SysJsonReader( __jsonText ) );
			return __jsonResult;
		}
	
		override protected void cmdDummyServer()
		{
			// Branch 1 only runs after phase 0 has advanced phase; any other phase value does
			// nothing here.
			switch ( phase ) {
				case 0:
					WaitSequence( setupDummyServer_( new SimSeqDummyServerGvGLogInfo( this ) ) );
					phase++;
					break;

				case 1:
					__jsonResult = lastRequest.result as SimJsonGvGLogInfo;
					Done( __jsonResult );
					break;
			}
		}
	
		override protected int GetResCode() { return __jsonResult != null ? __jsonResult.res : -1; }
		override protected string GetErrorMessage() { return __jsonResult != null ? __jsonResult.msg : string.Empty; }
		override protected int GetResStatus() { return __jsonResult != null ? __jsonResult.stat : -1; }
	}
}
