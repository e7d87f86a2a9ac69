/*
 * Requests the quest menu from "/socialsv/game/quest/QuestMenu.do" and sends no form fields.
 * Deserialize parses response text into SimJsonQuestMenu and caches it for jsonResult and the
 * error getters. cmdDummyServer instead obtains the result from SimSeqDummyServerQuestMenu in two
 * phases.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestQuestMenu : SimSeqHttpRequestBase
	{
		SimJsonQuestMenu __jsonResult;
		SysCommandRequest request_;

		public SimSeqHttpRequestQuestMenu()
		{
		}

		public SimJsonQuestMenu jsonResult { get { return __jsonResult; } }

		protected override string url { get { return "/socialsv/game/quest/QuestMenu.do"; } }

		// ULFの変数に送信データをセット.
		protected override void setupField_(SysHttpRequest httpRequest)
		{ 
		}

		// レスポンスData → クラス.
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonQuestMenuSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		// ダミーサーバの呼び出し.
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				{ // ダミーサーバ処理を呼び出す.
					var dummy = new SimSeqDummyServerQuestMenu (this);
					WaitSequence (setupDummyServer_ (dummy));
					// Phase 0 starts the dummy sequence and waits on it. Case 1 runs only when
					// cmdDummyServer is entered again.
					phase++;
				}
				break;
			case 1:
				{ // 受信文字列をクラスデータに変換してから、設定されているロジックを使用する.
					// ロジックの作成が間に合っていないならnullが返るので、チェック送受信できれば.
					__jsonResult = lastRequest.result as SimJsonQuestMenu;
					// When lastRequest.result is null or another type, the as cast stores null, so
					// the getters below report -1 and an empty message.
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
