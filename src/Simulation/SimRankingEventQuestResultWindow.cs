/*
 * Drives the result screen for an event ranking quest through create, show, input and release
 * commands. Each command switches on an inherited phase counter and returns early while it waits,
 * so it advances step by step across calls. Creation fills the view with zeroed values. Showing
 * then runs, in order, a support cut-in, counted totals, an experience gauge with level-ups, bonus
 * and drop-item pages, and finally a contest ranking panel built from an asynchronously loaded
 * prefab. Input opens item-get dialogs for the merged completion rewards before moving on to the
 * friend result window or exiting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

namespace Simulation {

	/// <summary>
	/// Holds one quest's result data and its ranking result, and keeps all progress in private
	/// fields, because each command is re-entered through the phase counter rather than finishing
	/// in one call.
	/// </summary>
	public class SimRankingEventQuestResultWindow : SimWindowBase {

		//==============================================================
		/**
		@enum DisplayType
		@brief 表示タイプ
		*/
		//--------------------------------------------------------------
		private enum DisplayType
		{
			None,		///<なにも表示しない
			Frame,		///<フレームのみ
			LevelUp,	///<レベルアップ
			BossClear,	///<ボスクリア
			Reward,		///<報酬
			Bonus,		///<ボーナス
			Bonus2,		///<ノーコンティニュボーナス
		}
		
		/// <summary>
		/// Num is not a resource: it sizes requests_ and bounds the load loops, so each real value
		/// needs a matching path at the same index in ResourceNames.
		/// </summary>
		private enum ResourceType {
			contestResult,
			Num,
		}

		private string[] ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestRankingResult.prefab",
		};

		/// <summary>
		/// Set by the Next button delegates and polled by the waiting phases of cmdReward; it is
		/// reset to false each time the handlers are registered.
		/// </summary>
		private bool isClickNext_;
		/// <summary>
		/// Set by an icon click delegate to the reward whose detail dialog should open; null means
		/// no icon has been tapped since the handlers were registered.
		/// </summary>
		private SimJsonRewardData clickReward_;
		/// <summary>
		/// Async load requests created in cmdReward phase 0; the contest panel in phase 400 takes
		/// its prefab from here, so that phase must come after loading finishes.
		/// </summary>
		private DRAROTEC.SysResourceRequest[] requests_;
		private SimJsonEventQuestRankingResultData eventQuestRankingResult_;
		private SimSeqHttpRequestContestTop httpRequest_;
		private SimBattleParameter battleParameter_;
		private SimUIEventQuestRankingResult contestResult_;
		private GameObject goResultBg_;
		private SimUITextureLoader texLoader_;
		private SimResultView view_;
		private SimWindowInputResult inputResult_;
		private SimWindowInputResult dialogResult_;
		private SimJsonQuestResultData questResult_;
		private SimJsonQuestBaseData questBaseData_;
		/// <summary>
		/// Highest player level shown so far during the exp gauge; it starts at the level for
		/// beforeExp, so only real rises trigger the level-up display.
		/// </summary>
		private Int32 dispLevel_;
		private SimUICommonIcon commonIcon_;
		/// <summary>
		/// Completion, daily and advance rewards with a nonzero item id, merged in the constructor;
		/// cmdInput removes an entry each time it prepares an item-get dialog for it.
		/// </summary>
		private List<SimJsonRewardData> getReward_ = new List<SimJsonRewardData>();
		
		//============================================================
		/**
		@brief コンストラクタ
		*/
		//------------------------------------------------------------
		public SimRankingEventQuestResultWindow (
			SimJsonQuestResultData questResult, SimJsonQuestBaseData questBaseData, 
			SimJsonEventQuestRankingResultData eventQuestRankingResult
		) {
			// The result objects are stored first because the reward gathering below reads
			// questResult_; rewards whose itemId is 0 are not collected.
			questResult_     = questResult;
			questBaseData_   = questBaseData;
			// 重複する報酬をまとめる
			if (questResult_.compReward.itemId != 0) {
				getReward_.Add(questResult_.compReward);
			}
			if (questResult_.dayReward.itemId != 0) {
				getReward_.Add(questResult_.dayReward);
			}
			for (Int32 i = 0; i < questResult_.advReward.Length; ++i) {
				if (questResult_.advReward[i].itemId != 0) {
					getReward_.Add(questResult_.advReward[i]);
				}
			}
			// Merging folds duplicates into one entry with the summed count and sorts the list;
			// e.g. two entries with the same item, parameter and effect and num 3 and 2 become one
			// entry with num 5.
			getReward_ = new List<SimJsonRewardData> (mergeRewardDatas_ (getReward_));
			// 重複する表示アイテムをまとめる
			questResult_.noContinueReward	= mergeRewardDatas_ (questResult_.noContinueReward);
			questResult_.timeBonusReward	= mergeRewardDatas_ (questResult_.timeBonusReward);
			questResult_.dropItems			= mergeRewardDatas_ (questResult_.dropItems);

			eventQuestRankingResult_ = eventQuestRankingResult;
		}
		
		public override SimViewBase OnInitialize () {
			// Caches the battle parameter for setupScreen2_; the returned view is the one every
			// command drives through view_.
			battleParameter_ = SimParamManager.battleParameter;
			view_            = new SimResultView();
			return view_;
		}

		//============================================================
		/**
		@brief 更新
		*/
		//------------------------------------------------------------
		public override void cmdCreate () {
			// Runs the view's own create command with the result data, then fills the screen, then
			// keeps returning until the background texture loader is idle, so the window is
			// complete before Done.
			switch (phase) {
			case 0:	WaitCommand(view_, view_.cmdCreate, questResult_);	++phase;		break;
			case 1:	setupScreen_();		++phase;		break;
			case 2:	if (view_.texLoader.isBusy) return;	Done();	break;
			}
		}
		
		public override void cmdRelease () {
			switch (phase) {
			// The capture-stop sequence finishes before the base release runs, and the contest
			// panel is destroyed last through release_.
			case 0:	WaitSequence(new SimSeqLobiStopCapturing ());	++phase;	break;
			case 1:	SelfCommand(base.cmdRelease, args);				++phase;	break;
			case 2:	release_();		Done();		break;
			}
		}
		
		//============================================================
		/**
		@brief 出現時間
		*/
		//------------------------------------------------------------
		public override void cmdShow () {
			// Each step runs a sub-command through SelfCommand and advances one phase, giving the
			// fixed order: frame, support cut-in, counted totals, exp gauge, then reward pages
			// with the contest panel.
			switch (phase) {
			case 0:	// フレームを表示して待機
				setDisplay_(DisplayType.Frame);
				SelfCommand(base.cmdShow, args);		++phase;		break;
			case 1:	SelfCommand(cmdSupport);			++phase;		break;	// サポート
			case 2:	SelfCommand(cmdGainNum);			++phase;		break;	// 獲得金額
			case 3:	SelfCommand(cmdGainExp);			++phase;		break;	// 経験値 + レベルアップ
			case 4:	SelfCommand(cmdReward);				++phase;		break;	// アイテム
			case 5:	++phase;							break;			// 次の挙動をまつ
			// The gear overflow flag is decided here so cmdInput can show its confirmation after
			// the reward dialogs; a gearPresentNum of 0 leaves it false.
			case 6: totalGearOver_ = questResult_.gearPresentNum > 0 ;	Done();	break;
			}
		}

		/// <summary>
		/// Fills the exp gauge over countTime_ seconds, updating level, remaining exp and rate on
		/// each call, and switches to the level-up panel whenever the computed level passes
		/// dispLevel_.
		/// </summary>
		private void cmdGainExp () {
			switch (phase) {
			case 0:		// 表示＋ゲージ演出
				if (questResult_.beforeLevel != questResult_.afterLevel) {
					setDisplay_(DisplayType.Frame);
				}
				WaitSequence(new DRAROTEC.SysSeqFadeClear(0.2f));
				counter_ = 0;
				DRAROTEC.SysAudioPlayer.PlaySE("se_gage_up01");
				++phase;
				break;
			case 1:
				// counter_ is clamped to the range 0 to countTime_, so the fill fraction never
				// exceeds 1; a touch jumps to the end, and the remaining gain is then applied in
				// one step.
				counter_ = Mathf.Clamp(counter_ + Time.deltaTime, 0, countTime_);
				if (SimTouch.isTouchBegin) {	// 演出飛ばしは決定タッチ or STOPタッチに変更
					// キャンセル
					counter_ = countTime_;
				}
				// With beforeExp 500, exp 200 and counter_ 0.25 of a 1.0 second gauge, the gauge
				// shows 500 + 50 = 550.
				int exp = questResult_.beforeExp + (int)(questResult_.exp * (counter_ / countTime_));
				Int32 level = setPlayerLevel_(exp).level;
				// dispLevel_ only grows, so the level-up animation and sound fire once each time
				// the level climbs, not on every call.
				if (dispLevel_ < level) {
					dispLevel_ = level;
					setDisplay_(DisplayType.LevelUp);
					view_.resultRoot.levelUp.SetLevelup(questResult_.beforeLevel, dispLevel_);
					view_.resultRoot.levelUp.animationLevelUp.Play();
					view_.resultRoot.levelUp.levelUpDetail = getLevelupDatailText_(questResult_);
					DRAROTEC.SysAudioPlayer.PlaySE("se_player_levelup");
				}
				
				// Keeps returning until the gauge is full; only then is the looping gauge sound
				// stopped.
				if (counter_ < countTime_) return;
				DRAROTEC.SysAudioPlayer.StopSE("se_gage_up01");
				// Without a level change there is no level-up panel to dismiss, so the step ends
				// here; otherwise the achievement sequence runs for the new level, then a short
				// pause, then a touch is needed.
				if ( questResult_.beforeLevel == questResult_.afterLevel) {
					Done();
					break;
				}
				WaitSequence (new SimSeqSocialAchievement (questResult_.afterLevel));
				++phase;
				break;
			case 2:		// 少し待つ
				WaitSequence(new SimSeqWaitForSeconds(0.15f));
				++phase;
				break;
			case 3:		// タッチで終了
				if (!SimTouch.isTouchBegin) return;
				Done();
				break;
			}
		}
		
		/// <summary>
		/// Skipped at once when the boss reward list is empty; otherwise shows the boss panel,
		/// plays its clear animation, waits for it to end plus 0.15 seconds, and finishes on a
		/// touch.
		/// </summary>
		private void cmdBossClear () {
			switch (phase) {
			case 0:	// ボーナスの獲得が０個の場合フレーム表示まで待つ
				if (questResult_.bossReward.reward.Length == 0) {
					Done();
					return;
				}
				setDisplay_(DisplayType.BossClear);
				WaitSequence(new DRAROTEC.SysSeqFadeClear (0.2f));
				++phase;
				break;
			case 1:	// 演出の表示
				view_.resultRoot.bossClear.animationClear.Play();
				++phase;
				break;
			case 2:	// 演出が終わるまで待つ
				if (view_.resultRoot.bossClear.animationClear.isPlaying) return;
				WaitSequence(new SimSeqWaitForSeconds(0.15f));
				++phase;
				break;
			case 3:	// タッチで終了.レベル１スタート時は演出が０時間で終わるのでそのまま終了
				if (!SimTouch.isTouchBegin) return;
				Done();
				break;
			}
		}

		/// <summary>
		/// Phases 0 and 1 load the contest prefab, the 100s show the no-continue bonus, the 200s
		/// the time bonus, the 300s the drop items, the 400s the contest panel, and 500 finishes.
		/// goto case jumps between these ranges without touching phase, so each entry case sets
		/// phase itself before ++phase moves on.
		/// </summary>
		private void cmdReward () {
			// コンティニューしていいねボーナス時間内クリアアイテムはすべてここで表示
			switch (phase) {
			// コンティニューしていいねボーナス
			case 0:	// リソースをロード
				phase = 0;
				requests_ = new DRAROTEC.SysResourceRequest[(Int32)ResourceType.Num];
				for (Int32 i = 0; i < (Int32)ResourceType.Num; ++i)
				{
					// Loads are asynchronous; phase 1 polls isDone on each call and returns until
					// every request has finished.
					requests_[i] = DRAROTEC.SysResourceLoader.Load (ResourceNames [i], DRAROTEC.SysResourceLoadType.Async);
				}
				++phase;
				break;
			case 1:	// ロード完了まち
				for (Int32 i = 0; i < (Int32)ResourceType.Num; ++i) {
					if (!requests_ [i].isDone)
						return;
				}
				// The no-continue bonus goes before the time bonus, which goes before plain drops;
				// both bonus modes share the bonus1 panel.
				if (questResult_.isNoContinueBonus) {
					setDisplay_(DisplayType.Bonus);
					goto case 100;
				}
				if (questResult_.isTimeBonus) {
					setDisplay_(DisplayType.Bonus);
					goto case 200;
				}
				setDisplay_(DisplayType.Reward);
				goto case 300;
				
			// コンティニューしていいねボーナスモード
			case 100:	// ゴールド演出
				phase = 100;
				// bonus1 is shared with the time bonus mode, so this mode turns its time display
				// off and restarts the gold count.
				view_.resultRoot.bonus1.dispTimeBonus = false;
				view_.resultRoot.bonus1.animGold.Play();
				view_.resultRoot.bonus1.numGold		 = 0;
				goldCount_							= 0;
				view_.resultRoot.bonus1.labelGoldEf.gameObject.SetActive(questResult_.supportItem.isGoldUp);
				view_.resultRoot.bonus1.tweenerGold.enabled = questResult_.supportItem.isGoldUp;
				// With no items, the label gives the reason: the continue text if the player
				// continued, otherwise the nothing text.
				if (questResult_.noContinueReward.Length == 0) {
					view_.resultRoot.bonus1.labelEmpty.enabled = true;
					view_.resultRoot.bonus1.labelEmpty.text = questResult_.isContinue ? DRAROTEC.SysTextData.GetText("result_continue") : DRAROTEC.SysTextData.GetText("result_nothing");
				} else {
					Int32 bonusCount = questResult_.noContinueReward.Length;
					Transform[] bonusTrs = view_.resultRoot.bonus1.trsReward;
					view_.resultRoot.bonus1.labelEmpty.enabled = false;
					for (Int32 i = 0; i < bonusCount; ++i) {
						// All icons are children of the first transform in trsReward and are laid
						// out by getIconPosition_ in rows of five; an optional effect prefab goes
						// at the same spot.
						SimUICommonIcon icon = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICommonIcon.prefab"), bonusTrs[0], getIconPosition_(i)).GetComponent<SimUICommonIcon>();
						var r = questResult_.noContinueReward[i];
						icon.Setup(r.itemId, r.itemParameter, r.isFirst, r.num,0);
						view_.bonusIcons.Add(icon);

						// Effect codes 1 to 3 give prefab paths; any other code gives null, and no
						// effect is created.
						var filename = getEffectFileName_(r.effect);
						if (!DRAROTEC.SysStringExtension.IsNullOrEmpty(filename)) {
							var eff = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab(filename), bonusTrs[0], getIconPosition_(i)).GetComponent<SimUIContinuationEff>();
							view_.bonusEffect.Add(eff);
						}
					}
					view_.resultRoot.bonus1.UpdateScrollbars();
				}
				++phase;
				break;
			case 101:	// ゴールド演出が終わるのを待つ
				if (view_.resultRoot.bonus1.animGold.isPlaying) {
					// Gold counts up by 1 per call while the animation plays; when it stops, the
					// exact total is written, so a large amount still ends on the right value.
					if (questResult_.noContinueGold > goldCount_) {
						++goldCount_;
					}
					view_.resultRoot.bonus1.numGold = goldCount_;
				} else {
					view_.resultRoot.bonus1.numGold	= questResult_.noContinueGold;
					++phase;
				}
				break;
			case 102:	// アイテム演出
				isClickNext_ = false;
				clickReward_ = null;
				// The handlers are registered in their own phase so that a return from the item
				// detail dialog can jump back here and re-register them after they were cleared.
				view_.resultRoot.bonus1.buttonNext.onPressOn = delegate(Int32 _) {
					isClickNext_ = true;
				};
				for (Int32 i = 0; i < view_.bonusIcons.Count; i++) {
					// j copies the loop index so each delegate captures its own value instead of
					// the shared i.
					Int32 j = i;
					view_.bonusIcons[i].button.onClick = delegate(Int32 _) {
						clickReward_ = questResult_.noContinueReward[j];
					};
				}
				++phase;
				break;
			case 103:
				// Waits until Next or an icon is pressed; the handlers are cleared first, so a
				// second press cannot fire while this one is handled.
				if (!isClickNext_ && clickReward_ == null) return;
				view_.resultRoot.bonus1.buttonNext.onPressOn = null;
				foreach (var icon in view_.bonusIcons) {
					icon.button.onClick = null;
				}
				// Next destroys this page's icons and effects, so the shared bonus lists start
				// empty for the time bonus page, then moves to the time bonus if there is one, or
				// else to the drop items.
				if (isClickNext_) {
					foreach (var icon in view_.bonusIcons) {
						GameObject.Destroy(icon.gameObject);
					}
					view_.bonusIcons.Clear();
					foreach (var b in view_.bonusEffect) {
						GameObject.Destroy(b.gameObject);
					}
					view_.bonusEffect.Clear();
					if (questResult_.isTimeBonus) goto case 200;
					setDisplay_(DisplayType.Reward);
					goto case 300;
				} else if (clickReward_ != null) {
					// An icon tap opens the item detail dialog and sets phase back to 102, so the
					// handlers are armed again once the dialog sequence ends.
					WaitSequence(new SimSeqItemDetailDialog(clickReward_.itemId, clickReward_.num, clickReward_.itemParameter, DRAROTEC.SysUIPanelId.Dialog));
					phase = 102;
				}
				break;

			// 時間ボーナスモード
			case 200:	// ゴールド演出
				// Entered from the load phase or from the no-continue page; phase is set here
				// because goto does not update it.
				phase = 200;
				view_.resultRoot.bonus1.dispTimeBonus	= true;
				view_.resultRoot.bonus1.animGold.Play();
				view_.resultRoot.bonus1.numGold			= 0;
				goldCount_								= 0;
				view_.resultRoot.bonus1.labelGoldEf.gameObject.SetActive(questResult_.supportItem.isGoldUp);
				view_.resultRoot.bonus1.tweenerGold.enabled	= questResult_.supportItem.isGoldUp;
				// Only a cleared time bonus shows the time badge; the sprite name uses the
				// two-digit color, e.g. timeColor 3 gives spr_time_bonus_03.
				if (questResult_.isClearTimeBonus) {
					view_.resultRoot.bonus1.bonusTime.SetActive (true);
					view_.resultRoot.bonus1.sprTimeIcon.spriteName	= "spr_time_bonus_" + questResult_.timeColor.ToString("00");
					view_.resultRoot.bonus1.targetTime (questResult_.timeGrade);
				}
				if (questResult_.timeBonusReward.Length == 0) {
					view_.resultRoot.bonus1.labelEmpty.enabled = true;
					// With no time bonus items, the label shows the nothing text if the time bonus
					// was cleared, and the time-over text otherwise.
					view_.resultRoot.bonus1.labelEmpty.text = questResult_.isClearTimeBonus ? DRAROTEC.SysTextData.GetText("result_nothing") : DRAROTEC.SysTextData.GetText("result_timeover");
				} else {
					Int32 bonusCount = questResult_.timeBonusReward.Length;
					Transform[] bonusTrs = view_.resultRoot.bonus1.trsReward;
					view_.resultRoot.bonus1.labelEmpty.enabled = false;
					for (Int32 i = 0; i < bonusCount; ++i) {
						SimUICommonIcon icon = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICommonIcon.prefab"), bonusTrs[0], getIconPosition_(i)).GetComponent<SimUICommonIcon>();
						var r = questResult_.timeBonusReward[i];
						icon.Setup(r.itemId, r.itemParameter, r.isFirst, r.num,0);
						view_.bonusIcons.Add(icon);

						var filename = getEffectFileName_(r.effect);
						if (!DRAROTEC.SysStringExtension.IsNullOrEmpty(filename)) {
							var eff = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab(filename), bonusTrs[0], getIconPosition_(i)).GetComponent<SimUIContinuationEff>();
							view_.bonusEffect.Add(eff);
						}
					}
					view_.resultRoot.bonus1.UpdateScrollbars();
				}
				++phase;
				break;
			case 201:	// ゴールド演出が終わるのを待つ
				if (view_.resultRoot.bonus1.animGold.isPlaying) {
					// Same count-up as the no-continue page, but toward timeBonusGold.
					if (questResult_.timeBonusGold > goldCount_) {
						++goldCount_;
					}
					view_.resultRoot.bonus1.numGold = goldCount_;
				} else {
					view_.resultRoot.bonus1.numGold = questResult_.timeBonusGold;
					++phase;
				}
				break;
			case 202:	// アイテム演出
				isClickNext_ = false;
				clickReward_ = null;
				view_.resultRoot.bonus1.buttonNext.onPressOn = delegate(int _) {
					isClickNext_ = true;
				};
				for (Int32 i = 0; i < view_.bonusIcons.Count; i++) {
					Int32 j = i;
					view_.bonusIcons[i].button.onClick = delegate(Int32 _) {
						// The captured index j reads timeBonusReward, the array these icons were
						// built from.
						clickReward_ = questResult_.timeBonusReward[j];
					};
				}
				++phase;
				break;
			case 203:
				if (!isClickNext_ && clickReward_ == null) return;
				view_.resultRoot.bonus1.buttonNext.onPressOn = null;
				foreach (var icon in view_.bonusIcons) {
					icon.button.onClick = null;
				}
				if (isClickNext_) {
					foreach (var icon in view_.bonusIcons) {
						GameObject.Destroy(icon.gameObject);
					}
					view_.bonusIcons.Clear();
					foreach (var b in view_.bonusEffect) {
						GameObject.Destroy(b.gameObject);
					}
					view_.bonusEffect.Clear();
					// After the time bonus page, the flow always continues to the drop item page.
					setDisplay_(DisplayType.Reward);
					goto case 300;
				} else if (clickReward_ != null) {
					WaitSequence(new SimSeqItemDetailDialog(clickReward_.itemId, clickReward_.num, clickReward_.itemParameter, DRAROTEC.SysUIPanelId.Dialog));
					phase = 202;
				}
				break;

			// 通常報酬モード
			case 300:	// 獲得したアイテムを演出.
				// Entered by goto from three places, so phase is pinned to 300 before ++phase
				// moves to 301.
				phase = 300;
				// With no drops, the item page and its handlers are skipped and the flow goes
				// straight to the contest panel, with the empty label enabled.
				if (questResult_.dropItems.Length == 0) {
					view_.resultRoot.reward.labelEmpty.enabled = true;

					// アイテムの獲得が０個の場合はメインに移動する
					goto case 400;
				}
				// つきにどれくらい報酬ボーナスが発生しているか表示する
				if (questResult_.isPremiumMultiReward) {
					// The premium multiplier badge takes precedence over the plain one; the plain
					// badge shows only in multiplayer battles.
					view_.resultRoot.mulchBonusGearPremium.SetActive (true);
				} else {
					view_.resultRoot.mulchBonusGear.SetActive (SimParamManager.battleParameter.isMulti);
				}
				view_.resultRoot.gearCategoryBonus.SetActive (questResult_.isGearCategoryBonus);
				// 獲得アイテムの生成
				Int32 itemCount2 = questResult_.dropItems.Length;
				Transform[] trs4 = view_.resultRoot.reward.trsReward;
				view_.resultRoot.reward.labelEmpty.enabled = false;
				for (Int32 i = 0; i < itemCount2; ++i) {
					// Drop icons and effects go into the reward lists of the view, separate from
					// the bonus lists emptied on the earlier pages.
					SimUICommonIcon icon = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICommonIcon.prefab"), trs4[0], getIconPosition_(i)).GetComponent<SimUICommonIcon>();
					var r = questResult_.dropItems[i];
					icon.Setup(r.itemId, r.itemParameter, r.isFirst, r.num,0);
					view_.rewardIcons.Add(icon);

					var filename = getEffectFileName_(r.effect);
					if (!DRAROTEC.SysStringExtension.IsNullOrEmpty(filename)) {
						var eff = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(SimResourceManager.GetPrefab(filename), trs4[0], getIconPosition_(i)).GetComponent<SimUIContinuationEff>();
						view_.rewardEffect.Add(eff);
					}
				}
				view_.resultRoot.reward.UpdateScrollbars();
				++phase;
				break;
			case 301:	// アイテム演出
				isClickNext_ = false;
				clickReward_ = null;
				view_.resultRoot.reward.buttonNext.onPressOn = delegate(Int32 _) {
					isClickNext_ = true;
				};
				for (Int32 i = 0; i < view_.rewardIcons.Count; i++) {
					Int32 j = i;
					view_.rewardIcons[i].button.onClick = delegate(Int32 _) {
						clickReward_ = questResult_.dropItems[j];
					};
				}
				++phase;
				break;
			case 302:	// 演出
				if (!isClickNext_ && clickReward_ == null) return;
				view_.resultRoot.reward.buttonNext.onPressOn = null;
				foreach (var icon in view_.rewardIcons) {
					icon.button.onClick = null;
				}
				if (isClickNext_) {
					foreach (var icon in view_.rewardIcons) {
						GameObject.Destroy(icon.gameObject);
					}
					view_.rewardIcons.Clear();
					foreach (var r in view_.rewardEffect) {
						GameObject.Destroy(r.gameObject);
					}
					view_.rewardEffect.Clear();
					// The icons are destroyed before leaving, so none remain under the reward
					// panel while the contest panel shows.
					goto case 400;
				} else if (clickReward_ != null) {
					WaitSequence(new SimSeqItemDetailDialog(clickReward_.itemId, clickReward_.num, clickReward_.itemParameter, DRAROTEC.SysUIPanelId.Dialog));
					phase = 301;
				}
				break;
				
			// コンテスト結果表示モード
			case 400:	// 描画
				(view_).resultRoot.gameObject.SetActive(false);
				// The whole result root is hidden, and the contest panel is created on the main
				// panel from the prefab loaded in phase 0; release_ destroys it later.
				contestResult_ =  DRAROTEC.SysUIPanelManager.Instantiate2d(DRAROTEC.SysUIPanelId.Main, DRAROTEC.SysUIAnchorType.CenterScale, requests_ [(Int32)ResourceType.contestResult].prefab).GetComponent<SimUIEventQuestRankingResult>();
				DRAROTEC.SysAnimationExtension.PlayForward(contestResult_.animOpen);
				
				
				// Falls straight into 401 in the same call, so the panel's buttons are wired up
				// and its labels filled before any input is polled.
				phase = 401;
				goto case 401;
			case 401:	// ボタン押下まち
				
				isClickNext_ = false;
				// Each direct child of the panel that has a SimUIButton can be pressed to
				// continue; enumerating a Transform yields only its immediate children, so deeper
				// buttons are not wired.
				foreach( Transform child in contestResult_.transform) {
					if ( null != child.GetComponent<SimUIButton>()) {
						child.GetComponent<SimUIButton>().onPressOn = delegate(Int32 _) {
							isClickNext_ = true;
						};
					}
				}
				setupScreen2_();
				++phase;
				
				break;
			case 402:
				// Any wired button ends the panel; the handlers are removed before finishing, so
				// later presses do nothing.
				if (!isClickNext_) return;
				
				foreach( Transform child in contestResult_.transform) {
					if ( null != child.GetComponent<SimUIButton>()) {
						child.GetComponent<SimUIButton>().onPressOn = null;
					}
				}
				goto case 500;
				
			case 500:	// 終了
				phase = 500;
				Done();
				break;
			}
		}

		/// <summary>
		/// Counts clear time, best times, gold, exp and guild exp up in a staggered order keyed to
		/// the playing time of animNum, then writes the exact values once the animation stops.
		/// </summary>
		private void cmdGainNum () {
			switch (phase) {
			case 0:
				(view_).resultRoot.animNum.Play();
				gainFrame_ = 0;
				// All counters restart from zero, matching the zeros written by setupScreen_.
				clearCount_ = bestCountG_ = bestCountF_ = goldCount_ = expCount_ = guildExpCount_ = 0;
				view_.resultRoot.top.goldEf.gameObject.SetActive(questResult_.supportItem.isGoldUp);
				view_.resultRoot.top.goldTw.enabled = questResult_.supportItem.isGoldUp;
				view_.resultRoot.top.expEf.gameObject.SetActive(questResult_.supportItem.isExpUp);
				view_.resultRoot.top.expTw.enabled = questResult_.supportItem.isExpUp;
				++phase;
				break;
			case 1:
				if ((view_).resultRoot.animNum.isPlaying) {
					// アニメーション時のステップ数を取得
					foreach (AnimationState animState in view_.resultRoot.animNum) {
						// gainFrame_ ends as the time of the last state enumerated from the
						// animation; the thresholds below are measured in that time.
						gainFrame_ = animState.time;
					}
					// Clear time counts up in steps of 1000 until 0.22, and a negative clear time
					// is shown as is; e.g. a clearTime of 3000 shows 1000, 2000, then 3000 over
					// three calls.
					if (gainFrame_ >= 0.22f || questResult_.clearTime < 0) {
						(view_).resultRoot.clearTime = questResult_.clearTime;
					} else {
						if (questResult_.clearTime > clearCount_) {
							clearCount_ += 1000;
						}
						(view_).resultRoot.clearTime = clearCount_;
					}
					// Both best times start counting at 0.10 and snap to the real value at 0.32;
					// before 0.10 they keep the zero from setupScreen_.
					if (gainFrame_ >= 0.32f || questResult_.bestTimeGuildMember < 0) {
						(view_).resultRoot.bestTimeGuild = questResult_.bestTimeGuildMember;
					} else if (gainFrame_ >= 0.10f) {
						if (questResult_.bestTimeGuildMember > bestCountG_) {
							bestCountG_ += 1000;
						}
						(view_).resultRoot.bestTimeGuild = bestCountG_;
					}
					if (gainFrame_ >= 0.32f || questResult_.bestTime < 0) {
						(view_).resultRoot.bestTimeFriend = questResult_.bestTime;
					} else if (gainFrame_ >= 0.10f) {
						if (questResult_.bestTime > bestCountF_) {
							bestCountF_ += 1000;
						}
						(view_).resultRoot.bestTimeFriend = bestCountF_;
					}
					// Gold counts up by 1 per call from 0.20 and snaps at 0.42. The multiplier
					// badge is set in the same window, premium first; the plain badge needs a
					// multiplayer battle and nonzero gold.
					if (gainFrame_ >= 0.42f) {
						(view_).resultRoot.top.gold = questResult_.gold;
					} else if (gainFrame_ >= 0.20f) {
						if (questResult_.gold > goldCount_) {
							++goldCount_;
						}
						(view_).resultRoot.top.gold = goldCount_;
						if (questResult_.isPremiumMultiGold) {
							view_.resultRoot.mulchBonusGoldPremium.SetActive (true);
						} else {
							view_.resultRoot.mulchBonusGold.SetActive (SimParamManager.battleParameter.isMulti && questResult_.gold > 0);
						}
					}
					// Exp follows the same pattern between 0.30 and 0.52, and guild exp between
					// 0.40 and 0.62, with negative guild exp shown directly.
					if (gainFrame_ >= 0.52f) {
						(view_).resultRoot.top.exp = questResult_.exp;
					} else if (gainFrame_ >= 0.30f) {
						if (questResult_.exp > expCount_) {
							++expCount_;
						}
						(view_).resultRoot.top.exp = expCount_;
					}
					if (gainFrame_ >= 0.62f || questResult_.guildExp < 0) {
						(view_).resultRoot.top.guildExp = questResult_.guildExp;
					} else if (gainFrame_ >= 0.40f) {
						if (questResult_.guildExp > guildExpCount_) {
							++guildExpCount_;
						}
						(view_).resultRoot.top.guildExp = guildExpCount_;
					}
				} else {
					++phase;
				}
				break;
			// Wherever the animation stopped, this phase writes every exact value and the new
			// record flag, so a short animation still ends on correct numbers.
			case 2:
				(view_).resultRoot.newRecord.enabled = questResult_.isNewRecord;
				(view_).resultRoot.clearTime = questResult_.clearTime;
				(view_).resultRoot.bestTimeGuild = questResult_.bestTimeGuildMember;
				(view_).resultRoot.bestTimeFriend = questResult_.bestTime;
				(view_).resultRoot.top.gold = questResult_.gold;
				(view_).resultRoot.top.exp = questResult_.exp;
				(view_).resultRoot.top.guildExp = questResult_.guildExp;
				++phase;
				break;
			case 3:
				Done();
				break;
			}
		}

		/// <summary>
		/// An itemId of 0 skips the cut-in. The icon is created on first use and reused afterwards,
		/// and the cut-in is hidden once its animation stops.
		/// </summary>
		private void cmdSupport () {
			switch (phase) {
			case 0:	// サポート演出
				if (questResult_.supportItem.itemId == 0) {
					Done();return;
				}
				view_.supportCutIn.gameObject.SetActive(true);
				view_.supportCutIn.animeCutIn.Play();
				if (commonIcon_ == null) {
					commonIcon_ = SimObjectPool.CreateCommonIcon(view_.supportCutIn.transItemIcon);
					commonIcon_.depth = 20;
				}
				commonIcon_.Setup(questResult_.supportItem.itemId);
				view_.supportCutIn.labelItemEffect.text	= questResult_.supportItem.message;
				++phase;
				break;
			case 1:
				if (!view_.supportCutIn.animeCutIn.isPlaying) {
					view_.supportCutIn.gameObject.SetActive(false);
					Done();
				}
				break;
			}
		}
		
		//============================================================
		/**
		@brief 入力処理
		*/
		//------------------------------------------------------------
		public override void cmdInput () {
			// Before the screen is left, an item-get dialog opens for the first remaining merged
			// reward, and the command finishes with that open result; once none remain, it shows
			// the gear overflow confirmation if flagged and picks the next window.
			switch (phase) {
			case 0:
				phase               = 0;
				inputResult_        = null;
				dialogResult_       = null;
				addCallback_();

				// ボタン押下の許可
				SimUIManager.BeginAcceptButtonPress ();

				// 大会情報を出す前に、先にアイテム獲得種ケイを表示させる
				for (int i = 0; i < getReward_.Count; ++i) {
					// Rewards with this item id use the dialog constructor that takes the quest
					// title and the count; every other reward passes its whole data.
					if (getReward_[i].itemId == 10000002) {
						dialogResult_ = 
							new SimWindowInputResult { changeType = SimWindowChangeType.Open,
							nextWindow = new SimItemGetDialogWindow(questBaseData_.title,getReward_[i].num) };
					} else {
						dialogResult_ = 
							new SimWindowInputResult { changeType = SimWindowChangeType.Open,
							nextWindow = new SimItemGetDialogWindow(getReward_[i]) };
					}
					// Pushes the dialog layer's raycast priority before the dialog window opens.
					DRAROTEC.SysUIPanelManager.PushRaycastPriority (DRAROTEC.SysUILayerId.Dialog);
					// The reward is removed as soon as its dialog is prepared, so the list shrinks
					// by one with each dialog; dialogResult_ is always set at this point, so only
					// the first entry is handled per pass.
					getReward_.Remove (getReward_[i]);
					if (dialogResult_ != null) {
						goto case 100;
					}
				}
				// Reached only when getReward_ is empty; the flag is cleared after the
				// confirmation is queued, so it shows once.
				if(totalGearOver_)
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm (DRAROTEC.SysTextData.GetText("gacha_draw_over_multi", new string [] { questResult_.gearPresentNum.ToString() }),DRAROTEC.SysUIPanelId.Dialog));
					totalGearOver_ = false;
				}

				++phase;
				break;
			case 1:
				SimQuestKind questKind = SimParamManager.GetQuestKind(questResult_.questId);
				var isSpecial = questKind.questType == 2 ||
					questKind.questType == 3;
				// Quest types 2 and 3, or any stranger in the result, lead to the friend result
				// window at top level; otherwise the window exits.
				if (isSpecial || questResult_.stranger.Length > 0) {
					inputResult_ = new SimWindowInputResult { 
						changeType = SimWindowChangeType.Top,
						nextWindow = new SimResultFriendWindow(questResult_, questBaseData_),
					}; 
				} else {
					inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Exit }; 
				}
				if (inputResult_ == null) { 
					inputResult_ = SimUIManager.inputResult; 
					if (inputResult_ == null) return; 
				}
				removeCallback_();
				
				// ボタン押下の不許可
				SimUIManager.EndAcceptButtonPress ();
				
				Done(inputResult_);
				break;
				
			case 100:
				// Set here because phase 0 jumps in by goto; button acceptance ends before the
				// dialog result is returned.
				phase = 100;
				if (dialogResult_ == null) { 
					dialogResult_ = SimUIManager.inputResult; 
					if (dialogResult_ == null) return; 
				}
				removeCallback_();
				// ボタン押下の不許可
				SimUIManager.EndAcceptButtonPress ();
				++phase;
				break;
			case 101:
				// Finishes with the dialog-open result built in phase 0.
				if (dialogResult_ != null) {
					Done(dialogResult_);
					break;
				}
				goto case 0;
			}
		}
				
		/* ================================================================================ */
		/*  関　数  名 ： addCallback_													    */
		/*  機　　　能 ： コールバックを追加										     	    */
		/*  引　　　数 ： なし																*/
		/*  戻　り　値 ： なし																*/
		/* ================================================================================ */
		private void addCallback_() {
		}
		
		/* ================================================================================ */
		/*  関　数  名 ： removeCallback_												    */
		/*  機　　　能 ： コールバックを削除										     	    */
		/*  引　　　数 ： なし																*/
		/*  戻　り　値 ： なし																*/
		/* ================================================================================ */
		private void removeCallback_() {
		}
		
		/// <summary>
		/// Title, top and frame show for every type except None, while level-up, boss clear, reward
		/// and bonus1 each show only for their own type; Frame therefore hides all four of those
		/// panels, and bonus2 is left as it is.
		/// </summary>
		private void setDisplay_(DisplayType type) {
			view_.resultRoot.title.gameObject.SetActive(type != DisplayType.None);
			view_.resultRoot.top.gameObject.SetActive(type != DisplayType.None);
			view_.resultRoot.levelUp.gameObject.SetActive(type == DisplayType.LevelUp);
			view_.resultRoot.bossClear.gameObject.SetActive(type == DisplayType.BossClear);
			view_.resultRoot.reward.gameObject.SetActive(type == DisplayType.Reward);
			view_.resultRoot.frame.gameObject.SetActive(type != DisplayType.None);
			view_.resultRoot.bonus1.gameObject.SetActive(type == DisplayType.Bonus);
		}
		
		/// <summary>
		/// Looks up level data for a total exp and writes level, remaining exp and rate to the top
		/// panel; the data is returned so callers can compare levels.
		/// </summary>
		private SimPlayerLevelData setPlayerLevel_(int exp) {
			SimPlayerLevelData playerLevelData = SimPlayerLevelUtil.GetLevelData(exp);
			view_.resultRoot.top.level		= playerLevelData.level;
			view_.resultRoot.top.expLeft	= playerLevelData.expLeft;
			view_.resultRoot.top.expRate	= playerLevelData.expRate;
			return playerLevelData;
		}
		
		/// <summary>
		/// Adds one line for each positive max-up value, each ending in a newline, and always ends
		/// with the stamina cure text; e.g. only friendMaxUp 5 gives the friend line, then the cure
		/// line.
		/// </summary>
		private string getLevelupDatailText_(SimJsonQuestResultData questResult) {
			System.Text.StringBuilder detail = new System.Text.StringBuilder();
			if( questResult.staminaMaxUp > 0 ) detail.Append(DRAROTEC.SysTextData.GetText("result_stamina_up", new string [] { questResult.staminaMaxUp.ToString() }) + "\n");
			if( questResult.friendMaxUp > 0 ) detail.Append(DRAROTEC.SysTextData.GetText("result_friend_up", new string [] { questResult.friendMaxUp.ToString() }) + "\n");
			if( questResult.costMaxUp > 0 ) detail.Append(DRAROTEC.SysTextData.GetText("result_cost_up", new string [] { questResult.costMaxUp.ToString() }) + "\n");
			detail.Append(DRAROTEC.SysTextData.GetText("result_stamina_cure"));
			return detail.ToString();
		}

		/// <summary>
		/// The heading comes first, then one line per boss reward in the form name ｘ count; with no
		/// rewards the text is just the heading.
		/// </summary>
		private string getBossClearText_(SimJsonQuestResultData questResult) {
			System.Text.StringBuilder detail = new System.Text.StringBuilder();
			detail.Append(DRAROTEC.SysTextData.GetText("result_boss_clear"));
			foreach (var rewardData in questResult.bossReward.reward) {
				detail.AppendFormat("\n{0} ｘ {1}", SimItemUtil.GetItemName(rewardData.itemId), rewardData.num.ToString());
			}
			return detail.ToString();
		}
		
		/// <summary>
		/// Fills the contest panel created in phase 400 with score totals and ranks, one row per
		/// normal score entry, the best time and the next time rank.
		/// </summary>
		private void setupScreen2_() {
			contestResult_.labelQuest.text				= battleParameter_.questName;
			contestResult_.labelTask.text				= "";
			contestResult_.labelScore.text				= DRAROTEC.SysTextData.GetText("compe_point", new string [] { eventQuestRankingResult_.score.ToString() });
			contestResult_.labelScoreSum.text			= DRAROTEC.SysTextData.GetText("compe_point", new string [] { eventQuestRankingResult_.scoreSum.ToString() });
			contestResult_.labelNowScoreSumRank.text	= DRAROTEC.SysTextData.GetText("compe_rank", new string [] { strZeroHyphen(eventQuestRankingResult_.nowScoreSumRank) });
			contestResult_.labelNextScoreSum.text		= DRAROTEC.SysTextData.GetText("compe_point", new string [] { eventQuestRankingResult_.nextScoreSum.ToString() });
			contestResult_.labelNextScoreSumRank.text	= DRAROTEC.SysTextData.GetText("compe_rank", new string [] { strZeroHyphen(eventQuestRankingResult_.nextScoreSumRank) });
			
			// Rows the prefab lacks are cloned from the row before, which needs at least one row
			// in the prefab; each clone sits 48 units below its source and is named by its
			// one-based index, e.g. the fourth row is named 4.
			for( int i = contestResult_.scoreNormal.Count; i < eventQuestRankingResult_.normal.Length; i++ ) {
				if( contestResult_.goScoreNormal[i-1] != null ) {
					GameObject point = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(contestResult_.goScoreNormal[i-1], contestResult_.goScoreNormal[i-1].transform.parent, Vector3.zero);
					Vector3 pos = contestResult_.goScoreNormal[i-1].transform.localPosition;
					pos.y -= 48.0f;
					point.transform.localPosition = pos;
					point.name = (i+1).ToString();
					contestResult_.goScoreNormal.Add(point);
					
					SimUIEventQuestRankingResult.ResultScore resultScore = new SimUIEventQuestRankingResult.ResultScore();
					// The clone's icon and labels are found by child name, so each prefab row must
					// keep these child names.
					resultScore.icon = point.transform.Find("score_icon").gameObject.GetComponent<SimUITextureLoader>();
					resultScore.name = point.transform.Find("txt_label").gameObject.GetComponent<UILabel>();
					resultScore.param = point.transform.Find("txt_clear_num").gameObject.GetComponent<UILabel>();
					resultScore.score = point.transform.Find("txt_score").gameObject.GetComponent<UILabel>();
					
					contestResult_.scoreNormal.Add(resultScore);
				}
			}

			// Rows beyond the number of entries are hidden rather than destroyed, so the same
			// panel can show fewer entries.
			for( int i = 0; i < contestResult_.scoreNormal.Count; i++ ) {

				if( i < eventQuestRankingResult_.normal.Length ) {
					contestResult_.goScoreNormal [i].SetActive (true);
					// Icon file names pad the icon id to eight digits, e.g. iconId 42 becomes
					// score_00000042.png.
					contestResult_.scoreNormal [i].icon.filename = string.Format ("Assets/DLC/2DTextures/Score_Icon/score_{0:D8}.png", eventQuestRankingResult_.normal [i].iconId);
					contestResult_.scoreNormal [i].name.text = eventQuestRankingResult_.normal [i].name;
					contestResult_.scoreNormal [i].param.text = eventQuestRankingResult_.normal [i].param;
					contestResult_.scoreNormal [i].score.text = DRAROTEC.SysTextData.GetText ("compe_point", new string [] { 
						eventQuestRankingResult_.normal [i].score.ToString () 
					});
				} else {
					contestResult_.goScoreNormal[i].SetActive(false);
				}
				
			}
			
			// The update marker shows when this run's score exceeds the total, and is forced on
			// below for a new record.
			contestResult_.goScoreUpdate.SetActive(eventQuestRankingResult_.score > eventQuestRankingResult_.scoreSum);

			// A new record shows this run's clear time as the best, otherwise the stored best
			// time; timeString is called twice to join the minutes-seconds text and the fraction.
			if( questResult_.isNewRecord ) {
				contestResult_.labelBestScore.text = timeString(eventQuestRankingResult_.clearTime)[0] + timeString(eventQuestRankingResult_.clearTime)[1];
				contestResult_.goScoreUpdate.SetActive(true);
			} else {
				contestResult_.labelBestScore.text = timeString(eventQuestRankingResult_.bestTime)[0] + timeString(eventQuestRankingResult_.bestTime)[1];
			}

			contestResult_.labelNowRank.text = DRAROTEC.SysTextData.GetText("compe_rank", new string [] { strZeroHyphen(eventQuestRankingResult_.nowTimeRank) });
			contestResult_.labelNextScore.text = timeString(eventQuestRankingResult_.nextTimeScore)[0] + timeString(eventQuestRankingResult_.nextTimeScore)[1];
			contestResult_.labelNextRank.text = DRAROTEC.SysTextData.GetText("compe_rank", new string [] { strZeroHyphen(eventQuestRankingResult_.nextTimeRank) });

			// Both time rank blocks depend on the same validity flag.
			contestResult_.timeRankDisp.SetActive(eventQuestRankingResult_.timeRankingValid);
			contestResult_.nextTimeRankDisp.SetActive(eventQuestRankingResult_.timeRankingValid);
			
		}
			
			
		
		/// <summary>
		/// Splits a millisecond time into a formatted minutes-and-seconds text and a two-digit
		/// fraction; e.g. 83456 gives ms 45, seconds 83 and minutes 1, so the parts are 01, 23 and
		/// .45. Negative times show dashes in both parts.
		/// </summary>
		private string[] timeString(int time) {
			string[] res = new string[2];
			if( time < 0 ) {
				res[0] = DRAROTEC.SysTextData.GetText("quest_detail_score", new string [] { "--", "--" });
				res[1] = ".--";
			} else {
				int ms = time % 1000 / 10;
				int seconds = time / 1000;
				int minutes = seconds / 60;
				res[0] = DRAROTEC.SysTextData.GetText("quest_detail_score", new string [] { minutes.ToString("00"), (seconds - (60 * minutes)).ToString("00") });
				res[1] = "." + ms.ToString("00");
			}
			return res;
		}

		/// <summary>
		/// Negative ranks also give a hyphen, since the test is num &gt; 0.
		/// </summary>
		private string strZeroHyphen(int num) {
			return num > 0 ? num.ToString() : "-";//0 なら "-"かえす
		}
		
		/* ================================================================================ */
		/*  関　数  名 ： setupScreen_							  							*/
		/*  機　　　能 ： 画面の情報を設定												     	*/
		/*  引　　　数 ： なし																*/
		/*  戻　り　値 ： なし																*/
		/* ================================================================================ */
		private void setupScreen_() {
			// The background path is built from the battle's background texture name; cmdCreate
			// waits for this loader to finish.
			view_.texLoader.filename = string.Format("Assets/DLC/2DTextures/BackGroundsResult/{0}.psd", SimParamManager.battleParameter.battleData.bgTexture);
			view_.resultRoot.title.questName	= questBaseData_.title;
			view_.resultRoot.title.difficulty	= SimQuestUtil.GetQuestClass(questBaseData_.questClass);
			view_.resultRoot.animNum.Stop();
			// The on-screen counters start at zero so cmdGainNum can count them up.
			view_.resultRoot.clearTime			= 0;
			view_.resultRoot.bestTimeGuild		= 0;
			view_.resultRoot.bestTimeFriend		= 0;
			view_.resultRoot.newRecord.enabled = false;
			view_.resultRoot.top.gold		= 0;
			view_.resultRoot.top.exp		= 0;
			view_.resultRoot.top.guildExp	= 0;
			// dispLevel_ starts at the level for beforeExp, the baseline that cmdGainExp compares
			// against.
			dispLevel_                      = setPlayerLevel_( questResult_.beforeExp ).level;
			view_.resultRoot.bossClear.clearDetail	= getBossClearText_(questResult_);
			// Every multiplier badge and page starts hidden; cmdGainNum and cmdReward turn on the
			// ones that apply.
			view_.resultRoot.mulchBonusGold.SetActive(false);
			view_.resultRoot.mulchBonusGear.SetActive(false);
			view_.resultRoot.mulchBonusSoul.SetActive(false);
			view_.resultRoot.mulchBonusGoldPremium.SetActive(false);
			view_.resultRoot.mulchBonusGearPremium.SetActive(false);
			view_.resultRoot.gearCategoryBonus.SetActive(false);
			view_.resultRoot.reward.gameObject.SetActive( false );
			view_.resultRoot.bonus1.gameObject.SetActive(false);
			view_.resultRoot.bonus2.gameObject.SetActive(false);
			// The guild attribute is labelled only when guild exp is not negative; property is
			// one-based into the six-entry table, so values outside 1 to 6 index outside it.
			if ( questResult_.guildExp >= 0 ) {
				string[] attrTable = {
					"common_attr_fire",
					"common_attr_water",
					"common_attr_wood",
					"common_attr_light",
					"common_attr_dark",
					"common_attr_none",
				};
				string property	= DRAROTEC.SysTextData.GetText(attrTable[questBaseData_.property-1]);
				// Appends to the label's current text rather than replacing it.
				view_.resultRoot.top.labelGuildAttr.text	+= DRAROTEC.SysTextData.GetText("quest_detail_name", new string[] {property});
			}
		}
		/// <summary>
		/// Rewards equal in itemId, itemParameter and effect are merged by adding num to the first
		/// kept entry and OR-ing isFirst, then sorted; the result is a new array, and empty input
		/// gives an empty array.
		/// </summary>
		private SimJsonRewardData[] mergeRewardDatas_(IEnumerable<SimJsonRewardData> rewardDatas) {
			var l = new List<SimJsonRewardData>();
			foreach (var rewardData in rewardDatas) {
				var data = l.Find( delegate(SimJsonRewardData p) {
					return p.itemId == rewardData.itemId && p.itemParameter == rewardData.itemParameter && p.effect == rewardData.effect;
				});
				if (data != null) {
					data.num += rewardData.num;
					data.isFirst = data.isFirst || rewardData.isFirst;
				} else {
					l.Add(rewardData);
				}
			}
			// Two gear items sort by base id, then kind, then effect, then parameter; any other
			// pair sorts by item id, effect and parameter. Subtraction gives the sign, e.g. ids 5
			// and 9 give -4, so 5 comes first.
			l.Sort((a,b) => {
				var aType = SimItemUtil.GetItemType(a.itemId);
				var bType = SimItemUtil.GetItemType(b.itemId);
				if (aType != bType || aType != SimItemType.Gear) {
					if (a.itemId != b.itemId) return a.itemId - b.itemId;
					if (a.effect != b.effect) return a.effect - b.effect;
					return a.itemParameter - b.itemParameter;
				}
				if (SimItemUtil.GetItemBaseId(a.itemId) != SimItemUtil.GetItemBaseId(b.itemId)) return SimItemUtil.GetItemBaseId(a.itemId) - SimItemUtil.GetItemBaseId(b.itemId);
				if (SimItemUtil.GetItemKind(a.itemId) != SimItemUtil.GetItemKind(b.itemId)) return SimItemUtil.GetItemKind(a.itemId) - SimItemUtil.GetItemKind(b.itemId);
				if (a.effect != b.effect) return a.effect - b.effect;
				return a.itemParameter - b.itemParameter;
			});
			return l.ToArray();
		}
		
		/// <summary>
		/// Five icons per row: index 7 is column 2, row 1, giving x = 2 * 110 / 0.85 ≈ 258.8 and y
		/// = -100 / 0.85 ≈ -117.6.
		/// </summary>
		private Vector3 getIconPosition_(Int32 i) {
			// 演出のアイテムは 110 x 100 - 2014 /01/20 縮小化 85%されているため補正計算
			return new Vector3((i % 5) * 110f / 0.850f, (i / 5) * -100f / 0.850f, 0f);
		}
		
		/// <summary>
		/// Maps an effect code to its overlay prefab; 0 and unknown codes give null, which callers
		/// check before instantiating.
		/// </summary>
		private string getEffectFileName_(Int32 effectType) {
			switch (effectType) {
			case 1: return "Assets/Sim Assets/Interfaces/Prefabs/Result/SimSupportEffect.prefab";
			case 2: return "Assets/Sim Assets/Interfaces/Prefabs/Result/SimGearBonusEffect.prefab";
			case 3: return "Assets/Sim Assets/Interfaces/Prefabs/Result/SimPremiumEffect.prefab";
			default: return null;
			}
		}
		
		/// <summary>
		/// Destroys the contest panel and background before base destruction; release_ nulls its
		/// fields, so running it again after cmdRelease does nothing.
		/// </summary>
		protected override void OnDestroy () {
			release_();

			base.OnDestroy();
		}
		
		protected void release_ () {

			//画像をDestroy
			if ( null != contestResult_ ) {
				// Nulling the reference after destroying it lets both release paths call this more
				// than once.
				UnityEngine.Object.Destroy(contestResult_.gameObject);
				contestResult_ = null;
			}

			if (null != goResultBg_) {
				GameObject.Destroy (goResultBg_);
				goResultBg_ = null;
			}
		}

		#region Fields

		
		/// <summary>
		/// Seconds elapsed in the exp gauge, reset to 0 at its start and clamped to countTime_.
		/// </summary>
		private float counter_;								//!< カウンター
		/// <summary>
		/// Playing time of animNum, compared with the stagger thresholds in cmdGainNum.
		/// </summary>
		private float gainFrame_ = 0;						//!< アニメーションのステップ
		private Int32 clearCount_ = 0;						//!< アニメーション演出のためのカウント
		private Int32 bestCountG_ = 0;						//!< アニメーション演出のためのカウント
		private Int32 bestCountF_ = 0;						//!< アニメーション演出のためのカウント
		/// <summary>
		/// Shared by cmdGainNum and both bonus gold count-ups; each resets it before counting.
		/// </summary>
		private Int32 goldCount_ = 0;						//!< アニメーション演出のためのカウント
		private Int32 expCount_ = 0;						//!< アニメーション演出のためのカウント
		private Int32 guildExpCount_ = 0;					//!< アニメーション演出のためのカウント
		/// <summary>
		/// Set at the end of cmdShow and cleared once cmdInput queues the overflow confirmation.
		/// </summary>
		private bool totalGearOver_ = false;				//!<> 追加報酬オーバー
        /// <summary>
        /// Length of the exp gauge in seconds, and the divisor of its fill fraction, so it must
        /// stay above 0.
        /// </summary>
        private float countTime_ = 1.0f;

		#endregion
	}
}
