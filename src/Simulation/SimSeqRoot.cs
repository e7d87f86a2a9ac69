/*
 * Drives the simulation scene from entry to either the first home window or a battle load, as a
 * phase-numbered state machine. Each cmdEntry call runs one step, queues waits on sub-sequences,
 * and moves on through phase++ or goto case. Phases 10 to 15 reset parameters and load bundles,
 * resident files, badges and the blacklist, then branch on the calling scene. Result-returning
 * scenes pass through the result screen (300s) before home setup (400s). The 500s tear down
 * simulation resources and load BattleScene. A memory-warning hook is attached in the constructor
 * and detached before leaving.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>シミュレーションのルートシーケンス.</summary>
	public class SimSeqRoot : SysSequenceBase
	{
		//メモリワーニングの監視間隔（秒）.
		private const float MemoryWarningSpan = 1.0f;

		//ジェイソンホーム.
		private SimJsonHome jsonHome_;
		
		//チュートリアル終了リクエスト.
		private SimSeqHttpRequestEndTutorial tutorialEnd_;
		
		//フック.
		private bool fooked_;
		
		//メモリ警告との時間.
		private float memoryWarningTime_;
		
		//ローディングアクセス.
		private SimLoadingAccess loading_;
		
		// ブラックリスト情報
		private SimSeqHttpRequestBlacklistInfo blackListInfo_;
		
		// チュートリアル戦闘結果送信シーケンス
		private SimSeqHttpRequestTutorialBattleResult tutorialRequest_;

		//コンストラクタ.
		public SimSeqRoot() : base()
		{
			// The constructor sets process-wide UI state: presses with no event are ignored, the
			// panel camera clears nothing, and multi-touch is off.
			SimUIButton.IgnorePressIfNoEvent = true;
			
			SysUIPanelManager.clearFlags = CameraClearFlags.Nothing;
			UICamera.eventHandler.allowMultiTouch = false;
			
			//メモリーの警告フック.
			SysNativePlugin.didReceiveMemoryWarning += SimObjectPool.ReleaseAll;
			// Both handlers are added together and removed together in releaseFook_. fooked_
			// records that they are attached, so the removal runs only once even though both phase
			// 502 and OnDestroy call it.
			SysNativePlugin.didReceiveMemoryWarning += cbDidReceiveMemoryWarning_;
			fooked_ = true;
			
			loading_ = new SimLoadingAccess(false);
			
			// クエストリトライフラグをクリア
			SimParamManager.questRetry = false;
		}
		
		//シーケンス完全に終了するときに呼ばれます.
		protected override void OnDestroy()
		{
			// releaseFook_ does nothing if phase 502 has already detached the handlers.
			releaseFook_();
			
			if(loading_ != null)
			{
				loading_.Unlock();
				loading_ = null;
			}
		}
		
		//フックを解除.
		private void releaseFook_()
		{
			if(fooked_)
			{
				SysNativePlugin.didReceiveMemoryWarning -= SimObjectPool.ReleaseAll;
				SysNativePlugin.didReceiveMemoryWarning -= cbDidReceiveMemoryWarning_;
				fooked_ = false;
			}
		}
		
		//コマンド実行.
		protected override void cmdEntry()
		{
			switch (phase)
			{
			case 0:
				phase = 0;
				goto case 10;
				
			case 10:
				// Bootstrapから遷移したかどうか
				phase = 10;
				SimCallFrom callFrom = SimParamManager.callOtherScene.callFrom;
				// Coming straight from Bootstrap sends the player back to the Title scene so that
				// Bootstrap runs again. Phase stays 10 and nothing else is queued.
				if (callFrom == SimCallFrom.Bootstrap)
				{
					// Titleにもどす（即ちBootstrapを再処理させる）
					Application.LoadLevel("Title");
					break;
				}
				else
				{
					WaitSequence(new SysSeqFadeBlackImmediate());
					phase++;
				}
				break;
				
			case 11:
				// リソースマネージャのガーベージコレクション
				SysResourceRequestPool.GarbageCollect();
				
				// Per-entry reset: the debug menu, the battle parameters and the quest map memory
				// are cleared before any loading starts.
				SimDebugMenu.Initialize();
				
				// バトルパラメータ
				SimParamManager.ClearGameParameters();
				
				// クエストマップの情報クリア
				SimQuestMapMemorize.instance.Clear();
				
				WaitSequence(new SysSeqFadeBlackImmediate());
				
				SimLoadingType loadingType;
				loadingType = SimLoadingType.Tips;
				// The loading screen shows the license only when login data exists and the next
				// tutorial step is 2. For example, nextTutorialId 3 or missing login data gives
				// Tips.
				if (SimParamManager.jsonLoginData != null)
				{
					// チュートリアル2ならライセンスを表示
					if (SimParamManager.jsonLoginData.nextTutorialId == 2)
					{
						loadingType = SimLoadingType.License;
					}
				}
				
				// プログレスバーで読み込み開始.
				WaitSequence(new SimSeqLoadingProgress(
					new string[]{ 
						"Simulation",
					}, 
					new string[]{ 
						"Battle" ,
						"SimulationPreload" ,
						"BattlePreload" }, 
					SimAssetBudleUtil.SimAssetFiles, 
					SimAssetBudleUtil.SimSingleFiles,
					loadingType,
					SimAssetBudleUtil.SimPreloadSingleFiles));
				
				// The license path jumps to 15 without phase++, so phase 12 is reached only after
				// the end-tutorial request finishes and 15 sets it.
				if (loadingType == SimLoadingType.License) {
					// ライセンスの場合はチュートリアルを進めておく
					tutorialEnd_ = new SimSeqHttpRequestEndTutorial {
						tutorialId = SimParamManager.jsonLoginData.nextTutorialId
					};
					goto case 15;
				}
				phase++;
				break;
				
			// Locks loading, frees asset bundles the simulation does not need, then waits for the
			// resident-file sequence, which holds its own separate lock.
			case 12:
				// ローディングロック.
				loading_.Lock(true);
				
				// アセットバンドル読み込み.
				SimAssetBudleUtil.ReleaseUnuseAssetForSim();
				
				// 常駐ファイル読み込み.
				WaitSequence(new SimSeqLoadResidentFile());
				phase++;
				break;
				
			case 13:
				// バッジデータ確認
				WaitSequence(new SimSeqUpdateBadgeData());
				
				// ブラックリスト情報の取得
				if (SimParamManager.jsonBlackList == null) {
					// The blacklist is fetched only when none is cached. The request object is
					// polled in phase 14 rather than waited on.
					blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
				}
				phase++;
				break;
				
			case 14:
				// Polls without advancing while the request runs. On failure a fresh request
				// replaces it and polling repeats, so phase 14 moves on only after a result is
				// stored.
				if (blackListInfo_ != null) {
					// ブラックリスト情報取得処理が実行されているか
					if (!blackListInfo_.request.isDone) break;
					
					// サーバーから受信
					if (blackListInfo_.isFail) {
						blackListInfo_ = new SimSeqHttpRequestBlacklistInfo();
						break;
					}
					
					// 結果を格納
					SimParamManager.jsonBlackList = blackListInfo_.jsonResult;
					blackListInfo_ = null;
				}
				
				// Origins not listed, such as BreedMonster, fall to default and take the normal
				// start at 100, like Title and SNSMulti. The listed battle and quest origins go to
				// the result screen at 300 first.
				switch (SimParamManager.callOtherScene.callFrom)
				{
				// タイトル or ブートストラップ
				case SimCallFrom.Title:
				case SimCallFrom.Bootstrap:
				default:
					phase = 100;
					break;
				// SNSマルチ関連
				case SimCallFrom.SNSMulti:
					// 通常のゲーム開始へ
					phase = 100;
					break;

				// 戦闘〜その他はリザルト画面へ
				case SimCallFrom.Battle:
				case SimCallFrom.QuestMap:
				case SimCallFrom.Home:
				case SimCallFrom.EventQuest:
				case SimCallFrom.RegionQuest:
				case SimCallFrom.GachaQuest:
				case SimCallFrom.MonsterGuide:
				case SimCallFrom.Competition:
				case SimCallFrom.AdventQuest:
				case SimCallFrom.GvG:
				case SimCallFrom.Tower:
				case SimCallFrom.Contest:
					phase = 300;
					break;
				}
				break;
				
			case 15:
				// チュートリアルを進めておく.
				phase = 15;
				// The call breaks with phase 15 until the end-tutorial request is done. The
				// returned nextTutorialId then replaces the cached one and loading resumes at 12.
				if (tutorialEnd_ != null) {
					if (!tutorialEnd_.request.isDone) break;
					
					SimParamManager.jsonLoginData.nextTutorialId = tutorialEnd_.jsonResult.nextTutorialId;
					phase = 12;
				}
				break;
				
			case 100:
				// 通常のゲーム開始
				phase = 100;
				goto case 400;
				
				//リザルト表示
			case 300:
				phase = 300;
				
				// ローディングアクセスをアンロック
				loading_.Unlock();
				
				// フェードブラック
				WaitSequence(new SysSeqFadeBlackImmediate());
				
				SimUIManager.bg.isDisplay = true;
				WaitCommand(SimUIManager.bg, SimUIManager.bg.cmdCreate, SimBGType.Bg);
				
				// リザルトシーケンス
				phase++;
				break;
				
			case 301:
				// The result mode comes from the last battle's flags: multi, competition, GvG,
				// contest, and the contest event type.
				WaitSequence(new SimSeqResult(
					SimParamManager.battleParameter.isMulti,
					SimParamManager.battleParameter.isCompe,
					SimParamManager.battleParameter.battleData.isGvG,
					SimParamManager.battleParameter.isContest,
					SimParamManager.battleParameter.contestEventType));
				
				// 遷移完了
				phase++;
				break;
				
			case 302:
				// リトライ実行
				if (SimParamManager.questRetry) goto case 500;
				goto case 400;
				
				
			case 400:
				// ゲーム開始
				phase = 400;
				
				WaitSequence(new SimSeqUpdateHome(0, true));
				
				WaitSequence(new SysSeqFadeBlackImmediate());
				phase++;
				break;
				
			case 401:
				// ローディングアクセスをアンロック
				loading_.Unlock();
				
				SysStopwatch.Stop("Title To Home");
				SysStopwatch.Stop("Loading To Home");
				
				// チュートリアル中はデッキデータ確認を行わない
				if (SimParamManager.jsonLoginData.nextTutorialId > 0 && SimParamManager.jsonLoginData.nextTutorialId <= 5) goto case 402;
				
				//デッキデータ確認
				WaitSequence(new SimSeqUpdateDeckData());
				// This is reached only outside tutorial steps 1 to 5. For example, nextTutorialId
				// 5 skips the deck check, while 0 or 6 waits on SimSeqUpdateDeckData before 402.
				phase++;
				break;
				
			case 402:
				// フィールドロード.
				phase = 402;
				SimUIManager.resources.isDisplay = true;
				WaitCommand(SimUIManager.resources, SimUIManager.resources.cmdCreate);
				
				SimUIManager.ticker.isDisplay = true;
				WaitCommand(SimUIManager.ticker, SimUIManager.ticker.cmdCreate);
				
				SimUIManager.menuButtons.isDisplay = true;
				WaitCommand(SimUIManager.menuButtons, SimUIManager.menuButtons.cmdCreate);
				
				// 背景
				SimUIManager.bg.isDisplay = true;
				WaitCommand(SimUIManager.bg, SimUIManager.bg.cmdCreate, SimBGType.Bg);
				
				//データの初回確認
				if (SimParamManager.jsonLoginData != null && 
					SimParamManager.jsonLoginData.nextTutorialId == 106)
				{
					// Tutorial step 106 creates the battle-result request without waiting on it.
					// Phase 350 polls it and then jumps to 406, skipping the face, name and deck
					// steps.
					tutorialRequest_ = new SimSeqHttpRequestTutorialBattleResult();
					phase = 350;
				}
				else
				{
					int questId = SimParamManager.battleParameter.battleData.questId;
					// Quest ids 2 through 9 send the tutorial battle result and wait for it. For
					// example, questId 10 skips the send.
					if (2 <= questId && questId <= 9)
					{
						//チュートリアル戦闘結果送信
						WaitSequence(new SimSeqHttpRequestTutorialBattleResult());
					}
					
					phase++;
				}
				
				break;
				
			case 403:
				//性別
				phase = 403;
				// Phases 403 to 405 each open one tutorial window when nextTutorialId matches 3, 4
				// or 5, and stop there. Otherwise they fall through, so an id of 6 passes straight
				// to 406 in one call.
				if (SimParamManager.jsonLoginData.nextTutorialId == 3) {
					WaitRequest(SimWindowManager.SetFirstWindow(new SimFaceSelectWindow(), SimMenuButtonSelect.NotChange));
					phase++;
					break;
				}
				goto case 404;
				
			case 404:
				//名前入力
				phase = 404;
				if (SimParamManager.jsonLoginData.nextTutorialId == 4) {
					WaitRequest(SimWindowManager.SetFirstWindow(new SimHunterNameWindow(), SimMenuButtonSelect.NotChange));
					phase++;
					break;
				}
				goto case 405;
				
			case 405:
				//デッキ配置
				phase = 405;
				if (SimParamManager.jsonLoginData.nextTutorialId == 5) {
					WaitRequest(SimWindowManager.SetFirstWindow(new SimTutorialDeckSelectWindow(), SimMenuButtonSelect.NotChange));
					phase++;
					break;
				}
				goto case 406;
				
			case 406: {
				//通常Home画面
				phase = 406;
				SimCallOtherScene callOtherScene = SimParamManager.callOtherScene;
				DRAROTEC.SysCommandRequest sysCommandRequest;
				// callFrom picks the first window before any tutorial id is checked. Only when no
				// listed origin matches do ids 10, 7, 8, 11 and 5 choose, and any other id opens
				// the home quest window.
				if (callOtherScene.callFrom == SimCallFrom.QuestMap) {
					if (callOtherScene.isNewQuest && SimParamManager.soloBattleResult.isWin) {
						SimJsonQuestBaseData questBaseData = SimBaseDataUtil.GetQuestBaseData(callOtherScene.questId);
						// For a newly won quest, icon type 3 opens the map in WorldClear mode and
						// any other type in QuestClear mode. A repeated or lost quest opens the
						// map normally.
						if (questBaseData.iconType == 3) {
							sysCommandRequest = SimWindowManager.SetFirstWindow(new SimQuestMapWindow(SimQuestMapStartType.WorldClear, callOtherScene.questId), SimMenuButtonSelect.Home);
						}
						else {
							sysCommandRequest = SimWindowManager.SetFirstWindow(new SimQuestMapWindow(SimQuestMapStartType.QuestClear, callOtherScene.questId), SimMenuButtonSelect.Home);
						}
					}
					else {
						sysCommandRequest = SimWindowManager.SetFirstWindow(new SimQuestMapWindow(SimQuestMapStartType.Normal, callOtherScene.questId), SimMenuButtonSelect.Home);
					}
				}
				else if (callOtherScene.callFrom == SimCallFrom.Competition) {
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimPvpWindow(), SimMenuButtonSelect.Pvp);
				}
				else if (callOtherScene.callFrom == SimCallFrom.Contest) {
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimContestHomeWindow(), SimMenuButtonSelect.Pvp);
				}
				else if (callOtherScene.callFrom == SimCallFrom.SNSMulti) {
					SysAudioPlayer.PlayBGM("bgm_sim_quest");
					if (SimSNSHandler.isHost) {
						// A host waits on the request of a new SimSeqURLMultiHost sequence instead
						// of a window. Non-hosts open the room search window.
						sysCommandRequest = new SimSeqURLMultiHost().request;
					}
					else {
						sysCommandRequest = SimWindowManager.SetFirstWindow(new SimURLMultiRoomSearchWindow(), SimMenuButtonSelect.Home);
					}
				}
				else if (callOtherScene.callFrom == SimCallFrom.AdventQuest) {
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimAdventTopWindow(-1), SimMenuButtonSelect.Home);
				}
				else if (callOtherScene.callFrom == SimCallFrom.GvG) {
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimGuildWindow(null, SimGuildWinodwType.Home, false), SimMenuButtonSelect.Guild);
				}
				else if (callOtherScene.callFrom == SimCallFrom.BreedMonster) {
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimBreedTopWindow(SimParamManager.callOtherScene.breedInfo), SimMenuButtonSelect.NotChange);
				}
				else if (callOtherScene.callFrom == SimCallFrom.Tower) {
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimTowerQuestWindow(true), SimMenuButtonSelect.Home);
				}
				else if (callOtherScene.callFrom == SimCallFrom.EventQuest) {
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimEventQuestWindow(1), SimMenuButtonSelect.Home);
				}
				else if (callOtherScene.callFrom == SimCallFrom.GachaQuest) {
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimGachaQuestTopWindow(), SimMenuButtonSelect.Home);
				}
				else if (callOtherScene.callFrom == SimCallFrom.Battle) {
					// ルーム検索画面に遷移
					SysAudioPlayer.PlayBGM("bgm_sim_quest");
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimQuestRoomSearchWindow(false), SimMenuButtonSelect.Home);
				}
				else if (SimParamManager.jsonLoginData.nextTutorialId == 10) {
					// 本編クエストマップ
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimQuestMapWindow(SimQuestMapStartType.Normal, -1), SimMenuButtonSelect.Home);
				}
				else if (SimParamManager.jsonLoginData.nextTutorialId == 7) {
					// デイリーミッション画面に遷移
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimDailyMissionWindow(MissionType.Normal), SimMenuButtonSelect.Home);
				}
				else if (SimParamManager.jsonLoginData.nextTutorialId == 8) {
					// 装備画面に遷移
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimEquipWindow(), SimMenuButtonSelect.Equip);
				}
				else if (SimParamManager.jsonLoginData.nextTutorialId == 11) {
					// ガチャ画面に遷移
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimGachaTopWindow(1), SimMenuButtonSelect.Gacha);
				}
				else if (SimParamManager.jsonLoginData.nextTutorialId == 5) {
					// デッキ編成に遷移
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimTutorialDeckSelectWindow(), SimMenuButtonSelect.NotChange);
				}
				else {
					// ゲームホーム画面に遷移（クエスト選択画面から）
					sysCommandRequest = SimWindowManager.SetFirstWindow(new SimHomeQuestWindow(null), SimMenuButtonSelect.Home);
				}
				WaitRequest(sysCommandRequest);
				
				// ClearGameCallFrom runs only after every read of callOtherScene in this phase is
				// done.
				SimParamManager.ClearGameCallFrom();
				
				//遷移完了
				phase++;
				break;
			}
				
			// Once the first window's request finishes, control passes straight to the battle
			// transition at 500.
			case 407:
				//リトライ実行
				goto case 500;
				
				//チュートリアルの為に返ってきた場合は実行
			case 350:
				phase = 350;
				// Polls on each call until the request finishes, then adopts its nextTutorialId
				// and jumps into 406 within the same call.
				if(tutorialRequest_.request.isDone)
				{
					//チュートリアル情報を更新
					SimParamManager.jsonLoginData.nextTutorialId = tutorialRequest_.jsonResult.nextTutorialId;
					
					//ホーム画面遷移を実行する
					phase = 406;
					goto case 406;
				}
				
				break;
				
				// クエストリトライ
			case 500:
				phase = 500;
				{
					WaitSequence(new SysSeqFadeBlack(0.2f));
					phase++;
				}
				break;
				
			case 501:
				// シミュレーションの常駐ファイルをアンロード
				SimResourceManager.UnloadResidentFile();
				
				// オブジェクトをプールに戻しておく
				SimObjectPool.ReleaseAll();
				SimUIManager.ReleaseAll();
				
				// アセットバンドル不要分解放.
				SimAssetBudleUtil.ReleaseUnuseAssetForBattle();
				
				SysAudioClipManager.ReleaseAcbFile("Sim");
				
				phase++;
				break;
				
			case 502:
				// リソースマネージャのガーベージコレクション
				SysResourceRequestPool.GarbageCollect();
				
				// フックを解除
				releaseFook_();
				
				// The memory-warning handlers are detached just before switching to BattleScene.
				// The loading tips are then shown and the sequence finishes.
				Application.LoadLevel("BattleScene");
				
				// ロードTips表示
				SimLoading.Show(true);
				SimLoading.ShowTips(SimLoadingTipsType.Tips);
				
				Done();
				break;
			}
		}
		
		//更新.
		public override void Update()
		{
			//メモリワーニングタイマを加算.
			memoryWarningTime_ += Time.unscaledDeltaTime;
		}

		//メモリーの警告コールバック.
		private void cbDidReceiveMemoryWarning_()
		{
			// Warnings are throttled by unscaled time. The timer starts at 0 and resets here, so
			// after a collection at t=2.0s a warning at t=2.6s is skipped and one at t=3.1s
			// collects again. A warning within the first second is also skipped.
			if(memoryWarningTime_ >= MemoryWarningSpan)
			{
				memoryWarningTime_ = 0;
				System.GC.Collect();
				Resources.UnloadUnusedAssets();
				SysDebug.Log("[DidReceiveMemoryWarning] Garbage Collected");
			}
		}
	}
}
