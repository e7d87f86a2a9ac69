/*
 * Sends a competitive solo battle parameter request and turns the JSON reply into a
 * SimJsonComSoloBattleParameter model. The quest, helper user and deck numbers are posted as form
 * fields to a fixed path. The parsed model is cached so the base class can read its res, msg and
 * stat values. In dummy-server mode, cmdDummyServer runs over two phases. It first starts
 * SimSeqDummyServerComSoloBattleParameter and waits for it. It then takes that sequence's result
 * as the model and finishes.
 */
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// 競技ソロバトルパラメータ取得（ダミーサーバー）
	/// </summary>
	public class SimSeqDummyServerComSoloBattleParameter	: SimSeqHttpDummyServerBase
	{
		private SimSeqHttpRequestComSoloBattleParameter request_ ;
		public SimSeqDummyServerComSoloBattleParameter(SimSeqHttpRequestComSoloBattleParameter request)
		{
			request_ = request ;
		}
		
		/// <summary>
		/// シークエンス処理本体
		/// </summary>
		protected override void cmdEntry() {
			// The dummy reply is a freshly built model with its field defaults: res 0, stat 0, cp
			// 0, empty msg and bgTexture, and zero-length arrays.
			SimJsonComSoloBattleParameter data = new SimJsonComSoloBattleParameter();
			Done(data);
		}
	}
	
	/// <summary>
	/// 競技ソロバトルパラメータ取得
	/// </summary>
	public class SimSeqHttpRequestComSoloBattleParameter	: SimSeqHttpRequestBase 
	{
		int __questId;
		/// <summary>
		/// クエストID
		/// </summary>
		public int questId {
			get { return __questId; }
			set { __questId = value; }
		}
		
		int __helperUserId;
		/// <summary>
		/// ヘルパーユーザーID
		/// </summary>
		public int helperUserId {
			get { return __helperUserId; }
			set { __helperUserId = value; }
		}
		
		int __deckNo;
		/// <summary>
		/// デッキ番号
		/// </summary>
		public int deckNo {
			get { return __deckNo; }
			set { __deckNo = value; }
		}
		
		
		/// <summary>
		/// 結果を受け取るアプリのモデル
		/// </summary>
		SimJsonComSoloBattleParameter __jsonResult;

		/// <summary>
		/// 結果を受け取るアプリのモデル
		/// </summary>
		public SimJsonComSoloBattleParameter jsonResult {
			get { return __jsonResult; }
		}

		/// <summary>
		/// URLの取得
		/// </summary>
		protected override string url {
			get {
				return "/socialsv/game/compe/ComSoloBattleParameter.do" ;
			}
		}

		SysCommandRequest request_ = null; 

		/// <summary>
		/// HTTPリクエスト用のパラメータの設定
		/// </summary>
		/// <param name="httpRequest">HTTPリクエスト</param>
		protected override void setupField_(SysHttpRequest httpRequest)
		{
			// Every field is always sent, zero included, as the text of its int value; for
			// example, deckNo 3 is sent as "3".
			httpRequest.AddField("questId", __questId.ToString()) ;
			httpRequest.AddField("helperUserId", __helperUserId.ToString()) ;
			httpRequest.AddField("deckNo", __deckNo.ToString()) ;
		}
		
		/// <summary>
		/// JSON結果の変換
		/// </summary>
		/// <param name="__jsonText">JSON文字列</param>
		/// <returns>JSON結果のモデル</returns>
		protected override object Deserialize(string __jsonText)
		{
			// The parsed model is kept in __jsonResult, which is where jsonResult and the res, msg
			// and stat getters below read from.
			__jsonResult = SimJsonComSoloBattleParameterSerializer.Deserialize(__jsonText);
			return __jsonResult;
		}

		/// <summary>
		/// シークエンス処理本体
		/// </summary>
		protected override void cmdDummyServer() {
			// phase 0 starts the dummy server and advances to phase 1, so the next pass collects
			// its result; any other phase value does nothing.
			switch (phase)
			{
				case 0:
				{
					WaitSequence(setupDummyServer_(new SimSeqDummyServerComSoloBattleParameter(this))) ;
					++phase ;
				}
				break ;
				case 1:
				{
					// `as` yields null when lastRequest.result is not this model type, and the
					// getters below then report -1 or an empty message.
					__jsonResult = lastRequest.result as SimJsonComSoloBattleParameter ;
					Done(__jsonResult);
				}
				break ;
			}
		}

		/// <summary>
		/// レスポンスコードの取得
		/// </summary>
		/// <returns>レスポンスコード</returns>
		protected override int GetResCode()
		{
			// -1 stands for "no parsed result yet", whether the request has not finished or
			// parsing gave null.
			if (__jsonResult == null)
				return -1;
			return __jsonResult.res;
		}

		/// <summary>
		/// エラーメッセージの取得
		/// </summary>
		/// <returns>エラーメッセージ</returns>
		protected override string GetErrorMessage()
		{
			if (__jsonResult == null)
				return string.Empty;
			return __jsonResult.msg;
		}
		
		
		
		/// <summary>
		/// 結果の使用状態の取得.列挙管理ができないため、クラス側でチェックする。
		/// シリアライズの型をint型だからIDチェックになっているから..
		/// </summary>
		/// <returns>使用可能かをチェックします</returns>
		protected override int GetResStatus()
		{
			// Like GetResCode, this returns -1 while no result is held; otherwise it returns the
			// stat value as parsed, defaulting to 0 when absent.
			if (__jsonResult == null)
				return -1;
			return __jsonResult.stat;
		}
	}
}
