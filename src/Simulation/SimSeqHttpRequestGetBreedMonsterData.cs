/*
 * Builds a request for breeding data at the GetBreedMonsterData path, with an optional player ID
 * and two boolean switches, and parses the reply into a SimJsonGetBreedMonsterData. The setters
 * flag which fields to post, and Deserialize keeps the parsed object for jsonResult and the
 * getters. cmdDummyServer first sets up a dummy server and then reads its result.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// 育成データの取得
	//----------------------------------------------------------
	public class SimSeqHttpRequestGetBreedMonsterData : SimSeqHttpRequestBase
	{
		// アクセスパラメータ
		private int __playerId;
		/// <summary>
		/// A flag per parameter lets an assigned false or 0 be sent while unassigned parameters are
		/// omitted.
		/// </summary>
		private bool __playerId__set = false;
		private bool __isExceed;
		private bool __isExceed__set = false;
		private bool __isPvp;			// PVP用
		private bool __isPvp__set = false;
		
		// レスポンス結果
		private SimJsonGetBreedMonsterData __jsonResult;

		private SysCommandRequest request_;


		/// <summary>コンストラクタ</summary>
		public SimSeqHttpRequestGetBreedMonsterData()
		{
		}

		public int playerId
		{
			get { return __playerId; }
			set { __playerId = value; __playerId__set = true; }
		}

		public bool isExceed
		{
			get { return __isExceed; }
			set { __isExceed = value; __isExceed__set = true; }
		}

		public bool isPvp
		{
			get { return __isPvp; }
			set { __isPvp = value; __isPvp__set = true; }
		}

		public SimJsonGetBreedMonsterData jsonResult
		{
			get { return __jsonResult; }
		}
		
		/// <summary>ページアクセス先</summary>
		protected override string url
		{
			get { return "/socialsv/game/breed/GetBreedMonsterData.do"; }
		}

		/// <summary>各フィールドの設定</summary>
		protected override void setupField_(SysHttpRequest httpRequest)
		{
			if (__playerId__set) {
				httpRequest.AddField("playerId", __playerId.ToString());
			}
			if (__isExceed__set) {
				// bool.ToString gives "True" or "False", so isExceed = true posts the capitalised
				// text True.
				httpRequest.AddField("isExceed", __isExceed.ToString());
			}
			if (__isPvp__set) {
				httpRequest.AddField("isPvp", __isPvp.ToString());
			}
		}
		
		/// <summary>結果の読み取り</summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonGetBreedMonsterDataSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		/// <summary>ダミーサーバの実行</summary>
		protected override void cmdDummyServer()
		{
			switch (phase) {
			case 0:		// ダミーサーバのセットアップ
				// Phase 0 creates a dummy server bound to this request and passes its setup to
				// WaitSequence. phase is then advanced so the next call reads the result.
				WaitSequence(setupDummyServer_(new SimSeqDummyServerGetBreedMonsterData(this)));
				phase++;
				break;
			case 1:		// 実行結果の解析
				__jsonResult = lastRequest.result as SimJsonGetBreedMonsterData;
				Done(__jsonResult);
				break;
			}
		}

		/// <summary>リザルトコードの取得</summary>
		protected override int GetResCode()
		{
			if (__jsonResult == null) return -1;
			return __jsonResult.res;
		}

		/// <summary>エラー文を取得</summary>
		protected override string GetErrorMessage()
		{
			if (__jsonResult == null) return String.Empty;
			return __jsonResult.msg;
		}

		/// <summary>通信ステータスを取得</summary>
		protected override int GetResStatus()
		{
			// Returns -1 as the status while no result has been parsed.
			if (__jsonResult == null) return -1;
			return __jsonResult.stat;
		}
	}
}
