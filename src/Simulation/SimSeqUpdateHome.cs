/*
 * Fetches home screen data and spreads it across SimParamManager. It records the start time, sends
 * the home request for the current account with the member and simplified options, and retries
 * from phase 0 on failure. On success it syncs the clock using the server time and round-trip
 * time, stores the home data and picks the player's own entry from the friend list. It then
 * refreshes the UI and recovery timers and copies each pending bonus, reward, scenario or result
 * only when the reply carries one.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Values for the member argument of SimSeqUpdateHome, which is passed through to the home
	/// request.
	/// </summary>
	public class HodeMemberDef
	{
		public const int Friend = 0;
		public const int Guild = 1;
	}

	/// 情報を更新する.
	public class SimSeqUpdateHome : SysSequenceBase
	{
		float realTime_;
		int member_;
		bool simplified_;

		public SimSeqUpdateHome (
			int member =  HodeMemberDef.Friend,
			bool simplified = true
		) : base()
		{
			member_ = member;
			simplified_ = simplified;
		}

		protected override void OnDestroy()
		{
		}

		/// 継続処理.
		protected override void cmdEntry()
		{
			switch (phase) {
			case 0x0: // ゼロはセカンドではなく初期フェーズを意味している。
				//現在の時刻を取得
				realTime_ = SysTime.realtimeSinceStartup;

				// ホーム画面情報を取得
				WaitSequence(new SimSeqHttpRequestHome() {
					potato = SysAccount.accountId,
					member = member_,
					simplified = simplified_ ? 1 : 0,
				});

				phase++;
				break;

			case 0x1:
				if (SimHttpUtil.IsFail(lastRequest)) {
					// 通信失敗なら、テーブル情報取得から再やり直し
					phase = 0x0;
					break;
				}

				var jsonHome = lastRequest.result as SimJsonHome;
				// Elapsed time runs from the moment phase 0 sent the request to this response.
				SysTime.AddResponseTime (jsonHome.systemInfo.realTime, SysTime.realtimeSinceStartup - realTime_);

				SysDebug.Log ("[Time]{0}", new object[] { SysTime.GetDateTime () });

				SimParamManager.jsonHome = jsonHome;

				// The player's own data is the friend list entry whose userId matches the user
				// param; VerifyNotNull checks that one was found.
				SimParamManager.jsonPlayerData = jsonHome.friendList.Find ((SimJsonPlayerData p) => {
					return p.userId == jsonHome.userParam.userId;
				});
				SysDebug.VerifyNotNull (SimParamManager.jsonPlayerData);

				SimUserParamUtil.ApplyToUI();

				SimRecoveryTimeManager.Reset();

				if (SimParamManager.jsonHome.userParam.newDegrees.Length > 0) {
					//リリース日以降入った時だけ
					SimParamManager.newDegrees = jsonHome.userParam.newDegrees; //new日高貴適正用
				}
				// Stored when any of the four reward lists is non-empty; otherwise the earlier
				// loginBonus value is left as it was.
				if (SimParamManager.jsonHome.loginBonus.normal.rewards.Length > 0
					|| SimParamManager.jsonHome.loginBonus.events.Length > 0
					|| SimParamManager.jsonHome.loginBonus.rookie.rewards.Length > 0
					|| SimParamManager.jsonHome.loginBonus.comeback.todayRewards.Length > 0) {
					//どれか１つでもあるなら
					SimParamManager.loginBonus = SimParamManager.jsonHome.loginBonus; //ログインボーナス用
				}
				if (SimParamManager.jsonHome.premiumBonus.Length > 0) {
					SimParamManager.premiumBonus = SimParamManager.jsonHome.premiumBonus; //有料職ボーナス用
				}
				if (SimParamManager.jsonHome.rentalBonus.rewardNum > 0) {
					SimParamManager.rentalBonus = SimParamManager.jsonHome.rentalBonus; //プレゼントボーナス
				}
				if (SimParamManager.jsonHome.userParam.monsterpediaReward.Length > 0) {
					SimParamManager.monpediaReward = SimParamManager.jsonHome.userParam.monsterpediaReward; //モン図鑑報酬
				}
				if (!SimParamManager.jsonHome.eventMissionOpenScenario.IsNullOrEmpty ()) {
					// Scenario names are appended rather than assigned, so each call with a
					// non-empty value adds another entry.
					SimParamManager.eventMissionOpenScenario.Add (SimParamManager.jsonHome.eventMissionOpenScenario); //制限付きゲートシナリオ
				}
				if (SimParamManager.jsonHome.info) {
					SimParamManager.info = SimParamManager.jsonHome.info; // パルナレポート
				}
				if (!SimParamManager.jsonHome.infoScenario.IsNullOrEmpty ()) {
					SimParamManager.eventNewsScenario.Add (SimParamManager.jsonHome.infoScenario);
				}
				if (SimParamManager.jsonHome.gvgResultData.startTime != 0) {
					SimParamManager.gvgResultData = SimParamManager.jsonHome.gvgResultData; // ドラゴン闘技場の結果
				}
				if (SimParamManager.jsonHome.contestResult.startTime != 0) {
					SimParamManager.contestResultData = SimParamManager.jsonHome.contestResult; // コンテストの結果
				}

				Done (null); // このシーケンスを終了
				break;
			}
		}
	}
}
