/*
 * Drives the PvP result screen. It creates a SimPvpResultView, fills its pages from the quest
 * result given to the constructor and from SimParamManager's battle parameter and solo battle
 * result, and then steps through the pages on touch. Every command is a phase machine that is
 * re-entered on each call. cmdCreate waits for the view, sets up the screen and waits for the
 * background texture. cmdShow then runs the wave page, the clear-time gauge page and, when a
 * reward message exists, the extra-reward page. setDisplay_ keeps one page root active at a time.
 */
using UnityEngine;

using DRAROTEC;

namespace Simulation
{
	/**
	@brief	PvP結果ウィンドウクラス
	*/
	public class SimPvpResultWindow : SimWindowBase
	{
        /// <summary>
        /// Created in OnInitialize and returned to the base class; every later command reaches the
        /// pages through it.
        /// </summary>
        private SimPvpResultView view_ = null;
        private SimWindowInputResult inputResult_ = null;    // window入力結果
        private SimWindowInputResult dialogResult_ = null;   // window入力結果

        private SimJsonPvPQuestResultData pvpResultData_ = null;
        private SimJsonGvGQuestData questData_ = null;
        
        private SimBattleParameter battleParameter_ = null;

        /// <summary>
        /// Index of the battle wave shown in the first slot of page 1; it advances by the slot
        /// count each time the player pages forward.
        /// </summary>
        private int battleWaveTop_;
        /// <summary>
        /// Gauge value currently drawn on page 2. It starts at 1 and falls by incRate_ on each
        /// cmdRoot2 call until it reaches getRate_.
        /// </summary>
        private float nowRate_;
        /// <summary>
        /// Target gauge value between 0 and 1, derived from the clear time in setupScreen_.
        /// </summary>
        private float getRate_;
        private float incRate_;

        /// <summary>
        /// Passing None to setDisplay_ hides every page root; Page1 to Page4 each show only the
        /// matching root.
        /// </summary>
        private enum DisplayType {
            None,
            Page1,
            Page2,
            Page3,
            Page4,
        }

        public SimPvpResultWindow(SimJsonPvPQuestResultData pvpResultData)
        {
            pvpResultData_ = pvpResultData;
        }

        //------------------------------------------------------------
        // オーバーライドメソッド
        //------------------------------------------------------------

        public override SimViewBase OnInitialize()
        {
            // Cached before the view exists; setupScreen_ and setupBattleWave_ read the battle
            // data through this field.
            battleParameter_ = SimParamManager.battleParameter;
            battleWaveTop_= 0;

            // ビューを作成
            view_ = new SimPvpResultView();

            return view_;
        }
        /**
		@brief	作成
		*/
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // ビューの作成開始
                    WaitCommand((SysCommandExecuter)view_, view_.cmdCreate);
                    phase++;
                    break;

                case 1:
                    // 画面のセットアップ
                    setupScreen_();
                    phase++;
                    break;
                case 2:

                    // Stays in phase 2 while the background texture loader is busy, so creation
                    // finishes only once the loader is idle.
                    if (view_.texLoader.isBusy)
                    {
                        break;
                    }
                    Done();
                    break;
            }
        }

        /**
		@brief	削除
		*/
        public override void cmdRelease()
        {
            switch (phase)
            {
                case 0:
                    // 録画停止
                    WaitSequence(new SimSeqLobiStopCapturing());
                    phase++;
                    break;

                case 1:
                    SelfCommand(base.cmdRelease, args);
                    phase++;
                    break;

                case 2:
                    Done();
                    break;
            }
        }

        /// <summary>
        /// 表示開始コマンド
        /// </summary>
        public override void cmdShow()
        {
            switch (phase)
            {
                case 0:
                    SelfCommand(base.cmdShow, args);
                    phase++;
                    break;
                case 1:
                    //一番上のページ
                    SelfCommand(cmdRoot1);
                    phase++;
                    break;
                case 2:
                    //攻略状況
                    SelfCommand(cmdRoot2);
                    phase++;
                    break;
                case 3:
                    // バッジ
                    phase++;
                    break;
                case 4:
                    //テキスト情報
                    if (pvpResultData_.rewardMessage.IsNullOrEmpty())
                    {
                        Done();
                        break;
                    }
                    SelfCommand(cmdRoot4);
                    phase++;
                    break;
                case 5:
                    Done();
                    break;
            }
        }
        
        //一番上のページ
        private void cmdRoot1()
        {
            switch (phase)
            {
                case 0:
                    // Each pass through phase 0 redraws the slots for the current battleWaveTop_,
                    // which is how returning to phase 0 shows the next page of waves.
                    setDisplay_(DisplayType.Page1);
                    setupBattleWave_();
                    WaitSequence(new SysSeqFadeClear(0.2f));
                    view_.pvpResult.resultRoot1.animOpen.PlayForward();
                    phase++;
                    break;
                case 1:
                    WaitSequence(new SimSeqWaitForSeconds(0.15f));
                    phase++;
                    break;
                case 2:
                    if (!SimTouch.isTouchBegin)
                    {
                        break;
                    }
                    //バトルウェーブが表示されていない場合
                    if (battleWaveTop_ + view_.pvpResult.resultRoot1.battleWave.Length < battleParameter_.battleData.battleMonsterSet.Length)
                    {
                        //次のページを表示
                        battleWaveTop_ += view_.pvpResult.resultRoot1.battleWave.Length;
                        phase = 0;
                    }
                    else
                    {
                        Done();
                    }
                    break;
            }
        }

        //攻略状況
        private void cmdRoot2()
        {
            switch (phase)
            {
                case 0:
                    setDisplay_(DisplayType.Page2);
                    WaitSequence(new SysSeqFadeClear(0.2f));
                    phase++;
                    break;
                case 1:
                    // Draws the current value before lowering it, so the first call shows a full
                    // gauge.
                    view_.pvpResult.resultRoot2.SetGauge(nowRate_);
                    nowRate_ -= incRate_;

                    //指定の値に下がったらか、押下されたら
                    if (nowRate_ <= getRate_ || SimTouch.isTouchBegin)
                    {
                        phase++;
                    }
                    break;
                case 2:
                    //最低値で固定
                    view_.pvpResult.resultRoot2.SetGauge(getRate_);
                    phase++;
                    break;
                case 3:
                    WaitSequence(new SimSeqWaitForSeconds(0.15f));
                    phase++;
                    break;
                case 4:
                    if (!SimTouch.isTouchBegin)
                    {
                        break;
                    }
                    Done();
                    break;
            }
        }

        //バッジ獲得数
        private void cmdRoot3()
        {
            switch (phase)
            {
                case 0:
                    setDisplay_(DisplayType.Page3);
                    WaitSequence(new SysSeqFadeClear(0.2f));
                    phase++;
                    break;
                case 1:
                    WaitSequence(new SimSeqWaitForSeconds(0.15f));
                    phase++;
                    break;
                case 2:
                    if (!SimTouch.isTouchBegin)
                    {
                        break;
                    }
                    Done();
                    break;
            }
        }

        //追加報酬
        private void cmdRoot4()
        {
            switch (phase)
            {
                case 0:
                    setDisplay_(DisplayType.Page4);
                    WaitSequence(new SysSeqFadeClear(0.2f));
                    phase++;
                    break;
                case 1:
                    WaitSequence(new SimSeqWaitForSeconds(0.15f));
                    phase++;
                    break;
                case 2:
                    if (!SimTouch.isTouchBegin)
                    {
                        break;
                    }
                    Done();
                    break;
            }
        }


        // 入力
        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    phase = 0;
                    inputResult_ = null;
                    dialogResult_ = null;
                    // Begins button acceptance; each path that finishes the command with a result
                    // ends it again through EndAcceptButtonPress.
                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    phase++;
                    break;

                case 1:
                    // Builds an Exit result, so the input command finishes on its first pass
                    // through phase 1.
                    inputResult_ = new SimWindowInputResult
                    {
                        changeType = SimWindowChangeType.Exit,
                    };
                    if (inputResult_== null)
                    {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null)
                        {
                            break;
                        }
                    }
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                    break;
                // Phases 100 and 101 poll SimUIManager.inputResult on each call until it is
                // non-null, end button acceptance, and then return that result.
                case 100:
                    phase = 100;
                    if (dialogResult_ == null)
                    {
                        dialogResult_ = SimUIManager.inputResult;
                        if (dialogResult_ == null)
                        {
                            break;
                        }
                    }
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    phase++;
                    break;

                case 101:
                    if (dialogResult_!= null)
                    {
                        Done(dialogResult_);
                    }
                    else
                    {
                        phase = 0;
                        inputResult_ = null;
                        dialogResult_ = null;
                        addCallback_();
                        SimUIManager.BeginAcceptButtonPress();
                        phase++;
                    }
                    break;
            }
        }

        private void addCallback_()
        {
        }

        private void removeCallback_()
        {
        }

        /// <summary>
        /// A Page value leaves exactly one of the four roots active; DisplayType.None leaves none
        /// active.
        /// </summary>
        private void setDisplay_(DisplayType type)
        {
            view_.pvpResult.resultRoot1.gameObject.SetActive(type == DisplayType.Page1);
            view_.pvpResult.resultRoot2.gameObject.SetActive(type == DisplayType.Page2);
            view_.pvpResult.resultRoot3.gameObject.SetActive(type == DisplayType.Page3);
            view_.pvpResult.resultRoot4.gameObject.SetActive(type == DisplayType.Page4);
        }
        
        /// <summary>
        /// Called once during cmdCreate, before any page is shown.
        /// </summary>
        private void setupScreen_()
        {
            //背景
            view_.texLoader.filename = string.Format("Assets/DLC/2DTextures/BackGroundsResult/{0}.psd", battleParameter_.battleData.bgTexture);
            setDisplay_(DisplayType.Page1);

            view_.pvpResult.title.text = battleParameter_.questName;

            //クリア数
            view_.pvpResult.resultRoot1.labelClear.text = SysStringExtension.FormatString("{0}/{1}", pvpResultData_.wave, battleParameter_.battleData.battleMonsterSet.Length);
            // All wave slots start hidden; setupBattleWave_ turns them on again when page 1 is
            // shown.
            for (int i = 0; i < view_.pvpResult.resultRoot1.battleWave.Length; i++)
            {
                view_.pvpResult.resultRoot1.goBattleWave[i].SetActive(false);
            }

            //結果画面
            view_.pvpResult.resultRoot2.Setup(pvpResultData_);
            if (SimParamManager.soloBattleResult.isWin)
            {
                int clrTime = SimParamManager.soloBattleResult.clearTime;

                // ゲージ
                if (clrTime < pvpResultData_.rivalQuestData.clearTime[0])
                {
                    getRate_ = 1f;
                }
                else if (clrTime < pvpResultData_.rivalQuestData.clearTime[1])
                {
                    // Linear within the band. With thresholds 60000, 120000 and 180000 and a clear
                    // time of 90000, (120000-90000)/(120000-60000) is 0.5; times 0.4 gives 0.2,
                    // and plus 0.5 gives 0.7.
                    getRate_ = (float)(pvpResultData_.rivalQuestData.clearTime[1] - clrTime) / (pvpResultData_.rivalQuestData.clearTime[1] - pvpResultData_.rivalQuestData.clearTime[0]);
                    getRate_ *= 0.4f;
                    getRate_ += 0.5f;
                }
                else if (clrTime < pvpResultData_.rivalQuestData.clearTime[2])
                {
                    getRate_ = (float)(pvpResultData_.rivalQuestData.clearTime[2] - clrTime) / (pvpResultData_.rivalQuestData.clearTime[2] - pvpResultData_.rivalQuestData.clearTime[1]);
                    getRate_ *= 0.4f;
                    getRate_ += 0.1f;
                }
                else
                {
                    getRate_ = 0;
                }
            }
            else
            {
                getRate_ = 0;
            }
            // The gauge always starts full and steps down by 0.015 on each cmdRoot2 call.
            incRate_ = 0.015f;
            nowRate_ = 1;
            view_.pvpResult.resultRoot2.SetGauge(nowRate_);



            //追加情報
            view_.pvpResult.resultRoot4.labelInformation.text = pvpResultData_.rewardMessage;
        }

        //ボス・モンスター情報
        private void setupBattleWave_()
        {
            // Fills each slot with wave battleWaveTop_ + i and hides any slot past the last
            // monster set.
            for (int i = 0; i < view_.pvpResult.resultRoot1.battleWave.Length; i++)
            {
                int battleWave = battleWaveTop_ + i;
                view_.pvpResult.resultRoot1.goBattleWave[i].SetActive(true);

                // Wave numbers are shown one-based.
                view_.pvpResult.resultRoot1.battleWave[i].battleNum.text = SysTextData.GetText("guild_gvg_result_battle") + "\n" + (battleWave + 1).ToString();
                // Stamped only for waves below the cleared count; with 2 cleared waves, indices 0
                // and 1 get the stamp.
                view_.pvpResult.resultRoot1.battleWave[i].clearStamp.SetActive(battleWave < pvpResultData_.wave);

                if (battleWave < battleParameter_.battleData.battleMonsterSet.Length)
                {
                    view_.pvpResult.resultRoot1.battleWave[i].ownerObject.SetActive(false);
                    view_.pvpResult.resultRoot1.battleWave[i].hunterName.gameObject.SetActive(false);
                    // Only the first monster of each wave's set supplies the position tag, icon
                    // and name.
                    SimJsonBattleMonsterData jsonBattleMonsterData = battleParameter_.battleData.battleMonsterSet[battleWave].monster[0];
                    view_.pvpResult.resultRoot1.battleWave[i].monsterTag.Setup((SimGuildMonsterPosition)jsonBattleMonsterData.gvgPosition);

                    //倒したら
                    if (battleWave <= pvpResultData_.wave)
                    {
                        view_.pvpResult.resultRoot1.battleWave[i].monsterIcon.Setup(jsonBattleMonsterData.monsterId, jsonBattleMonsterData.level, false);
                        view_.pvpResult.resultRoot1.battleWave[i].monsterName.text = SimBaseDataUtil.GetMonsterBaseData(jsonBattleMonsterData.monsterId).name;
                        view_.pvpResult.resultRoot1.battleWave[i].monsterIcon.gearIcon.showLabel = SimUIGearIcon.IconLabel.Level;
                    }
                    else
                    {
                        view_.pvpResult.resultRoot1.battleWave[i].monsterIcon.SetupSecret();
                        view_.pvpResult.resultRoot1.battleWave[i].monsterName.text = "????";
                    }
                }
                else
                {
                    view_.pvpResult.resultRoot1.goBattleWave[i].SetActive(false);
                }
            }
        }
    }
}
