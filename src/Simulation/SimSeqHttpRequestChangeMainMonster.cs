/*
 * Sends the main-monster change request with an optional breedId and keeps the parsed reply in
 * __jsonResult, which jsonResult and the error accessors read. Deserialize fills it from response
 * text through SimJsonChangeMainMonsterSerializer, and cmdDummyServer fills it from
 * SimSeqDummyServerChangeMainMonster instead.
 */
namespace Simulation
{
	/// <summary>
	/// メインモンスター変更送信(JSON Only)
	/// </summary>
	public class SimSeqHttpRequestChangeMainMonster : SimSeqHttpRequestBase
	{
		private int __breedId;
		/// <summary>
		/// Only the breedId setter sets this flag, so breedId = 0 is sent but a breedId never
		/// assigned is left out of the request.
		/// </summary>
		private bool __breedId__set = false;
		private SimJsonChangeMainMonster __jsonResult = null;
		private DRAROTEC.SysCommandRequest request_ = null;

		public int breedId
		{ get{ return __breedId; } set { __breedId = value; __breedId__set = true;} }
		
		/// <summary>
		/// JSON結果データ
		/// </summary>
		public SimJsonChangeMainMonster jsonResult { get{return __jsonResult;} }
		
		/// <summary>
		/// URL
		/// </summary>
		protected override string url { get{ return "/socialsv/game/breed/ChangeMainMonster.do"; } }
		
		/// <summary>
		/// リクエストに各フィールドを追加を行う
		/// </summary>
		protected override void setupField_(DRAROTEC.SysHttpRequest httpRequest)
		{
			if(__breedId__set) { httpRequest.AddField( "breedId", __breedId.ToString() ); }
		}
		
		/// <summary>
		/// JSON文字列のデシリアライズを行う・
		/// </summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonChangeMainMonsterSerializer.DeserializeJsonReader( new DRAROTEC.SysJsonReader(__jsonText) );
			return __jsonResult;
		}

		/// <summary>
		/// ダミーサーバのシーケンス
		/// </summary>
		protected override void cmdDummyServer()
		{
			// Runs over two calls: phase 0 starts the dummy sequence and waits on it, and phase 1
			// takes lastRequest.result. A result not of type SimJsonChangeMainMonster becomes
			// null.
			switch(phase) {
			case 0:
				// リクエストからのシーケンスを実行
				WaitSequence( setupDummyServer_( new SimSeqDummyServerChangeMainMonster( this ) ) );
				++phase;
				break;
			case 1:
				// 結果を設定して終了する
				__jsonResult = lastRequest.result as SimJsonChangeMainMonster;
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
			// -1 marks that no reply is stored yet. GetResStatus does the same, and
			// GetErrorMessage gives an empty string.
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
	} // SimSeqHttpRequestChangeMainMonster
} // Simulation
