/*
 * Refreshes badge data. It runs the reward check outside the tutorial, then requests badge info;
 * on failure it starts over from phase 0, which repeats the reward check too. The result is stored
 * in SimParamManager, recovery time is reset and OnBadgeData is called.
 */
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	// バッジ情報更新シーケンス
	/// </summary>
	public class SimSeqUpdateBadgeData : SysSequenceBase
	{
		SimJsonBadgeData badgeData_ = null;

		/// <summary>
		/// シーケンスを生成する.
		/// </summary>
		public SimSeqUpdateBadgeData() : base()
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
				if (SimParamManager.jsonLoginData.nextTutorialId == 0) {
					//チュートリアル以外の場合
					// 報酬確認
					WaitSequence(new SimSeqRewardCheck());
				}

				phase++;
				break;

			case 1:
				// バッジ情報をリクエスト
				WaitSequence(new SimSeqHttpRequestBadgeInfo());

				phase++;
				break;
			case 2:
				if (SimHttpUtil.IsFail(lastRequest)) {
					// 通信失敗なら、テーブル情報取得から再やり直し
					phase = 0;
					break;
				}

				badgeData_ = (lastRequest.result as SimJsonBadgeInfo).badgeData;

				// チュートリアルの場合は、バッジに補正をかけて体力回復時間を伸ばす
				if (SimParamManager.jsonLoginData.nextTutorialId != 0) {
					// During the tutorial the received data is replaced by a new object that keeps
					// only missionNo and carries a fixed freeTime.
					SimJsonBadgeData tmpData = new SimJsonBadgeData ();
					tmpData.freeTime = 315360000;
					tmpData.missionNo = badgeData_.missionNo;
					badgeData_ = tmpData;
				}

				goto case 100;

			case 100:
				phase = 100;
				SimParamManager.jsonBadgeData = badgeData_;

				// recoveryTimeを更新
				SimRecoveryTimeManager.ResetBadge();

				SimParamManager.OnBadgeData();
				Done(null); // このシーケンスを終了

				break;
			}
		}
	}
}
