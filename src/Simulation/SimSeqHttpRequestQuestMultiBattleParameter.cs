/*
 * Requests multi-battle parameters from "/socialsv/game/quest/QuestMultiBattleParameter.do" and
 * sends no form fields. Deserialize parses response text into SimJsonQuestMultiBattleParameter and
 * caches it. cmdDummyServer takes the same type from SimSeqDummyServerQuestMultiBattleParameter
 * instead.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSeqHttpRequestQuestMultiBattleParameter : SimSeqHttpRequestBase
	{
		SimJsonQuestMultiBattleParameter __jsonResult;
		SysCommandRequest request_;

		public SimSeqHttpRequestQuestMultiBattleParameter()
		{
		}

		public SimJsonQuestMultiBattleParameter jsonResult { get { return __jsonResult; } }

		protected override string url { get { return "/socialsv/game/quest/QuestMultiBattleParameter.do"; } }

		// ULFの変数に送信データをセット.
		protected override void setupField_(SysHttpRequest httpRequest)
		{ 
		}

		// レスポンスData → クラス.
		protected override object Deserialize(string __jsonText)
		{
			__jsonResult = SimJsonQuestMultiBattleParameterSerializer.DeserializeJsonReader(new SysJsonReader(__jsonText));
			return __jsonResult;
		}

		// ダミーサーバの呼び出し.
		protected override void cmdDummyServer()
		{
			switch(phase)
			{
			case 0:
				{ // ダミーサーバ処理を呼び出す.
					var dummy = new SimSeqDummyServerQuestMultiBattleParameter (this);
					// The dummy server receives this request object. After the wait is set up,
					// phase++ sends the next entry to case 1.
					WaitSequence (setupDummyServer_ (dummy));
					phase++;
				}
				break;
			case 1:
				{ // 受信文字列をクラスデータに変換してから、設定されているロジックを使用する.
					// ロジックの作成が間に合っていないならnullが返るので、チェック送受信できれば.
					__jsonResult = lastRequest.result as SimJsonQuestMultiBattleParameter;
					// If the dummy result is null or not this type, the as cast leaves null here.
					// GetResCode and GetResStatus then return -1, and GetErrorMessage returns an
					// empty string.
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
