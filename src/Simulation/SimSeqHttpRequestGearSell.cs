/*
 * Builds a request to the GearSell path with an optional target string and estimated gold and
 * medal amounts, and parses the reply into a SimJsonGearSell. Each setter raises a matching flag
 * that setupField_ checks, and Deserialize stores the parsed reply. cmdDummyServer runs a dummy
 * server over two phases before taking its result.
 */
using System;
using DRAROTEC;

namespace Simulation
{
	//----------------------------------------------------------
	// 装備売却
	//----------------------------------------------------------
	public class SimSeqHttpRequestGearSell : SimSeqHttpRequestBase
	{
		// アクセスパラメータ
		private string __target;
		private bool __target__set = false;
		/// <summary>
		/// The estimates are plain ints, so an assigned 0 is sent as "0" and an unassigned estimate
		/// is not sent at all.
		/// </summary>
		private int __estimateGold;
		private bool __estimateGold__set = false;
		private int __estimateMedal;
		private bool __estimateMedal__set = false;

		// レスポンス結果
		private SimJsonGearSell __jsonResult;

		private SysCommandRequest request_;


		/// <summary>コンストラクタ</summary>
		public SimSeqHttpRequestGearSell()
		{
		}

		public string target
		{
			get { return __target; }
			// A null target still marks the field as set, and setupField_ then calls ToString on
			// it, so a non-null string must be assigned.
			set { __target = value; __target__set = true; }
		}

		public int estimateGold
		{
			get { return __estimateGold; }
			set { __estimateGold = value; __estimateGold__set = true; }
		}

		public int estimateMedal
		{
			get { return __estimateMedal; }
			set { __estimateMedal = value; __estimateMedal__set = true; }
		}

		public SimJsonGearSell jsonResult
		{
			get { return __jsonResult; }
		}
		
		/// <summary>ページアクセス先</summary>
		protected override string url
		{
			get { return "/socialsv/game/equip/GearSell.do"; }
		}

		/// <summary>各フィールドの設定</summary>
		protected override void setupField_(SysHttpRequest httpRequest)
		{
			if (__target__set) {
				httpRequest.AddField("target", __target.ToString());
			}
			if (__estimateGold__set) {
				// Only the flags decide what is sent. For example, with only target and
				// estimateGold = 300 assigned, two fields are added and estimateMedal is omitted.
				httpRequest.AddField("estimateGold", __estimateGold.ToString());
			}
			if (__estimateMedal__set) {
				httpRequest.AddField("estimateMedal", __estimateMedal.ToString());
			}
		}
		
		/// <summary>結果の読み取り</summary>
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonGearSellSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		/// <summary>ダミーサーバの実行</summary>
		protected override void cmdDummyServer()
		{
			switch (phase) {
			case 0:		// ダミーサーバのセットアップ
				WaitSequence(setupDummyServer_(new SimSeqDummyServerGearSell(this)));
				phase++;
				break;
			case 1:		// 実行結果の解析
				// When the result is not a SimJsonGearSell, the as cast gives null and the getters
				// fall back to -1 and an empty message.
				__jsonResult = lastRequest.result as SimJsonGearSell;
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
