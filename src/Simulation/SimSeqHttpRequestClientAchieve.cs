/*
 * Sends the client-achieve request with an optional achievementId and keeps the parsed reply in
 * __jsonResult, which jsonResult and the error accessors read. Deserialize fills it from response
 * text through SimJsonClientAchieveSerializer, and cmdDummyServer fills it from
 * SimSeqDummyServerClientAchieve.
 */
namespace Simulation
{
	/// <summary>
	/// 達成状態をクリアにする
	/// </summary>
	public class SimSeqHttpRequestClientAchieve : SimSeqHttpRequestBase
	{
		private int __achievementId;
		/// <summary>
		/// The achievementId setter sets this flag, so any assigned value, 0 included, is sent, and
		/// an id never assigned is left out.
		/// </summary>
		private bool __achievementId__set = false;
		private SimJsonClientAchieve __jsonResult = null;
		private DRAROTEC.SysCommandRequest request_ = null;

		/// <summary>
		/// 達成状態をクリアにする達成ID
		/// </summary>
		public int achievementId
		{ get{ return __achievementId; } set { __achievementId = value; __achievementId__set = true;} }
		
		/// <summary>
		/// JSON結果データ
		/// </summary>
		public SimJsonClientAchieve jsonResult { get{return __jsonResult;} }
		
		/// <summary>
		/// URL
		/// </summary>
		protected override string url { get{ return "/socialsv/game/mission/ClientAchieve.do"; } }
		
		/// <summary>
		/// リクエストに各フィールドを追加を行う
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			// The id is sent as its ToString text; for example, achievementId = 15 adds field
			// achievementId with value "15".
			if(__achievementId__set) { httpRequest.AddField( "achievementId", __achievementId.ToString() ); }
		}
		
		/// <summary>
		/// JSON文字列のデシリアライズを行う・
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonClientAchieveSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText) );
			return __jsonResult;
		}

		/// <summary>
		/// ダミーサーバのシーケンス
		/// </summary>
		protected override void cmdDummyServer()
		{
			// Phase 0 starts the dummy sequence and waits. Phase 1 casts its result, so a result
			// of another type leaves __jsonResult null and GetResCode returns -1.
			switch(phase) {
			case 0:
				// リクエストからのシーケンスを実行
				WaitSequence( setupDummyServer_( new SimSeqDummyServerClientAchieve( this ) ) );
				++phase;
				break;
			case 1:
				// 結果を設定して終了する
				__jsonResult = lastRequest.result as SimJsonClientAchieve;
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
			// Returns an empty string, not null, when no reply is stored.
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
	} // SimSeqHttpRequestClientAchieve
} // Simulation
