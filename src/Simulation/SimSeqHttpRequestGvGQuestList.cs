/*
 * Requests the GvG quest list from a fixed server path and keeps the parsed SimJsonGvGQuestList in
 * __jsonResult. The jsonResult property and the code, message and status getters all read that
 * field.
 */
namespace Simulation {
	/** GvGクエスト一覧取得 */
	public class SimSeqHttpRequestGvGQuestList : SimSeqHttpRequestBase {
		private Simulation.SimJsonGvGQuestList __jsonResult;
	
		/** APIから返ってきたJsonデータを取得 */
		public Simulation.SimJsonGvGQuestList jsonResult {
			get {
				return __jsonResult;
			}
		}
		protected override string url {
			get {
				return "/socialsv/game/gvg/GvGQuestList.do";
			}
		}
	
		/** 署名つきリクエストのフィールドを設定する　*/
		protected override void setupField_( DRAROTEC.SysHttpRequest httpRequest )
		{
		}
	
		/// <summary>
		/// Caches the parsed response so the getters below can see it, then returns the same
		/// object.
		/// </summary>
		protected override object Deserialize( string __jsonText )
		{
			__jsonResult = Simulation.SimJsonGvGQuestListSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader( __jsonText ) );
			return __jsonResult;
		}
	
		protected override void cmdDummyServer()
		{
			// Phase 0 starts the dummy server and advances; on the next pass through this method,
			// in phase 1, the result is taken from lastRequest.
			switch( phase ) {
			case 0:
			{
				WaitSequence( setupDummyServer_( new Simulation.SimSeqDummyServerGvGQuestList( this ) ) );
				++phase;
				break;
			}
			case 1:
			{
				// The as cast yields null when the result is not a SimJsonGvGQuestList, and then
				// GetResCode and GetResStatus return -1.
				__jsonResult = lastRequest.result as Simulation.SimJsonGvGQuestList;
				Done( __jsonResult );
				break;
			}
			}
		}
	
		/// <summary>
		/// Before a response has been parsed, the code and status are -1 and the message is empty.
		/// </summary>
		override protected int GetResCode()
		{
			if( __jsonResult == null ) {
				return -1;
			}
			return __jsonResult.res;
		}
	
		override protected string GetErrorMessage()
		{
			if( __jsonResult == null ) {
				return string.Empty;
			}
			return __jsonResult.msg;
		}
	
		override protected int GetResStatus()
		{
			if( __jsonResult == null ) {
				return -1;
			}
			return __jsonResult.stat;
		}
	}

}
