/*
 * Requests the chapter scenario list from its fixed path, sending no fields, and keeps the parsed
 * reply. Deserialize parses response text through SimJsonChapterScenarioListSerializer into
 * __jsonResult, and cmdDummyServer gets it from SimSeqDummyServerChapterScenarioList instead.
 * jsonResult and the error accessors all read that one field.
 */
namespace Simulation
{
	/// <summary>
	/// シナリオ一覧リクエスト(JSON Only)
	/// </summary>
	public class SimSeqHttpRequestChapterScenarioList : SimSeqHttpRequestBase
	{
		private SimJsonChapterScenarioList __jsonResult = null;
		private DRAROTEC.SysCommandRequest request_ = null;

		/// <summary>
		/// JSON結果データ
		/// </summary>
		public SimJsonChapterScenarioList jsonResult { get{return __jsonResult;} }
		
		/// <summary>
		/// URL
		/// </summary>
		protected override string url { get{ return "/socialsv/game/scenario/ChapterScenarioList.do"; } }
		
		/// <summary>
		/// リクエストに各フィールドを追加を行う
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
		}
		
		/// <summary>
		/// JSON文字列のデシリアライズを行う・
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonChapterScenarioListSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText) );
			return __jsonResult;
		}

		/// <summary>
		/// ダミーサーバのシーケンス
		/// </summary>
		protected override void cmdDummyServer()
		{
			// Phase 0 starts and waits on the dummy sequence, and phase 1 casts its result with
			// as, which gives null for any other type.
			switch(phase) {
			case 0:
				// リクエストからのシーケンスを実行
				WaitSequence( setupDummyServer_( new SimSeqDummyServerChapterScenarioList( this ) ) );
				++phase;
				break;
			case 1:
				// 結果を設定して終了する
				__jsonResult = lastRequest.result as SimJsonChapterScenarioList;
				Done( __jsonResult );
				break;
			}
		}

		#region ErrorHandling
		/// <summary>
		/// レスポンスコードを取得する
		/// </summary>
		protected override int GetResCode()
		{
			// Returns -1 until a reply is stored, otherwise res. GetResStatus does the same for
			// stat.
			if(__jsonResult == null) {
				return -1;
			}
			return __jsonResult.res;
		}
		/// <summary>
		/// エラーメッセージを取得する
		/// </summary>
		protected override string GetErrorMessage()
		{
			if(__jsonResult == null) {
				return string.Empty;
			}
			return __jsonResult.msg;
		}
		/// <summary>
		/// レスポンスステータスを取得する
		/// </summary>
		protected override int GetResStatus()
		{
			if(__jsonResult == null) {
				return -1;
			}
			return __jsonResult.stat;
		}
		#endregion // ErrorHandling
	} // SimSeqHttpRequestChapterScenarioList
} // Simulation
