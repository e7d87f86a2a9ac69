/*
 * Builds a request to the GearMerge path with an optional target ID and an optional sacrifice
 * string, and parses the reply as a SimJsonGearMerge. setupField_ adds only the fields whose
 * setter was called, and Deserialize keeps the parsed result for the getters. cmdDummyServer uses
 * a dummy server over two phases.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// 装備強化
	//----------------------------------------------------------
	public class SimSeqHttpRequestGearMerge : SimSeqHttpRequestBase
	{
		// アクセスパラメータ
		private long __target;
		/// <summary>
		/// These flags record which properties were assigned. Fields never assigned are left out of
		/// the request rather than sent as defaults.
		/// </summary>
		private bool __target__set = false;
		private string __sacrifice;			// 素材装備
		private bool __sacrifice__set = false;
		
		// レスポンス結果
		private SimJsonGearMerge __jsonResult;

		private SysCommandRequest request_;


		/// <summary>コンストラクタ</summary>
		public SimSeqHttpRequestGearMerge()
		{
		}

		public long target
		{
			get { return __target; }
			set { __target = value; __target__set = true; }
		}

		public string sacrifice
		{
			get { return __sacrifice; }
			// Assigning null still sets the flag, so the value must be non-null before setupField_
			// calls ToString on it.
			set { __sacrifice = value; __sacrifice__set = true; }
		}

		public SimJsonGearMerge jsonResult
		{
			get { return __jsonResult; }
		}
		
		/// <summary>ページアクセス先</summary>
		protected override string url
		{
			get { return "/socialsv/game/equip/GearMerge.do"; }
		}

		/// <summary>各フィールドの設定</summary>
		protected override void setupField_(SysHttpRequest httpRequest)
		{
			if (__target__set) {
				// For target = 12345, this adds the field target with the text 12345.
				httpRequest.AddField("target", __target.ToString());
			}
			if (__sacrifice__set) {
				httpRequest.AddField("sacrifice", __sacrifice.ToString());
			}
		}
		
		/// <summary>結果の読み取り</summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonGearMergeSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		/// <summary>ダミーサーバの実行</summary>
		protected override void cmdDummyServer()
		{
			switch (phase) {
			case 0:		// ダミーサーバのセットアップ
				WaitSequence(setupDummyServer_(new SimSeqDummyServerGearMerge(this)));
				phase++;
				break;
			case 1:		// 実行結果の解析
				__jsonResult = lastRequest.result as SimJsonGearMerge;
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
