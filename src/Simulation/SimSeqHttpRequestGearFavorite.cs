/*
 * Builds a request to the GearFavorite path: optional target and value fields are posted, and the
 * JSON reply becomes a SimJsonGearFavorite. In dummy mode, cmdDummyServer runs in two phases,
 * first setting up a dummy server and then taking its result. The three getters report -1 or an
 * empty string while no result exists.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// お気に入りセット
	//----------------------------------------------------------
	public class SimSeqHttpRequestGearFavorite : SimSeqHttpRequestBase
	{
		// アクセスパラメータ
		private long __target;
		/// <summary>
		/// Each parameter has a set flag, so only properties that were assigned are sent. An
		/// assigned 0 is still sent as "0".
		/// </summary>
		private bool __target__set = false;
		private int __value;
		private bool __value__set = false;

		// レスポンス結果
		private SimJsonGearFavorite __jsonResult;

		private SysCommandRequest request_;


		/// <summary>コンストラクタ</summary>
		public SimSeqHttpRequestGearFavorite()
		{
		}

		public long target
		{
			get { return __target; }
			set { __target = value; __target__set = true; }
		}

		public int value
		{
			get { return __value; }
			set { __value = value; __value__set = true; }
		}

		public SimJsonGearFavorite jsonResult
		{
			get { return __jsonResult; }
		}
		
		/// <summary>ページアクセス先</summary>
		protected override string url
		{
			get { return "/socialsv/game/equip/GearFavorite.do"; }
		}

		/// <summary>各フィールドの設定</summary>
		protected override void setupField_(SysHttpRequest httpRequest)
		{
			if (__target__set) {
				httpRequest.AddField("target", __target.ToString());
			}
			if (__value__set) {
				httpRequest.AddField("value", __value.ToString());
			}
		}
		
		/// <summary>結果の読み取り</summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonGearFavoriteSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		/// <summary>ダミーサーバの実行</summary>
		protected override void cmdDummyServer()
		{
			switch (phase) {
			case 0:		// ダミーサーバのセットアップ
				WaitSequence(setupDummyServer_(new SimSeqDummyServerGearFavorite(this)));
				// Advancing phase makes the following call go to case 1 and read the dummy
				// server's result.
				phase++;
				break;
			case 1:		// 実行結果の解析
				// The as cast yields null for any other result type, which GetResCode then reports
				// as -1.
				__jsonResult = lastRequest.result as SimJsonGearFavorite;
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
			if (__jsonResult == null) return -1;
			return __jsonResult.stat;
		}
	}
}
