/*
 * Builds the multi-battle start request. Each of the nine parameters has a backing field and a
 * __set flag that its setter raises, and setupField_ adds only flagged parameters as form fields.
 * The response becomes a SimJsonQuestMultiBattleStart either through Deserialize or through a
 * local dummy server that cmdDummyServer runs in two phases.
 */
using UnityEngine;
using DRAROTEC;
using System.Globalization;

namespace Simulation
{
	public class SimSeqHttpRequestQuestMultiBattleStart : SimSeqHttpRequestBase
	{
		int __questId;
		/// <summary>
		/// The flag, not the value, decides whether a parameter is sent. Setting questId to 0 still
		/// sends "0", while never setting it sends nothing.
		/// </summary>
		bool __questId__set;
		float __pos_x;
		bool __pos_x__set;
		float __pos_y;
		bool __pos_y__set;
		int __rec;
		bool __rec__set;
		int __requirement;
		bool __requirement__set;
		string __comment;
		bool __comment__set;
		int __continueLimit;
		bool __continueLimit__set;
		int __auto;
		bool __auto__set;
		int __premium;
		bool __premium__set;

		SimJsonQuestMultiBattleStart __jsonResult;
		SysCommandRequest request_;

		public SimSeqHttpRequestQuestMultiBattleStart()
		{
		}

		/// <summary>
		/// Setters only ever raise flags, and nothing in this class clears them, so a parameter
		/// stays flagged for the object's lifetime.
		/// </summary>
		public int questId { get { return __questId; } set { __questId = value; __questId__set = true; } }

		public float pos_x { get { return __pos_x; } set { __pos_x = value; __pos_x__set = true; } }

		public float pos_y { get { return __pos_y; } set { __pos_y = value; __pos_y__set = true; } }

		public int rec { get { return __rec; } set { __rec = value; __rec__set = true; } }

		public int requirement { get { return __requirement; } set { __requirement = value; __requirement__set = true; } }

		public string comment { get { return __comment; } set { __comment = value; __comment__set = true; } }

		public int continueLimit { get { return __continueLimit; } set { __continueLimit = value; __continueLimit__set = true; } }

		public int auto { get { return __auto; } set { __auto = value; __auto__set = true; } }

		public int premium { get { return __premium; } set { __premium = value; __premium__set = true; } }

		public SimJsonQuestMultiBattleStart jsonResult { get { return __jsonResult; } }

		protected override string url { get { return "/socialsv/game/quest/QuestMultiBattleStart.do"; } }

		// ULFの変数に送信データをセット.
		protected override void setupField_(SysHttpRequest httpRequest)
		{ 
			// After questId = 12 and pos_x = 1.5f, only questId "12" and pos_x "1.5" are added,
			// and the other seven keys are left out.
			if (__questId__set) {httpRequest.AddField("questId", __questId.ToString());}
			if (__pos_x__set) {httpRequest.AddField("pos_x", __pos_x.ToString(CultureInfo.InvariantCulture));}
			// Positions use the invariant culture, so the decimal separator is the same on every
			// device.
			if (__pos_y__set) {httpRequest.AddField("pos_y", __pos_y.ToString(CultureInfo.InvariantCulture));}
			if (__rec__set) {httpRequest.AddField("rec", __rec.ToString());}
			if (__requirement__set) {httpRequest.AddField("requirement", __requirement.ToString());}
			// comment must be non-null once set, because __comment.ToString() is called on it
			// here.
			if (__comment__set) {httpRequest.AddField("comment", __comment.ToString());}
			if (__continueLimit__set) {httpRequest.AddField("continueLimit", __continueLimit.ToString());}
			if (__auto__set) {httpRequest.AddField("auto", __auto.ToString());}
			if (__premium__set) {httpRequest.AddField("premium", __premium.ToString());}
		}

		// レスポンスData → クラス.
		protected override object Deserialize(string __jsonText)
		{
			// The parsed result is cached so jsonResult and the error getters can read it
			// afterwards.
			__jsonResult = SimJsonQuestMultiBattleStartSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		// ダミーサーバの呼び出し.
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				{ // ダミーサーバ処理を呼び出す.
					var dummy = new SimSeqDummyServerQuestMultiBattleStart (this);
					// WaitSequence waits on the dummy server sequence, and phase++ makes the next
					// entry take case 1.
					WaitSequence (setupDummyServer_ (dummy));
					phase++;
				}
				break;
			case 1:
				{ // 受信文字列をクラスデータに変換してから、設定されているロジックを使用する.
					// ロジックの作成が間に合っていないならnullが返るので、チェック送受信できれば.
					__jsonResult = lastRequest.result as SimJsonQuestMultiBattleStart;
					// A missing or mistyped dummy result becomes null through the as cast, which
					// makes GetResCode and GetResStatus return -1.
					Done(__jsonResult);
				}
				break;
			}
		}

		// レスポンスから共通エラー判定用のデータを取得する.

		protected override int GetResCode() { return (__jsonResult != null) ? __jsonResult.res : -1; }

		protected override string GetErrorMessage() { return (__jsonResult != null) ? __jsonResult.msg : string.Empty; }

		protected override int GetResStatus() { return (__jsonResult != null) ? __jsonResult.stat : -1; }
	}
}
