/*
 * Requests deck data, returning to phase 0 to retry on each failure, and on success stores the
 * deck list and main deck number in SimParamManager before finishing.
 */
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// デッキ情報更新シーケンス
	/// </summary>
	public class SimSeqUpdateDeckData : SysSequenceBase
	{
		/// <summary>
		/// シーケンスを生成する.
		/// </summary>
		public SimSeqUpdateDeckData() : base()
		{
		}

		protected override void OnDestroy()
		{
		}

		protected override void cmdEntry()
		{
			switch( phase )
			{
			case 0: // ゼロはセカンドではなく初期フェーズを意味している。
				// デッキ情報をリクエスト
				WaitSequence(new SimSeqHttpRequestGetDeckData());

				phase++;
				break;
			case 1:
				// A failed request leaves the stored deck data unchanged until a later attempt
				// succeeds.
				if (SimHttpUtil.IsFail(lastRequest))
				{
					// 通信失敗なら再取得
					phase = 0;
				}
				else
				{
					SimParamManager.jsonDeckDatas = (lastRequest.result as SimJsonGetDeckData).deckData;
					SimParamManager.mainDeckNo = (lastRequest.result as SimJsonGetDeckData).mainDeckNo;
					Done(null); // このシーケンスを終了
					break;
				}
				break;
			}
		}
	}
}
