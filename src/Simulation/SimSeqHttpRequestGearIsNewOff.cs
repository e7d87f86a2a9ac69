/*
 * Builds a request to the GearIsNewOff path with no parameters and turns its JSON reply into a
 * SimJsonGearIsNewOff. Deserialize keeps the parsed object in __jsonResult so that jsonResult and
 * the result getters can read it. In dummy mode, cmdDummyServer first sets up a dummy server and
 * then reads its result.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// 装備NewOff
	//----------------------------------------------------------
	public class SimSeqHttpRequestGearIsNewOff : SimSeqHttpRequestBase
	{
		// レスポンス結果
		private SimJsonGearIsNewOff __jsonResult;

		private SysCommandRequest request_;


		/// <summary>コンストラクタ</summary>
		public SimSeqHttpRequestGearIsNewOff()
		{
		}

		public SimJsonGearIsNewOff jsonResult
		{
			get { return __jsonResult; }
		}
		
		/// <summary>ページアクセス先</summary>
		protected override string url
		{
			get { return "/socialsv/game/equip/GearIsNewOff.do"; }
		}

		/// <summary>各フィールドの設定</summary>
		protected override void setupField_(SysHttpRequest httpRequest)
		{
		}
		
		/// <summary>結果の読み取り</summary>
		protected override object Deserialize(string __jsonText)
		{
			// Replaces any earlier result. The same object is stored for jsonResult and is also
			// returned.
			__jsonResult = SimJsonGearIsNewOffSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		/// <summary>ダミーサーバの実行</summary>
		protected override void cmdDummyServer()
		{
			switch (phase) {
			case 0:		// ダミーサーバのセットアップ
				WaitSequence(setupDummyServer_(new SimSeqDummyServerGearIsNewOff(this)));
				phase++;
				break;
			case 1:		// 実行結果の解析
				__jsonResult = lastRequest.result as SimJsonGearIsNewOff;
				Done(__jsonResult);
				break;
			}
		}

		/// <summary>リザルトコードの取得</summary>
		protected override int GetResCode()
		{
			// -1 is returned instead of a result code before any reply is parsed, or when the
			// dummy result was of another type.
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
