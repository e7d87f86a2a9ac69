/*
 * Runs a quest result screen as a set of phased commands. The constructor merges the reward lists
 * and OnInitialize creates the view. cmdCreate then loads the background and resets every panel,
 * and cmdShow plays the steps in order: support cut-in, number count-up, exp gauge with level-up,
 * then the reward pages. cmdInput opens one item-get dialog per collected reward and then hands
 * off to the friend window or exits. Each command advances its `phase` only after the prior step's
 * wait, animation or tap, and Done ends it. The view's icon and effect lists are filled by a
 * reward page and destroyed when Next is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;

namespace Simulation {
	/// <summary>
	/// リザルトウィンドウクラス
	/// </summary>
	public class SimResultWindow : SimWindowBase {
		/// <summary>
		/// Prefab paths that getEffectFileName_ returns for reward effect values 1, 2 and 3; icons
		/// with any other effect value get no overlay.
		/// </summary>
		private const string EFFECT_PREFAB_1 = "Assets/Sim Assets/Interfaces/Prefabs/Result/SimSupportEffect.prefab";
		private const string EFFECT_PREFAB_2 = "Assets/Sim Assets/Interfaces/Prefabs/Result/SimGearBonusEffect.prefab";
		private const string EFFECT_PREFAB_3 = "Assets/Sim Assets/Interfaces/Prefabs/Result/SimPremiumEffect.prefab";

		//表示タイプ
		private enum DisplayType {
			/// <summary>
			/// None hides the title, top and frame parts as well as every sub-panel in setDisplay_.
			/// </summary>
			None,         //ウィンドウ消去
			Frame,        //フレーム
			LevelUp,      //レベルアップ
			BossClear,    //ボスクリア
			Reward,       //報酬
			Bonus,        //ボーナス報酬
			/// <summary>
			/// setDisplay_ activates no sub-panel for Bonus2, so passing it would show only the
			/// title, top and frame.
			/// </summary>
			Bonus2,       //タイムボーナス報酬
		}

		//次へボタンが押されたか
		private bool isClickNext_ = false;
		//押された報酬データ
		private SimJsonRewardData clickReward_;
		//時間経過
		private float countTime_ = 1.0f;
		//ビュー
		private SimResultView view_;
		//入力情報
		private SimWindowInputResult inputResult_;
		//ダイアログ入力情報
		private SimWindowInputResult dialogResult_;
		//リザルト情報
		private SimJsonQuestResultData questResult_;
		//クエストベース情報
		private SimJsonQuestBaseData questBaseData_;
		//表示レベル
		private int dispLevel_;
		//カウント
		private float counter_;
		/// <summary>
		/// Playback time of the animNum animation, read each call of cmdGainNum phase 1 to pick
		/// which values are still counting.
		/// </summary>
		private float gainFrame_;
		/// <summary>
		/// Displayed clear time during the count-up; it rises in steps of 1000 rather than 1.
		/// </summary>
		private int clearCount_;
		private int bestCountG_;
		private int bestCountF_;
		/// <summary>
		/// Shared by cmdGainNum and both bonus pages of cmdReward, each of which resets it to 0
		/// before counting.
		/// </summary>
		private int goldCount_;
		private int expCount_;
		/// <summary>
		/// Guild exp shown during the count-up, rising by 1 per call inside its time window.
		/// </summary>
		private int guildExpCount_;
		//獲得報酬情報
		private List<SimJsonRewardData> getReward_ = new List<SimJsonRewardData>();
		//装備が1ガチャ以上
		private bool totalGearOver_ = false;
		//共通アイコン
		private SimUICommonIcon commonIcon_;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimResultWindow(SimJsonQuestResultData questResult, SimJsonQuestBaseData questBaseData) {
			// Reward records are class instances, so merging below adds counts into the first
			// matching record object itself. For example, two entries with the same item,
			// parameter and effect and counts 2 and 3 leave one entry with count 5.
			this.questResult_ = questResult;
			this.questBaseData_ = questBaseData;

			//画面に表示するための報酬リストを作成
			if (this.questResult_.compReward.itemId != 0) {
				this.getReward_.Add(this.questResult_.compReward);
			}
			if (this.questResult_.dayReward.itemId != 0) {
				this.getReward_.Add(this.questResult_.dayReward);
			}
			// Every non-empty adventure reward is appended after the completion and daily rewards,
			// before the merge sorts the list.
			for (int i = 0; i < this.questResult_.advReward.Length; i++) {
				if (this.questResult_.advReward[i].itemId != 0) {
					this.getReward_.Add(this.questResult_.advReward[i]);
				}
			}
			//指輪やアクセサリー用装備のまとめのため報酬をリストで持つ。（"皇帝の魔法書"）のリスト
			this.getReward_ = new List<SimJsonRewardData>(mergeRewardDatas_(this.getReward_));

			//報酬情報を加工
			this.questResult_.noContinueReward = this.mergeRewardDatas_(this.questResult_.noContinueReward);
			// The reward pages in cmdReward build icon i from element i of these merged arrays,
			// and the click callbacks index the same arrays, so icon order and array order stay in
			// step.
			this.questResult_.timeBonusReward = this.mergeRewardDatas_(this.questResult_.timeBonusReward);
			this.questResult_.dropItems = this.mergeRewardDatas_(this.questResult_.dropItems);
		}

		/// <summary>
		/// view_ is assigned only here, and every command below dereferences it, so this must run
		/// before cmdCreate.
		/// </summary>
		public override SimViewBase OnInitialize() {
			this.view_ = new SimResultView();
			return this.view_;
		}

		/// <summary>
		/// The view is created with the result data first; setupScreen_ then fills it, and the
		/// final phase waits for the background texture to load.
		/// </summary>
		public override void cmdCreate() {
			switch (this.phase) {
			case 0:
				this.WaitCommand(this.view_, this.view_.cmdCreate, this.questResult_);
				this.phase++;
				break;
			case 1:
				this.setupScreen_();
				this.phase++;
				break;
			case 2:
				// The texture filename is set in setupScreen_ during phase 1; the command stays in
				// phase 2 until the loader reports it is no longer busy.
				if (this.view_.texLoader.isBusy) break;
				this.Done();
				break;
			}
		}

		/// <summary>
		/// The capture-stopping sequence is awaited before the base release runs.
		/// </summary>
		public override void cmdRelease() {
			switch (this.phase) {
			case 0:
				this.WaitSequence(new SimSeqLobiStopCapturing());
				this.phase++;
				break;
			case 1:
				this.SelfCommand(base.cmdRelease, this.args);
				this.phase++;
				break;
			case 2:
				this.Done();
				break;
			}
		}

		/// <summary>
		/// Sub-commands run strictly in this order: support cut-in, number count-up, exp gauge,
		/// reward pages. Each is started only after the previous one has called Done.
		/// </summary>
		public override void cmdShow() {
			switch (this.phase) {
			case 0:
				this.setDisplay_(DisplayType.Frame);
				this.SelfCommand(base.cmdShow, this.args);
				this.phase++;
				break;
			case 1:
				this.SelfCommand(this.cmdSupport);
				this.phase++;
				break;
			case 2:
				this.SelfCommand(this.cmdGainNum);
				this.phase++;
				break;
			case 3:
				this.SelfCommand(this.cmdGainExp);
				this.phase++;
				break;
			case 4:
				this.SelfCommand(this.cmdReward);
				this.phase++;
				break;
			// An empty step that only advances the phase.
			case 5:
				this.phase++;
				break;
			case 6:
				// Set only after the reward pages finish; cmdInput reads it to show the
				// too-many-gear confirmation once.
				totalGearOver_ = (questResult_.gearPresentNum > 0);
				this.Done();
				break;
			}
		}

		/// <summary>
		/// cmdShow : 獲得経験値表示
		/// </summary>
		private void cmdGainExp() {
			// Fills the exp gauge over countTime_ seconds, showing the level-up panel whenever the
			// displayed level rises. If the level changed, it waits for a tap before finishing.
			switch (this.phase) {
			case 0:
				//レベルアップの辻褄を合わせるために経験値表示時にはフレームを表示する
				if (this.questResult_.beforeLevel != this.questResult_.afterLevel) {
					this.setDisplay_(DisplayType.Frame);
				}
				// The counter is reset here so the gauge always starts from beforeExp.
				this.WaitSequence(new SysSeqFadeClear(0.2f));
				this.counter_ = 0;

				SysAudioPlayer.PlaySE("se_gage_up01");

				this.phase++;
				break;
			case 1:
				//計算方法は、「カウントアップ時間 ＊ ゲージのカウントUP係数値」
				this.counter_ = Mathf.Clamp(this.counter_ + Time.deltaTime, 0, countTime_);
				if (SimTouch.isTouchBegin) {
					this.counter_ = countTime_;
				}
				// For example, beforeExp 100, exp 50 and counter 0.5 of 1.0 give 100 + (int)(50 *
				// 0.5) = 125. The cast truncates, and the full gain is reached only when counter
				// equals countTime_.
				int exp = this.questResult_.beforeExp + (int)(this.questResult_.exp * (this.counter_ / countTime_));
				// setPlayerLevel_ also rewrites the level, remaining exp and gauge rate on the top
				// panel on every call, which animates the gauge.
				int newLevel = setPlayerLevel_(exp).level;
				// dispLevel_ starts at the level for beforeExp (set in setupScreen_), so the panel
				// appears only when a level boundary is crossed. Crossing two levels in one step
				// jumps straight to the higher one.
				if (this.dispLevel_ < newLevel) {
					this.dispLevel_ = newLevel;
					this.setDisplay_(DisplayType.LevelUp);
					this.view_.resultRoot.levelUp.SetLevelup(questResult_.beforeLevel, dispLevel_);
					view_.resultRoot.levelUp.animationLevelUp.Play();
					view_.resultRoot.levelUp.levelUpDetail = getLevelupDatailText_(questResult_);
					SysAudioPlayer.PlaySE("se_player_levelup");
				}

				// The command stays in this phase until the counter reaches countTime_.
				if (this.counter_ < countTime_) break;

				SysAudioPlayer.StopSE("se_gage_up01");

				//レベルアップ時はフレームを非表示にする
				if (this.questResult_.beforeLevel == this.questResult_.afterLevel) {
					this.Done();
				}
				else {
					// When the level changed, the achievement sequence for afterLevel is awaited.
					// Then comes a 0.15 s pause and a wait for a tap, so the level-up panel stays
					// until the player touches.
					this.WaitSequence(new SimSeqSocialAchievement(this.questResult_.afterLevel));
					this.phase++;
				}
				break;
			case 2:
				this.WaitSequence(new SimSeqWaitForSeconds(0.15f));
				this.phase++;
				break;
			case 3:
				if (!SimTouch.isTouchBegin) break;
				this.Done();
				break;
			}
		}

		/// <summary>
		/// cmdShow : ボスクリア表示
		/// </summary>
		private void cmdBossClear() {
			// Shows the boss-clear panel and animation only when there are boss rewards. It waits
			// for the animation to end, pauses 0.15 s and then waits for a tap.
			switch (this.phase) {
			case 0:
				//ボスを倒していない場合はすぐに返る
				if (this.questResult_.bossReward.reward.Length == 0) {
					this.Done();
					return;
				}

				this.setDisplay_(DisplayType.BossClear);
				this.WaitSequence(new SysSeqFadeClear(0.2f));
				this.phase++;
				break;
			case 1:
				this.view_.resultRoot.bossClear.animationClear.Play();
				this.phase++;
				break;
			case 2:
				// While the clear animation plays, the phase is held; return and break have the
				// same effect here.
				if (this.view_.resultRoot.bossClear.animationClear.isPlaying) return;
				this.WaitSequence(new SimSeqWaitForSeconds(0.15f));
				this.phase++;
				break;
			case 3:
				if (!SimTouch.isTouchBegin) break;
				this.Done();
				break;
			}
		}

		/// <summary>
		/// cmdShow : 報酬受け取り
		/// </summary>
		private void cmdReward() {
			// Runs up to three pages: the no-continue bonus (phases 100–103), the time bonus
			// (200–203) and the drops (300–302), then ends at 500. Each page builds its icons,
			// counts gold on the bonus pages, registers click callbacks and waits for Next or an
			// icon tap.
			switch (this.phase) {
			case 0:
				//ここ再度通ることがあるのでゼロを持たせます
				this.phase = 0;

				//報酬があるかチェック
				if (this.questResult_.isNoContinueBonus == true) {
					this.setDisplay_(DisplayType.Bonus);
					// goto jumps within the same call, so the chosen page is built in the same
					// frame; the target case sets its own phase number.
					goto case 100;
				}
				else {
					//タイムボーナス報酬ははならずボーナスウィンドウ表示
					if (this.questResult_.isTimeBonus == true) {
						this.setDisplay_(DisplayType.Bonus);
						goto case 200;
					}
					else {
						this.setDisplay_(DisplayType.Reward);
						goto case 300;
					}
				}
			case 100:
				// The phase is set explicitly because this case is reached by goto from phase 0,
				// where the phase is still 0; the later phase++ then yields 101.
				this.phase = 100;

				//獲得ボーナス初期化
				this.view_.resultRoot.bonus1.dispTimeBonus = false;
				this.view_.resultRoot.bonus1.animGold.Play();
				this.view_.resultRoot.bonus1.numGold = 0;
				this.goldCount_ = 0;
				// The gold-up label and its tween are shown only when the support item boosts
				// gold.
				this.view_.resultRoot.bonus1.labelGoldEf.gameObject.SetActive(questResult_.supportItem.isGoldUp);
				this.view_.resultRoot.bonus1.tweenerGold.enabled = questResult_.supportItem.isGoldUp;

				//10kかけて表示しているものをフレーム毎に表示する。（どのタイミングで何が表示するかは、アニメーションを見ながら現状修正する方向で。）
				//さらにチラツキ対策でプールから持ってこないで、生成する。（アニメーションの修正が発生したら気をつける事）
				if (this.questResult_.noContinueReward.Length == 0) {
					// With no rewards, the label says whether the bonus was lost by continuing or
					// there was simply nothing.
					this.view_.resultRoot.bonus1.labelEmpty.enabled = true;
					this.view_.resultRoot.bonus1.labelEmpty.text = (this.questResult_.isContinue) ? SysTextData.GetText("result_continue") : SysTextData.GetText("result_nothing");
				}
				else {
					int num = this.questResult_.noContinueReward.Length;
					Transform[] loca = this.view_.resultRoot.bonus1.trsReward;
					this.view_.resultRoot.bonus1.labelEmpty.enabled = false;

					for (int i = 0; i < num; i++) {
						// Icons are instantiated fresh as children of the first anchor and laid
						// out on the five-column grid from getIconPosition_.
						SimUICommonIcon icon = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
							SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICommonIcon.prefab"),
							loca[0],
							getIconPosition_(i)
							).GetComponent<SimUICommonIcon>();

						SimJsonRewardData rew = this.questResult_.noContinueReward[i];
						icon.Setup(rew.itemId, rew.itemParameter, rew.isFirst, rew.num, 0);
						view_.bonusIcons.Add(icon);

						// An effect overlay is placed at the same grid position when the reward's
						// effect is 1, 2 or 3; other values give null and are skipped.
						string effect = getEffectFileName_(rew.effect);
						if (!effect.IsNullOrEmpty()) {
							SimUIContinuationEff effectObj = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
								SimResourceManager.GetPrefab(effect),
								loca[0],
								getIconPosition_(i)
								).GetComponent<SimUIContinuationEff>();

							view_.bonusEffect.Add(effectObj);
						}
					}
					//ここで、スクロール領域(サムとか）を更新する事で、スクロールに対応する。
					this.view_.resultRoot.bonus1.UpdateScrollbars();
				}
				this.phase++;
				break;
			case 101:
				//獲得SPが増えきってないときは、加算
				if (this.view_.resultRoot.bonus1.animGold.isPlaying) {
					// Gold rises by 1 per call while the animation plays and snaps to the final
					// value when it stops. For example, 500 gold with a 60-call animation shows 1
					// to 60, then 500.
					if (this.questResult_.noContinueGold > this.goldCount_) {
						this.goldCount_++;
					}
					this.view_.resultRoot.bonus1.numGold = this.goldCount_;
				} else {
					//最終ダメ押し代入
					this.view_.resultRoot.bonus1.numGold = this.questResult_.noContinueGold;
					this.phase++;
				}
				break;
			case 102:
				// Flags are cleared before the callbacks are registered, so a click from a
				// previous round cannot advance this one.
				this.isClickNext_ = false;
				this.clickReward_ = null;
				//アイテム詳細を表示するかどうか判定するためのコールバックを登録する
				//通常報酬
				this.view_.resultRoot.bonus1.buttonNext.onPressOn = (unused) => { this.isClickNext_ = true; };
				for (int i = 0; i < this.view_.bonusIcons.Count; i++) {
					// The loop variable is copied because a for-loop variable is shared across
					// iterations; without the copy every lambda would see the final count.
					int index = i;
					this.view_.bonusIcons[index].button.onClick = (unused) => { this.clickReward_ = this.questResult_.noContinueReward[index]; };
				}
				this.phase++;
				break;
			case 103:
				//判定がされていない場合は、次に行かない
				if (!isClickNext_ && clickReward_ == null) break;
				//通常報酬
				this.view_.resultRoot.bonus1.buttonNext.onPressOn = null;
				foreach (SimUICommonIcon icon in this.view_.bonusIcons) {
					icon.button.onClick = null;
				}
				//判定が完了したので処理を振り分け
				//判定で次へが押された場合は、次にいく
				if (this.isClickNext_) {
					//報酬プールBack
					foreach (SimUICommonIcon icon in this.view_.bonusIcons) {
						// Icons and effects were instantiated for this page, not taken from a
						// pool, so they are destroyed and the lists cleared before the next page
						// reuses them.
						Object.Destroy(icon.gameObject);
					}
					this.view_.bonusIcons.Clear();
					//報酬エフェクトBack
					foreach (SimUIContinuationEff effect in this.view_.bonusEffect) {
						Object.Destroy(effect.gameObject);
					}
					this.view_.bonusEffect.Clear();
					//タイムボーナスは別モードに移動
					if (this.questResult_.isTimeBonus == true) {
						goto case 200;
					}
					else {
						this.setDisplay_(DisplayType.Reward);
						goto case 300;
					}
				}
				//もし何か他のアイコンをクリックしたのなら、詳細表示
				if (this.clickReward_ != null) {
					//詳細表示実行
					this.WaitSequence(new SimSeqItemDetailDialog(this.clickReward_.itemId, this.clickReward_.num, this.clickReward_.itemParameter, SysUIPanelId.Dialog));
					//判定をもう一度実行できるように元に戻す
					this.phase = 102;
				}
				// A Next press takes priority over an icon tap from the same wait. After the
				// detail dialog, phase 102 clears the flags and registers the callbacks again.
				break;

			// Reached by goto either from phase 0 or from phase 103 after Next, so the phase is
			// forced to 200 here.
			case 200:
				//強制的に戻る
				this.phase = 200;

				//獲得ボーナス初期化
				this.view_.resultRoot.bonus1.dispTimeBonus = true;
				this.view_.resultRoot.bonus1.animGold.Play();
				this.view_.resultRoot.bonus1.numGold = 0;
				this.goldCount_ = 0;
				this.view_.resultRoot.bonus1.labelGoldEf.gameObject.SetActive(questResult_.supportItem.isGoldUp);
				this.view_.resultRoot.bonus1.tweenerGold.enabled = questResult_.supportItem.isGoldUp;

				//制限時間のクリアかタイムオーバー
				if (this.questResult_.isClearTimeBonus == true) {
					this.view_.resultRoot.bonus1.bonusTime.SetActive(true);
					// The sprite name uses a two-digit colour number; for example, timeColor 3
					// gives "spr_time_bonus_03".
					this.view_.resultRoot.bonus1.sprTimeIcon.spriteName = "spr_time_bonus_" + questResult_.timeColor.ToString("00");
					this.view_.resultRoot.bonus1.targetTime(questResult_.timeGrade);
				}
				//10kかけて表示しているものをフレーム毎に表示する。（どのタイミングで何が表示するかは、アニメーションを見ながら現状修正する方向で。）
				//さらにチラツキ対策でプールから持ってこないで、生成する。（アニメーションの修正が発生したら気をつける事）
				if (this.questResult_.timeBonusReward.Length == 0) {
					this.view_.resultRoot.bonus1.labelEmpty.enabled = true;
					// The empty label says time over when the time bonus was missed; otherwise it
					// says there was nothing.
					this.view_.resultRoot.bonus1.labelEmpty.text = (this.questResult_.isClearTimeBonus == false) ? SysTextData.GetText("result_timeover") : SysTextData.GetText("result_nothing");
				}
				else {
					int num = this.questResult_.timeBonusReward.Length;
					Transform[] loca = this.view_.resultRoot.bonus1.trsReward;
					this.view_.resultRoot.bonus1.labelEmpty.enabled = false;

					for (int i = 0; i < num; i++) {
						SimUICommonIcon icon = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
							SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICommonIcon.prefab"),
							loca[0],
							getIconPosition_(i)
							).GetComponent<SimUICommonIcon>();

						SimJsonRewardData rew = this.questResult_.timeBonusReward[i];
						icon.Setup(rew.itemId, rew.itemParameter, rew.isFirst, rew.num, 0);
						view_.bonusIcons.Add(icon);

						string effect = getEffectFileName_(rew.effect);
						if (!effect.IsNullOrEmpty()) {
							SimUIContinuationEff effectObj = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
								SimResourceManager.GetPrefab(effect),
								loca[0],
								getIconPosition_(i)
								).GetComponent<SimUIContinuationEff>();

							view_.bonusEffect.Add(effectObj);
						}
					}

					//ここで、スクロール領域(サムとか）を更新することで、スクロールに対応する。
					this.view_.resultRoot.bonus1.UpdateScrollbars();
				}
				this.phase++;
				break;
			case 201:
				//獲得SPが増えきってないときは、加算
				if (this.view_.resultRoot.bonus1.animGold.isPlaying) {
					// Uses the same count-up as the no-continue page, but toward timeBonusGold.
					if (this.questResult_.timeBonusGold > this.goldCount_) {
						this.goldCount_++;
					}
					this.view_.resultRoot.bonus1.numGold = this.goldCount_;
				} else {
					//最終ダメ押し代入
					this.view_.resultRoot.bonus1.numGold = this.questResult_.timeBonusGold;
					this.phase++;
				}
				break;
			case 202:
				this.isClickNext_ = false;
				this.clickReward_ = null;
				//アイテム詳細を表示するかどうか判定するためのコールバックを登録する
				//タイムボーナス報酬
				this.view_.resultRoot.bonus1.buttonNext.onPressOn = (unused) => { this.isClickNext_ = true; };
				for (int i = 0; i < this.view_.bonusIcons.Count; i++) {
					int index = i;
					// Icon index maps to timeBonusReward in the same order the icons were created
					// in phase 200.
					this.view_.bonusIcons[index].button.onClick = (unused) => { this.clickReward_ = this.questResult_.timeBonusReward[index]; };
				}
				this.phase++;
				break;
			case 203:
				//判定がされていない場合は、次に行かない
				if (!isClickNext_ && clickReward_ == null) break;
				//タイムボーナス報酬
				this.view_.resultRoot.bonus1.buttonNext.onPressOn = null;
				foreach (SimUICommonIcon icon in this.view_.bonusIcons) {
					icon.button.onClick = null;
				}
				//判定が完了したので処理を振り分け
				//判定で次へが押された場合は、次にいく
				if (this.isClickNext_) {
					//報酬プールBack
					foreach (SimUICommonIcon icon in this.view_.bonusIcons) {
						Object.Destroy(icon.gameObject);
					}
					this.view_.bonusIcons.Clear();
					//報酬エフェクトBack
					foreach (SimUIContinuationEff effect in this.view_.bonusEffect) {
						Object.Destroy(effect.gameObject);
					}
					this.view_.bonusEffect.Clear();

					// After the time-bonus page, the drop page always follows.
					this.setDisplay_(DisplayType.Reward);
					goto case 300;
				}
				//もし何か他のアイコンをクリックしたのなら、詳細表示
				if (this.clickReward_ != null) {
					//詳細表示実行
					this.WaitSequence(new SimSeqItemDetailDialog(this.clickReward_.itemId, this.clickReward_.num, this.clickReward_.itemParameter, SysUIPanelId.Dialog));
					//判定をもう一度実行できるように元に戻す
					this.phase = 202;
				}
				// The detail dialog is awaited, and returning to 202 re-arms the callbacks.
				break;

			case 300:
				// Reached by goto from phase 0, 103 or 203, so the phase is forced to 300.
				this.phase = 300;

				//10kかけて表示しているものをフレーム毎に表示する。（どのタイミングで何が表示するかは、アニメーションを見ながら現状修正する方向で。）
				//さらにチラツキ対策でプールから持ってこないで、生成する。（アニメーションの修正が発生したら気をつける事）
				if (this.questResult_.dropItems.Length == 0) {
					// With no drops, the empty label is shown and the command ends at once; no
					// Next press is awaited and the multi-bonus badges stay hidden.
					this.view_.resultRoot.reward.labelEmpty.enabled = true;
					goto case 500;
				}

				//合成のマルチボーナス表示
				if (questResult_.isPremiumMultiReward) {
					// The premium badge takes the place of the normal multi badge, which is shown
					// only in multi battles.
					view_.resultRoot.mulchBonusGearPremium.SetActive(true);
				}
				else {
					view_.resultRoot.mulchBonusGear.SetActive(SimParamManager.battleParameter.isMulti);
				}

				//指輪とアクセサリーの同じもの取得した場合に、煌めきを表示する
				this.view_.resultRoot.gearCategoryBonus.SetActive(this.questResult_.isGearCategoryBonus);

				int dropCount = this.questResult_.dropItems.Length;
				// Drop icons use the reward panel's own anchors and are kept in rewardIcons and
				// rewardEffect, separate from the bonus lists.
				Transform[] loca2 = this.view_.resultRoot.reward.trsReward;
				this.view_.resultRoot.reward.labelEmpty.enabled = false;

				for (int i = 0; i < dropCount; i++) {
					SimUICommonIcon icon = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
						SimResourceManager.GetPrefab("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUICommonIcon.prefab"),
						loca2[0],
						getIconPosition_(i)
						).GetComponent<SimUICommonIcon>();

					SimJsonRewardData rew = this.questResult_.dropItems[i];
					icon.Setup(rew.itemId, rew.itemParameter, rew.isFirst, rew.num, 0);
					view_.rewardIcons.Add(icon);

					string effect = getEffectFileName_(rew.effect);
					if (!effect.IsNullOrEmpty()) {
						SimUIContinuationEff effectObj = DRAROTEC.SysGameObjectExtension.InstantiateAsChild(
							SimResourceManager.GetPrefab(effect),
							loca2[0],
							getIconPosition_(i)
							).GetComponent<SimUIContinuationEff>();

						view_.rewardEffect.Add(effectObj);
					}
				}
				//ここで、スクロール領域(サムとか）を更新することで、スクロールに対応する。
				this.view_.resultRoot.reward.UpdateScrollbars();
				this.phase++;
				break;
			case 301:
				this.isClickNext_ = false;
				this.clickReward_ = null;
				//アイテム詳細を表示するかどうか判定するためのコールバックを登録する
				//通常報酬
				this.view_.resultRoot.reward.buttonNext.onPressOn = (unused) => { this.isClickNext_ = true; };
				for (int j = 0; j < this.view_.rewardIcons.Count; j++) {
					int index = j;
					// Icon index maps to dropItems, matching the creation order in phase 300.
					this.view_.rewardIcons[index].button.onClick = (unused) => { this.clickReward_ = this.questResult_.dropItems[index]; };
				}
				this.phase++;
				break;
			case 302:
				//判定がされていない場合は、次に行かない
				if (!isClickNext_ && clickReward_ == null) break;
				this.view_.resultRoot.reward.buttonNext.onPressOn = null;
				foreach (SimUICommonIcon icon in this.view_.rewardIcons) {
					icon.button.onClick = null;
				}
				//判定が完了したので処理を振り分け
				//判定で次へが押された場合は、次にいく
				if (this.isClickNext_) {
					//報酬プールBack
					foreach (SimUICommonIcon icon in this.view_.rewardIcons) {
						Object.Destroy(icon.gameObject);
					}
					this.view_.rewardIcons.Clear();
					//報酬エフェクトBack
					foreach (SimUIContinuationEff effect in this.view_.rewardEffect) {
						Object.Destroy(effect.gameObject);
					}
					this.view_.rewardEffect.Clear();

					goto case 500;
				}
				//もし何か他のアイコンをクリックしたのなら、詳細表示
				if (this.clickReward_ != null) {
					//詳細表示実行
					this.WaitSequence(new SimSeqItemDetailDialog(this.clickReward_.itemId, this.clickReward_.num, this.clickReward_.itemParameter, SysUIPanelId.Dialog));
					//判定をもう一度実行できるように元に戻す
					this.phase = 301;
				}
				break;
			case 500:
				// Done ends cmdReward, letting cmdShow move on to its next phase.
				this.phase = 500;
				this.Done();
				break;
			}
		}

		/// <summary>
		/// cmdShow : アイテム数表示
		/// </summary>
		private void cmdGainNum() {
			// Plays the number animation and counts each value up during its own time window of
			// the animation, snapping to the final value after the window. Once the animation
			// stops, all final values are written once more.
			switch (this.phase) {
			case 0:
				this.view_.resultRoot.animNum.Play();
				this.gainFrame_ = 0;
				this.clearCount_ = this.bestCountG_ = this.bestCountF_ = this.goldCount_ = this.expCount_ = this.guildExpCount_ = 0;
				this.view_.resultRoot.top.goldEf.gameObject.SetActive(questResult_.supportItem.isGoldUp);
				this.view_.resultRoot.top.goldTw.enabled = questResult_.supportItem.isGoldUp;
				this.view_.resultRoot.top.expEf.gameObject.SetActive(questResult_.supportItem.isExpUp);
				this.view_.resultRoot.top.expTw.enabled = questResult_.supportItem.isExpUp;

				this.phase++;
				break;
			case 1:
				//アニメーションの増えきった時間と、数字の減算処理がマッチしていないとダメなので、ハードコーディングします。
				if (this.view_.resultRoot.animNum.isPlaying) {
					//現在の時間を取得
					foreach (AnimationState state in this.view_.resultRoot.animNum) {
						// The time of the last state enumerated is kept as the current animation
						// time.
						this.gainFrame_ = state.time;
					}
					//タイムの処理
					if (gainFrame_ >= 0.22f || questResult_.clearTime < 0) {
						this.view_.resultRoot.clearTime = questResult_.clearTime;
					} else {
						if (questResult_.clearTime > this.clearCount_) {
							this.clearCount_ = this.clearCount_ + 1000;
						}
						this.view_.resultRoot.clearTime = this.clearCount_;
					}

					//ギルドタイムの処理
					if (gainFrame_ >= 0.32f || questResult_.bestTimeGuildMember < 0) {
						this.view_.resultRoot.bestTimeGuild = questResult_.bestTimeGuildMember;
					} else if (gainFrame_ >= 0.1f) {
						if (questResult_.bestTimeGuildMember > this.bestCountG_) {
							this.bestCountG_ = this.bestCountG_ + 1000;
						}
						this.view_.resultRoot.bestTimeGuild = this.bestCountG_;
					}
					//フレンドタイムの処理
					if (gainFrame_ >= 0.32f || questResult_.bestTime < 0) {
						this.view_.resultRoot.bestTimeFriend = questResult_.bestTime;
					} else if (gainFrame_ >= 0.1f) {
						if (questResult_.bestTime > this.bestCountF_) {
							this.bestCountF_ = this.bestCountF_ + 1000;
						}
						this.view_.resultRoot.bestTimeFriend = this.bestCountF_;
					}

					//金の処理
					if (gainFrame_ >= 0.42f) {
						this.view_.resultRoot.top.gold = questResult_.gold;
					} else if (gainFrame_ >= 0.2f){
						if (questResult_.gold > this.goldCount_) {
							this.goldCount_++;
						}
						this.view_.resultRoot.top.gold = this.goldCount_;
						if (questResult_.isPremiumMultiGold) {
							this.view_.resultRoot.mulchBonusGoldPremium.SetActive(true);
						}
						else {
							// The normal multi badge appears only in multi battles that earned
							// some gold.
							this.view_.resultRoot.mulchBonusGold.SetActive(SimParamManager.battleParameter.isMulti && questResult_.gold > 0);
						}
					}

					//EXPの処理
					if (gainFrame_ >= 0.52f) {
						this.view_.resultRoot.top.exp = questResult_.exp;
					} else if (gainFrame_ >=0.3f) {
						if (questResult_.exp > this.expCount_) {
							this.expCount_++;
						}
						this.view_.resultRoot.top.exp = this.expCount_;
					}

					//ギルドゲージの処理
					if (gainFrame_ >= 0.62f || questResult_.guildExp < 0) {
						this.view_.resultRoot.top.guildExp = questResult_.guildExp;
					} else if (gainFrame_ >= 0.4f){
						if (questResult_.guildExp > this.guildExpCount_) {
							this.guildExpCount_++;
						}
						this.view_.resultRoot.top.guildExp = this.guildExpCount_;
					}
				}
				else {
					// When the animation stops, phase 2 writes every final value. This also covers
					// any window the animation ended before reaching.
					this.phase++;
				}
				break;
			case 2:
				// The new-record mark appears only after the counting has finished.
				this.view_.resultRoot.newRecord.enabled = questResult_.isNewRecord;
				this.view_.resultRoot.clearTime = questResult_.clearTime;
				this.view_.resultRoot.bestTimeGuild = questResult_.bestTimeGuildMember;
				this.view_.resultRoot.bestTimeFriend = questResult_.bestTime;
				this.view_.resultRoot.top.gold = questResult_.gold;
				this.view_.resultRoot.top.exp = questResult_.exp;
				this.view_.resultRoot.top.guildExp = questResult_.guildExp;
				this.phase++;
				break;
			case 3:
				this.Done();
				break;
			}
		}

		/// <summary>
		/// cmdShow : サポートボーナス表示
		/// </summary>
		private void cmdSupport() {
			// Plays the support-item cut-in when a support item exists and hides it again after
			// the animation.
			switch (this.phase) {
			case 0:
				//サポートボーナスがない場合はすぐに返る
				if (this.questResult_.supportItem.itemId == 0) {
					this.Done();
					return;
				}

				//サポートボーナス表示
				this.view_.supportCutIn.gameObject.SetActive(true);
				this.view_.supportCutIn.animeCutIn.Play();
				// The icon is created once and reused if this command runs again; depth 20 draws
				// it above the cut-in.
				if (this.commonIcon_ == null) {
					this.commonIcon_ = SimObjectPool.CreateCommonIcon(this.view_.supportCutIn.transItemIcon);
					this.commonIcon_.depth = 20;
				}
				this.commonIcon_.Setup(this.questResult_.supportItem.itemId, 1);

				this.view_.supportCutIn.labelItemEffect.text = this.questResult_.supportItem.message;

				this.phase++;
				break;
			case 1:
				if (!this.view_.supportCutIn.animeCutIn.isPlaying) {
					this.view_.supportCutIn.gameObject.SetActive(false);
					this.Done();
				}
				break;
			}
		}

		/// <summary>
		/// cmdInput : コマンド入力
		/// </summary>
		public override void cmdInput() {
			// Phase 0 takes one reward from getReward_ per pass, opens its item-get dialog and
			// jumps to 100. Once the list is empty, phase 1 picks the next window or exits.
			switch (this.phase) {
			case 0:
				this.phase = 0;
				this.inputResult_ = null;
				this.dialogResult_ = null;

				//入力情報の追加
				this.addCallback_();

				SimUIManager.BeginAcceptButtonPress();

				for (int i = 0; i < getReward_.Count; i++) {
					// Only for this item id, the dialog is built from the quest title and the
					// count instead of the reward record.
					if (getReward_[i].itemId == 10000002) {
						this.dialogResult_ = new SimWindowInputResult {
							changeType = SimWindowChangeType.Open,
							nextWindow = new SimItemGetDialogWindow(this.questBaseData_.title, getReward_[i].num),
						};
					} else {
						this.dialogResult_ = new SimWindowInputResult {
							changeType = SimWindowChangeType.Open,
							nextWindow = new SimItemGetDialogWindow(getReward_[i]),
						};
					}
					// The dialog layer's raycast priority is pushed before each dialog opens.
					SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
					// The reward is removed so that re-entering phase 0 does not reopen its
					// dialog.
					getReward_.Remove(getReward_[i]);
					// Both branches set dialogResult_, so the loop always leaves after its first
					// element; one dialog opens per pass.
					if (this.dialogResult_ != null) goto case 100;
				}

				//装備が多い場合
				if (totalGearOver_) {
					WaitSequence(
						SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("gacha_draw_over_multi", new[] { this.questResult_.gearPresentNum.ToString() }), SysUIPanelId.Dialog)
						);
					totalGearOver_ = false;
				}

				this.phase++;
				break;
			case 1:
				// Quest types 2 and 3, or any stranger who supported the player, lead to the
				// friend window as the new top; anything else exits the result screen.
				SimQuestKind questKind = SimParamManager.GetQuestKind(questResult_.questId);
				bool isFriendByType = (questKind.questType == 2 || questKind.questType == 3);
				if (isFriendByType || questResult_.stranger.Length > 0) {
					// フレンド画面へ
					//他人からサポートをもらった人なら、フレンドを追加する
					this.inputResult_ = new SimWindowInputResult {
						changeType = SimWindowChangeType.Top,
						nextWindow = new SimResultFriendWindow(questResult_, questBaseData_),
					};
				}
				else {
					//終了
					this.inputResult_ = new SimWindowInputResult {
						changeType = SimWindowChangeType.Exit
					};
				}

				if (this.inputResult_ == null) {
					this.inputResult_ = SimUIManager.inputResult;
					if (this.inputResult_ == null) break;
				}

				//入力情報の削除
				this.removeCallback_();

				// Button acceptance begun in phase 0 is ended before the result is handed back.
				SimUIManager.EndAcceptButtonPress();

				//入力情報を送る
				this.Done(this.inputResult_);
				break;

			//以下ダイアログ表示しているときの処理を集める
			case 100:
				// Set explicitly because this case is entered by goto from phase 0.
				this.phase = 100;

				// When no dialog result was built, the command keeps polling the UI manager's
				// input each call until one arrives.
				if (dialogResult_ == null) {
					this.dialogResult_ = SimUIManager.inputResult;
					if (this.dialogResult_ == null) break;
				}

				//入力情報の削除
				this.removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				this.phase++;
				break;
			case 101:
				// A non-null result is passed out with Done, opening the dialog window.
				if (this.dialogResult_ != null) {
					//Doneしたら、まだダイアログのwindowがあれば、表示し終わったらここに戻ってくる
					this.Done(this.dialogResult_);
				} else {
					//dialogResult_がnullならダイアログを最後まで表示し終わったので、最初に戻るこでCreateしているところからやり直す。
					goto case 0;
				}
				break;
			}
		}

		/// <summary>
		/// Called at the start of cmdInput and paired with removeCallback_ before each Done.
		/// </summary>
		private void addCallback_() {
		}

		private void removeCallback_() {
			//基本でコールバックのリムーブを消しているので、今は、ここにコードは無い
		}

		/// <summary>
		/// 表示内容の設定
		/// </summary>
		private void setDisplay_(DisplayType type) {
			//表示タイプでしか変えないパーツの処理だけをここに残す
			this.view_.resultRoot.title.gameObject.SetActive(type != DisplayType.None);
			this.view_.resultRoot.top.gameObject.SetActive(type != DisplayType.None);
			// Exactly one of levelUp, bossClear, reward and bonus1 can be active; Frame activates
			// none of them. bonus2 is not touched here, so it stays as setupScreen_ left it.
			this.view_.resultRoot.levelUp.gameObject.SetActive(type == DisplayType.LevelUp);
			this.view_.resultRoot.bossClear.gameObject.SetActive(type == DisplayType.BossClear);
			this.view_.resultRoot.reward.gameObject.SetActive(type == DisplayType.Reward);
			this.view_.resultRoot.frame.gameObject.SetActive(type != DisplayType.None);
			this.view_.resultRoot.bonus1.gameObject.SetActive(type == DisplayType.Bonus);
		}

		/// <summary>
		/// プレーヤーレベル設定
		/// </summary>
		private SimPlayerLevelData setPlayerLevel_(int exp) {
			// Turns cumulative exp into level data and writes the level, remaining exp and gauge
			// rate to the top panel. The data is returned so callers can compare levels.
			SimPlayerLevelData levelData = SimPlayerLevelUtil.GetLevelData(exp);
			this.view_.resultRoot.top.level = levelData.level;
			this.view_.resultRoot.top.expLeft = levelData.expLeft;
			this.view_.resultRoot.top.expRate = levelData.expRate;
			return levelData;
		}

		/// <summary>
		/// レベルアップの詳細文字列取得
		/// </summary>
		private string getLevelupDatailText_(SimJsonQuestResultData questResult) {
			// Adds one line per stat whose maximum rose, then always ends with the stamina
			// recovery line, which has no trailing newline.
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			//スタミナ
			if (questResult.staminaMaxUp > 0) {
				builder.Append(DRAROTEC.SysTextData.GetText("result_stamina_up", new[] { questResult.staminaMaxUp.ToString() }) + "\n");
			}
			//フレンド
			if (questResult.friendMaxUp > 0) {
				builder.Append(DRAROTEC.SysTextData.GetText("result_friend_up", new[] { questResult.friendMaxUp.ToString() }) + "\n");
			}
			//コスト
			if (questResult.costMaxUp > 0) {
				builder.Append(DRAROTEC.SysTextData.GetText("result_cost_up", new[] { questResult.costMaxUp.ToString() }) + "\n");
			}
			//スタミナ回復はレベルアップ時は必ず表示
			builder.Append(DRAROTEC.SysTextData.GetText("result_stamina_cure"));
			return builder.ToString();
		}

		/// <summary>
		/// ボスクリアの詳細文字列取得
		/// </summary>
		private string getBossClearText_(SimJsonQuestResultData questResult) {
			// Builds a heading followed by a "name ｘ count" line for each boss reward; with no
			// boss rewards it is the heading alone.
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			//ボスクリア文言
			builder.Append(DRAROTEC.SysTextData.GetText("result_boss_clear"));
			//中身は報酬と同じ
			foreach (SimJsonRewardData rwd in questResult.bossReward.reward) {
				builder.AppendFormat("\n{0} ｘ {1}", SimItemUtil.GetItemName(rwd.itemId), rwd.num.ToString());
			}
			return builder.ToString();
		}

		/// <summary>
		/// 画面のセットアップ
		/// </summary>
		private void setupScreen_() {
			//フレームの画像設定
			this.view_.texLoader.filename = string.Format("Assets/DLC/2DTextures/BackGroundsResult/{0}.psd", SimParamManager.battleParameter.battleData.bgTexture);
			//クエスト名と難易度設定
			this.view_.resultRoot.title.questName = questBaseData_.title;
			// The animation is stopped so that cmdGainNum starts it from the beginning.
			this.view_.resultRoot.title.difficulty = SimQuestUtil.GetQuestClass(this.questBaseData_.questClass);
			view_.resultRoot.animNum.Stop();

			// All count-up targets start at 0 so the counting in cmdGainNum begins from a blank
			// display.
			this.view_.resultRoot.clearTime = 0;
			this.view_.resultRoot.bestTimeGuild = 0;
			this.view_.resultRoot.bestTimeFriend = 0;

			this.view_.resultRoot.newRecord.enabled = false;

			this.view_.resultRoot.top.gold = 0;
			this.view_.resultRoot.top.exp = 0;
			this.view_.resultRoot.top.guildExp = 0;

			//合成３種のマルチボーナス表示は初期時非表示
			this.view_.resultRoot.mulchBonusGold.SetActive(false);
			// All multi-bonus and category-bonus badges start hidden; cmdGainNum and cmdReward
			// turn them on when they apply.
			this.view_.resultRoot.mulchBonusGear.SetActive(false);
			this.view_.resultRoot.mulchBonusSoul.SetActive(false);
			this.view_.resultRoot.mulchBonusGoldPremium.SetActive(false);
			this.view_.resultRoot.mulchBonusGearPremium.SetActive(false);
			this.view_.resultRoot.gearCategoryBonus.SetActive(false);

			//レベルのセットアップ
			dispLevel_ = setPlayerLevel_(this.questResult_.beforeExp).level;

			//表示文字列の登録
			this.view_.resultRoot.bossClear.clearDetail = getBossClearText_(this.questResult_);

			// Sub-panels stay hidden until setDisplay_ chooses one.
			this.view_.resultRoot.reward.gameObject.SetActive(false);
			this.view_.resultRoot.bonus1.gameObject.SetActive(false);
			this.view_.resultRoot.bonus2.gameObject.SetActive(false);

			//クエストタイトル項目
			if (this.questResult_.guildExp >= 0) {
				// property is treated as 1-based: 1 picks the first key and 6 the last. The label
				// is filled only when guildExp is not negative.
				var attrKeys = new string[] { "common_attr_fire", "common_attr_water", "common_attr_wood", "common_attr_light", "common_attr_dark", "common_attr_none" };
				var attrWord = SysTextData.GetText(attrKeys[questBaseData_.property - 1]);
				// The text is appended to whatever the label already holds.
				this.view_.resultRoot.top.labelGuildAttr.text += SysTextData.GetText("quest_detail_name", new[] { attrWord });
			}
		}

		/// <summary>
		/// 報酬情報をマージ
		/// </summary>
		/// <param name="rewardDatas"></param>
		/// <returns></returns>
		private SimJsonRewardData[] mergeRewardDatas_(IEnumerable<SimJsonRewardData> rewardDatas) {
			// Folds records with equal item, parameter and effect into one, then sorts the result.
			List<SimJsonRewardData> list = new List<SimJsonRewardData>();
			foreach (SimJsonRewardData rewardData in rewardDatas) {
				SimJsonRewardData data = list.Find((p) => { return p.itemId == rewardData.itemId && p.itemParameter == rewardData.itemParameter && p.effect == rewardData.effect; });
				if (data != null) {
					// The count is added into the first matching record, and isFirst becomes true
					// if any merged record had it.
					data.num += rewardData.num;
					data.isFirst = data.isFirst || rewardData.isFirst;
				}
				else {
					list.Add(rewardData);
				}
			}

			// Unless both items are gear, records sort by item id, then effect, then parameter.
			// Gear pairs sort by base id, kind, effect and parameter. The comparer returns
			// differences; for example, ids 5 and 3 give 2, so 3 comes first.
			list.Sort((a, b) =>
			{
				var typeA = SimItemUtil.GetItemType(a.itemId);
				var typeB = SimItemUtil.GetItemType(b.itemId);

				if (typeA != typeB || typeA != SimItemType.Gear) {
					if (a.itemId != b.itemId) return a.itemId - b.itemId;
					if (a.effect != b.effect) return a.effect - b.effect;
					return a.itemParameter - b.itemParameter;
				}
				if (SimItemUtil.GetItemBaseId(a.itemId) != SimItemUtil.GetItemBaseId(b.itemId)) return SimItemUtil.GetItemBaseId(a.itemId) - SimItemUtil.GetItemBaseId(b.itemId);
				if (SimItemUtil.GetItemKind(a.itemId) != SimItemUtil.GetItemKind(b.itemId)) return SimItemUtil.GetItemKind(a.itemId) - SimItemUtil.GetItemKind(b.itemId);
				if (a.effect != b.effect) return a.effect - b.effect;
				return a.itemParameter - b.itemParameter;
			});

			return list.ToArray();
		}

		//アイコンの配置場所を判定してVecを返す
		private Vector3 getIconPosition_(int i) {
			// Five columns 110 units apart and rows 100 units down, scaled by 1/0.85. For example,
			// i = 7 is column 2, row 1: x ≈ 258.8, y ≈ -117.6.
			return new Vector3(((i % 5) * 110) / 0.85f, ((i / 5) * -100) / 0.85f, 0);
		}

		/// <summary>
		/// Any effect value other than 1–3, including 0, returns null, which the callers treat as
		/// no overlay.
		/// </summary>
		private string getEffectFileName_(int effectType)
		{
			switch (effectType)
			{
				case 1:
					return EFFECT_PREFAB_1;
				case 2:
					return EFFECT_PREFAB_2;
				case 3:
					return EFFECT_PREFAB_3;
				default:
					return null;
			}
		}
	}
}
