/*
 * Runs the training result screen as a phase machine over SimBreedStrengthAnimView: material, base
 * and success animations, then an experience gauge. The gauge steps originBreedData_ toward
 * powerUpBreedData_ and pauses for a level-up effect at each threshold. initBreedData_ keeps the
 * starting level for the final comparison. Button and touch callbacks only set flags or
 * inputResult_, which cmdInput reads on its next pass to jump ahead or to finish. After the
 * result, up to three item dialogs are shown in turn before the window waits for a button.
 */
using UnityEngine;
using DRAROTEC;
using System;

namespace Simulation
{
    /// <summary>
    /// 育成画面のウィンドウ
    /// </summary>
    public class SimBreedStrengthAnimWindow : SimWindowBase
    {
        /// <summary>
        /// ExpUpdate returns one of these three codes, and phase 20 of cmdInput branches on them.
        /// </summary>
        private const int EXP_UPDATE = 110;
        private const int EXP_LEVEL_UP = 120;
        private const int EXP_END = 150;

        /// <summary>
        /// The number of ExpUpdate calls meant to fill one level of the gauge.
        /// </summary>
        const int LEVEL_UP_FRAME = 14;
        private SimBreedStrengthAnimView view_;
        private SimWindowInputResult inputResult_;
        private SysCommandRequest cmdRequest_; 

        private Boolean isGreate_;
        private Int32 rewardLength_;

        /// <summary>
        /// Seconds left before the base animation starts; copied from the view at phase 0 and
        /// counted down in phase 10.
        /// </summary>
        private float animStartFrame_;
        private float levelUpFrame_;
        private SimJsonBreedMonsterData originBreedData_;
        private SimJsonBreedMonsterData powerUpBreedData_;
        private SimJsonBreedMonsterData initBreedData_;

        /// <summary>
        /// skipFlg_ jumps all the way to the final result, while isAnimSkip_ only cuts the base and
        /// success animations short. Both are cleared at phase 0.
        /// </summary>
        private Boolean skipFlg_;
        private Boolean isAnimSkip_;

        /// <summary>
        /// The id of the sound effect now playing, kept so that a later phase can stop it before
        /// starting another.
        /// </summary>
        private Int32 seId_;

        /// <summary>
        /// Set once the result is shown. If cmdInput later starts again from phase 0, it goes
        /// straight back to waiting for a button.
        /// </summary>
        private Boolean isEnd_;
        /// <summary>
        /// Dialog texts; phase 23 shows each non-empty one once and then empties it.
        /// </summary>
        private String skillGain_;
        private String skillLvup_;
        private String noSkillItem_;
        private Int32[] getSkillIds_ = null;
        public SimBreedStrengthAnimWindow(SimJsonBreedMonster breedMonster)
        {
            // The monster data after training; the gauge animates toward its exp and the final
            // screen shows it.
            powerUpBreedData_ = breedMonster.breedData;
            isGreate_ = breedMonster.isGreate;
            // Only whether the reward count is zero matters: a nonzero count disables the menu
            // buttons while the result waits.
            rewardLength_ = breedMonster.multiReward.Length;
            skillGain_ = breedMonster.skillGain;
            skillLvup_ = breedMonster.skillLvup;
            noSkillItem_ = breedMonster.noSkillItem;
            getSkillIds_ = breedMonster.getSkillId;
        }

        public override SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText("breed_result_title");

            view_ = new SimBreedStrengthAnimView(isGreate_, getSkillIds_);
            isEnd_ = false;

            // originBreedData_ starts as the current monster's data and is advanced by ExpUpdate.
            // initBreedData_ is rebuilt from its id and level, with exceedLimit and skill copied,
            // as the starting snapshot.
            originBreedData_ = SimParamManager.strengthParameter.strengthMonster;
            //現在レベルのデータを作る
            initBreedData_ = SimBreedLevelUtil.CreateBreedData(originBreedData_.id, originBreedData_.level);
            //強化限界突破を代入
            initBreedData_.exceedLimit = originBreedData_.exceedLimit;
            //スキルを代入
            initBreedData_.skill = originBreedData_.skill;

            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                // Phase 0 only advances, so the view's creation starts on the next call.
                case 0:
                    phase++;
                    break;

                case 1:
                    // The view's own phased cmdCreate is handed to WaitCommand. Phase 2 then calls
                    // Setup and fills the gauge on the view's created objects.
                    WaitCommand(view_, () => view_.cmdCreate());
                    phase++;
                    break;

                case 2:
                    view_.Setup(originBreedData_, SimParamManager.jsonPlayerData.hunter.weapon.id, SimParamManager.jsonPlayerData.hunter.gender);
                    // The gauge is filled from the starting data before anything is shown.
                    ExpSetup();
                    Done();
                    break;
            }
        }
        #region 入力前の永遠と呼ばれる処理

        /// <summary>
        /// 入力のコマンド処理
        /// </summary>
        public override void cmdInput()
        {
            // Phases: 0 start, 10–17 opening animations, 20–22 gauge, level-up and final result,
            // 23 dialogs, 30 wait for a button, and 100–101 command request. Cases jump with goto,
            // which is why several of them assign their own phase number first.
            switch (phase)
            {
                case 0:
                    inputResult_ = null;
                    cmdRequest_ = null;
                    skipFlg_ = false;
                    isAnimSkip_ = false;

                    // Re-entry after the result: callbacks are registered again and input goes
                    // straight to phase 30.
                    if (isEnd_)
                    {
                        addCallback_();
                        SimUIManager.BeginAcceptButtonPress();
                        phase = 30;
                        break;
                    }

                    animStartFrame_ = view_.baseAnimStartFrame;
                    WaitCommand(SimUIManager.menuTitle, () => SimUIManager.menuTitle.cmdHide());
                    addCallback_();
                    view_.compositionAdd.gameObject.SetActive(true);
                    view_.compositionAdd.addAnimation.Play();
                    seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_synthesis_effect01");
                    // Button presses are refused while the animations play and accepted again at
                    // the end of phase 23, or at once on re-entry.
                    SimUIManager.EndAcceptButtonPress();
                    phase = 10;
                    break;

                case 20:
                    phase = 20;
                    var result = ExpUpdate();

                    if (skipFlg_)
                    {
                        goto case 22;
                    }

                    //現在のレベルが限界突破のレベルを超えていたら
                    if (originBreedData_.level >= SimBreedLevelUtil.getLimitLevelMax(powerUpBreedData_, powerUpBreedData_.exceedLimit))
                    {
                        goto case 22;
                    }                

                    // EXP_UPDATE refreshes the gauge and keeps phase 20, so the gauge moves one
                    // step per call.
                    if (result == EXP_UPDATE)
                    {
                        ExpSetup();
                        return;
                    }
                    else if (result == EXP_LEVEL_UP)
                    {
                        // On a level-up the gauge sound is swapped for the level-up sound, and the
                        // level-up animation starts and is handled in phase 21 in the same call.
                        DRAROTEC.SysAudioPlayer.StopSEId(seId_);
                        seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_gear_levelup"); 
                        phase = 21;
                        levelUpFrame_ = 90f * Time.deltaTime;
                        view_.compositionResult.levelUpObject.SetActive(true);
                        view_.compositionResult.levelUpAnim.Play();
                        goto case 21;
                    }
                    else
                    {
                        // The only other code is EXP_END: the phase moves to 22 after the gauge
                        // shows this last step.
                        if (result == EXP_END)
                        {
                            phase = 22;
                        }
                        ExpSetup();
                    }

                    // 入力待ち
                    break;

                case 21:
                    if (skipFlg_)
                    {
                        goto case 22;
                    }

                    // 演出が終わるまで待つ
                    if (view_.compositionResult.levelUpAnim.isPlaying)
                    {
                        levelUpFrame_ -= Time.deltaTime;
                        return;
                    }

                    view_.compositionResult.levelUpObject.SetActive(false);
                    phase = 20;
                    ExpSetup();

                    
                    // Reaching the level cap of the working data ends the gauge. Otherwise the
                    // gauge sound restarts and phase 20 resumes stepping.
                    if (originBreedData_.level >= SimBreedLevelUtil.getLimitLevelMax(originBreedData_,originBreedData_.exceedLimit))
                    {
                        phase = 22;
                    }
                    else
                    {
                        seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_gage_up01");
                    }

                    // 入力待ち 
                    break;

                case 22:
                    // Phase 22 is reached from several phases by skipping, so it stops whichever
                    // sound is playing.
                    DRAROTEC.SysAudioPlayer.StopSEId(seId_);

                    view_.compositionResult.levelUpObject.SetActive(false);
                    view_.compositionResult.okButton.gameObject.SetActive(true);
                    view_.compositionResult.skipButton.gameObject.SetActive(false);

                    WaitCommand(SimUIManager.menuTitle, () => SimUIManager.menuTitle.cmdShow(), menuTitle, false, true);

                    // Taking the trained data makes the gauge and monitor show the final state
                    // whether the steps ran to the end or were skipped.
                    originBreedData_ = powerUpBreedData_;

                    ExpSetup();


                    //結果.初期化
                    view_.breedStrength.ReSetup(initBreedData_, getSkillIds_, true);
                    // The monitor is reset to the starting snapshot and then given the final data
                    // with the starting level, so it shows the change from before training to
                    // after.
                    view_.breedStrength.SetupStrength(originBreedData_, false, powerUpBreedData_.exceedLimit, initBreedData_.level, getSkillIds_, true, initBreedData_);
                    view_.breedStrength.ReIconSetup(originBreedData_);
                    view_.skipButton.gameObject.SetActive(false);


                    phase = 23;
                    break;
                case 23:

                    // Each pass shows at most one dialog and empties its text. Gain, level-up and
                    // no-skill-item dialogs therefore come in that order on successive passes, and
                    // input is accepted once all three are empty.
                    if (!String.IsNullOrEmpty(skillGain_))
                    {
                        WaitSequence(new SimSeqGetDialog(skillGain_));
                        skillGain_ = String.Empty;
                        break;
                    }
                    else if(!String.IsNullOrEmpty(skillLvup_))
                    {
                        WaitSequence(new SimSeqGetDialog(skillLvup_));
                        skillLvup_ = String.Empty;
                        break;
                    }
                    else if(!String.IsNullOrEmpty(noSkillItem_))
                    {
                        WaitSequence(new SimSeqGetDialog(noSkillItem_));
                        noSkillItem_ = String.Empty;
                        break;
                    }

                    // 入力を受け付ける
                    SimUIManager.BeginAcceptButtonPress();
                    
                    if (rewardLength_ != 0)
                    {
                        SimUIManager.menuButtons.isEnable = false;
                    }
                    isEnd_ = true;
                    phase = 30;
                    break;
                case 30:
                    // 何かボタンが押されて結果が返ってくるまで待つ
                    if (null != cmdRequest_)
                    {
                        goto case 100;
                    }

                    if (null == inputResult_)
                    {
                        inputResult_ = SimUIManager.inputResult;

                        if (null == inputResult_)
                        {
                            return;
                        }
                    }
                    // ボタンを押した時のコールバックを解除
                    removeCallback_();

                    // 入力の受け付けを終了
                    SimUIManager.EndAcceptButtonPress();
                    // Menu buttons disabled in phase 23 because rewards exist are enabled again
                    // before the window closes.
                    SimUIManager.menuButtons.isEnable = true;

                    // ウィンドウを終了する
                    Done(inputResult_);
                    break;

                // This case is reached by goto from phase 30, so the phase is set explicitly
                // before the request is waited on.
                case 100:
                    // 何かボタンが押されて結果が返ってくる
                    phase = 100;

                    // ボタンを押した時のコールバックを解除
                    removeCallback_();

                    // 入力の受け付けを終了
                    SimUIManager.EndAcceptButtonPress();

                    WaitRequest(cmdRequest_);

                    phase++;
                    break;

                case 101:
                    // Done is called only when the request's result is a SimWindowInputResult;
                    // otherwise the phase stays 101.
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    if (null != inputResult_)
                    {
                        Done(inputResult_);
                    }
                    break;
                case 10:
                    if (isAnimSkip_)
                    {
                        goto case 12;
                    }

                    // The view's delay is counted down by frame time: 0.83 s at 60 fps takes about
                    // 50 calls.
                    if (animStartFrame_ > 0)
                    {
                        animStartFrame_ -= Time.deltaTime;
                        return;
                    }

                    view_.compositionBase.baseAnimation.Play();

                    phase++;
                    break;
                case 11:
                    if (isAnimSkip_)
                    {
                        goto case 12;
                    }

                    // Phase 11 waits for the base animation to finish unless a skip arrives.
                    if (view_.compositionBase.baseAnimation.isPlaying)
                    {
                        return;
                    }
                    phase++;
                    break;
                case 12:
                    String anime = "composition_base_success";
                    // This case is entered by goto from phases 10, 11 and 15 as well as in order.
                    // At the end, phase += 3 turns 12 into 15.
                    phase = 12;
                    view_.compositionAdd.gameObject.SetActive(false);
                    //animationを一番最後に飛ばす
                    view_.compositionBase.baseAnimation[anime].time
                        = view_.compositionBase.baseAnimation[anime].length;
                    // isAnimSkip_ is cleared so the success animation in phase 15 plays unless a
                    // new skip comes in.
                    isAnimSkip_ = false;

                    view_.skipButton.isEnable = true;
                    view_.skipButton.gameObject.SetActive(true);
                    view_.compositionSuccess.gameObject.SetActive(true);
                    view_.compositionSuccess.successAnimation.Play();

                    // スキップ演出ならばスルーします
                    if (skipFlg_)
                    {
                        goto case 17;
                    }
                    else if(isGreate_)
                    {
                        seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_synthesis_success02");
                    }
                    else
                    {
                        seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_synthesis_success01");
                    }
                    phase += 3;
                    break;
                case 15:

                    if (isAnimSkip_)
                    {
                        goto case 17;
                    }

                    if (view_.compositionSuccess.successAnimation.isPlaying)
                    {
                        return;
                    }                   
                    phase = 17;
                    break;
                case 17:
                    // The screen switches from the animations to the result panel. The OK button
                    // stays hidden until phase 22, and the gauge sound starts.
                    view_.compositionAdd.gameObject.SetActive(false);
                    view_.compositionSuccess.gameObject.SetActive(false);
                    view_.breedStrength.gameObject.SetActive(true);
                    view_.equipGearExpGauge.gameObject.SetActive(true);
                    view_.compositionResult.gameObject.SetActive(true);
                    view_.compositionBase.gameObject.SetActive(false);
                    view_.compositionBg.SetActive(false);
                    view_.compositionResult.okButton.gameObject.SetActive(false);
                    view_.compositionResult.skipButton.gameObject.SetActive(true);

                    DRAROTEC.SysAudioPlayer.StopSEId(seId_);
                    seId_ = DRAROTEC.SysAudioPlayer.PlaySE("se_gage_up01");
                    if (skipFlg_)
                    {
                        goto case 22;
                    }
                    phase = 20;
                    break;

            }
        }
        #endregion
        #region WindowBaseとほぼ同一

        /// <summary>
        /// 表示のコマンド処理
        /// </summary>
        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10037);
            // base.cmdShow is run with the first argument through SelfCommand, and the show
            // command then reports done.
            SelfCommand(() => base.cmdShow(), args[0]);

            Done();
        }
        #endregion
        #region village_quest画面から頂いてきた

        /// <summary>
        /// ボタンを押した時のコールバック関数の登録
        /// </summary>
        private void addCallback_()
        {
            // These handlers are registered at phase 0, both on first entry and on re-entry, and
            // removed in phase 30 or 100 before the window finishes.
            view_.skipButton.onPressOn += this.SkipAnimOnPress;
            view_.compositionResult.skipButton.onClick += this.SkipExpAnim;
            view_.compositionResult.okButton.onClick += this.OkButtonOnClick;
            view_.compositionBase.skipEvent.onPress += this.OnPressSkipEvent;
        }

        /// <summary>
        /// ボタンを押した時のコールバック関数の登録の解除
        /// </summary>
        private void removeCallback_()
        {
            view_.skipButton.onPressOn -= this.SkipAnimOnPress;
            view_.compositionResult.skipButton.onClick -= this.SkipExpAnim;
            view_.compositionResult.okButton.onClick -= this.OkButtonOnClick;
            view_.compositionBase.skipEvent.onPress -= this.OnPressSkipEvent;
        }

        /// <summary>
        /// With thresholds of 100 for the previous level and 300 for this one, and exp at 200, the
        /// bar reads (200 − 100) / (300 − 100) = 0.5 and the remaining label reads 100.
        /// </summary>
        private void ExpSetup()
        {
            //表示用のデータを作る
            var levelUpNextExp = SimBreedLevelUtil.getLimitLevelExp(originBreedData_.level, SimBaseDataUtil.GetBaseData(originBreedData_).rarity) - originBreedData_.exp;
            //前回のレベルアップの経験値
            float maxExp = SimBreedLevelUtil.getLimitLevelExp(originBreedData_.level, SimBaseDataUtil.GetBaseData(originBreedData_).rarity) - SimBreedLevelUtil.getLimitLevelExp(originBreedData_.level - 1, SimBaseDataUtil.GetBaseData(originBreedData_).rarity);
            //現在の経験値
            float currentExp = originBreedData_.exp - SimBreedLevelUtil.getLimitLevelExp(originBreedData_.level - 1, SimBaseDataUtil.GetBaseData(originBreedData_).rarity);

            view_.equipGearExpGauge.expSlider.value = currentExp / maxExp;

            var addExp = SimParamManager.strengthParameter.getExp;

            // A great success shows the gain as 1.5 times the base, truncated: 41 becomes 61.
            if (isGreate_)
            {
                addExp = (Int32)(addExp * 1.5f);
            }

            view_.equipGearExpGauge.expNextLevelSlider.value = 0f;
            view_.equipGearExpGauge.getExpLabel.text = "+" + (addExp).ToString();
            view_.equipGearExpGauge.nextLevelExpLabel.text = levelUpNextExp.ToString();
            // The remaining label shows "-" at the level cap, or once exp has passed the
            // threshold.
            if (originBreedData_.level >= SimBreedLevelUtil.getLimitLevelMax(originBreedData_, originBreedData_.exceedLimit)
                || levelUpNextExp < 0)
            {
                view_.equipGearExpGauge.nextLevelExpLabel.text = "-";
            }

        }
        /// <summary>
        /// Advances the working exp by one step and reports what happened. A level span of 700
        /// gives 50 per call, so about 14 calls fill one level; a step of 1 or less becomes 1, so
        /// the gauge always moves.
        /// </summary>
        private Int32 ExpUpdate()
        {
            //表示用のデータを作る
            var levelUpExp = SimBreedLevelUtil.getLimitLevelExp(originBreedData_.level, SimBaseDataUtil.GetBaseData(originBreedData_).rarity) - SimBreedLevelUtil.getLimitLevelExp(originBreedData_.level - 1, SimBaseDataUtil.GetBaseData(originBreedData_).rarity);

            //1フレームで増える経験値
            var upExp = levelUpExp / LEVEL_UP_FRAME;

            //1以下にならないようにする
            if (upExp <= 1)
            {
                upExp = 1;
            }

            originBreedData_.exp += upExp;

            //合成後データの経験値に達したら終了、現在レベルの上限を上回った時レベルアップ
            if (originBreedData_.exp >= powerUpBreedData_.exp)
            {
                // The target check comes first, so a step that passes both the target and the
                // level threshold ends the gauge without a level-up.
                return EXP_END;
            }
            else if (originBreedData_.exp >= SimBreedLevelUtil.getLimitLevelExp(originBreedData_.level, SimBaseDataUtil.GetBaseData(originBreedData_).rarity))
            {
                // Exp is set back to the threshold, dropping any overshoot, and the level rises by
                // one before attack and hp are refreshed.
                originBreedData_.exp = SimBreedLevelUtil.getLimitLevelExp(originBreedData_.level, SimBaseDataUtil.GetBaseData(originBreedData_).rarity);
                originBreedData_.level++;

                OriginGearUpdate();

                //元データを更新
                var beforeData = originBreedData_;

                //限界突破を代入
                //現在(元データ)の限界突破回数をいれる
                beforeData.exceedLimit = powerUpBreedData_.exceedLimit;

                ////新しいデータを作る
                var afterData = SimBreedLevelUtil.CreateBreedData(originBreedData_.id,
                                                                                originBreedData_.level + 1);
                //限界突破を代入
                afterData.exceedLimit = powerUpBreedData_.exceedLimit;

                // The next-level preview keeps the starting skills and the trained limit-break
                // count.
                afterData.skill = initBreedData_.skill;

                //現在のレベルのデータを代入
                view_.breedStrength.ReSetup(beforeData, getSkillIds_, true);
                //現在-次のレベルを渡してバー表示させる
                view_.breedStrength.SetupStrength(afterData, true, powerUpBreedData_.exceedLimit, initBreedData_.level, getSkillIds_, true);
                // During the level-up effect the bar stays full and the remaining label reads 0,
                // until phase 21 calls ExpSetup.
                view_.equipGearExpGauge.expSlider.value = 1f;
                view_.equipGearExpGauge.nextLevelExpLabel.text = "0";

                return EXP_LEVEL_UP;
            }

            return EXP_UPDATE;
        }

        /// <summary>
        /// ボタンを押した時のコールバック関数
        /// </summary>
        private void OkButtonOnClick(Int32 buttonNo)
        {
            // Phase 30 picks this result up on its next pass and closes the window with a Back
            // change.
            inputResult_ = new SimWindowInputResult();
            inputResult_.changeType = SimWindowChangeType.Back;
        }

        /// <summary>
        /// ExpAnimスキップボタンを押した時のコールバック関数
        /// </summary>
        private void SkipExpAnim(Int32 buttonNo)
        {
            // Sets only skipFlg_, which phases 12, 17, 20 and 21 check to jump to the final
            // result.
            skipFlg_ = true;
        }

        /// <summary>
        /// Skips both the animations and the gauge. The top skip button and the touch event are
        /// turned off so they cannot fire again.
        /// </summary>
        private void SkipAnimOnPress(Int32 buttonNo)
        {
            skipFlg_ = true;
            isAnimSkip_ = true;
            view_.skipButton.isEnable = false;
            view_.skipButton.gameObject.SetActive(false);
            view_.compositionBase.skipEvent.enabled = false;
        }

        //スキップ用モデルをタッチした際に呼ばれるイベント
        //すべてのUIのパネルのタッチを受け、さらに入力を受け付けていない
        //シーンから呼ばれてはならない
        public void OnPressSkipEvent(GameObject go, bool isPress)
        {
            // Only a press counts. skipFlg_ is not set, so the base animation is cut short but the
            // success effect and the gauge still play.
            if (isPress)
            {
                isAnimSkip_ = true;
                view_.compositionBase.skipEvent.enabled = false;
            }
        }

        /// <summary>
        /// Only attack and hp are taken from data rebuilt for the new level; exp, skill and
        /// limit-break count on the working data are left as they are.
        /// </summary>
        private void OriginGearUpdate()
        {
            var data = SimBreedLevelUtil.CreateBreedData(originBreedData_.id, originBreedData_.level);
            originBreedData_.attack = data.attack;
            originBreedData_.hp = data.hp;
        }
        #endregion
    }
}
