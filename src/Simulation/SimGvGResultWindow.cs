/*
 * Drives the GvG result screen: it builds the view, fills every page from the quest result and the
 * current battle parameters, and then shows up to three pages in turn. cmdCreate waits for the
 * view to load, runs setupScreen_, and finishes only once the background texture loader is no
 * longer busy. cmdShow plays Page1, which pages through battle waves on each touch, then Page2,
 * which ends on the OK button, and then Page3 only when there is a reward message. Each cmd method
 * is a step machine on phase, and the page methods share battleWaveTop_ as the first wave index
 * shown.
 */
using UnityEngine;
using DRAROTEC;


namespace Simulation
{
	public class SimGvGResultWindow : SimWindowBase
	{

		private enum DisplayType
		{
			None,
            Page1,
            Page2,
            Page3
		}

		SimGvGResultView		view_;
		SimWindowInputResult	inputResult_;
		SimWindowInputResult	dialogResult_;

		/// <summary>
		/// Quest result passed to the constructor; every page reads its wave count, heat, scores
		/// and reward message from it.
		/// </summary>
		SimJsonGvGQuestResultData	gvgQuestResult_;
        SimJsonGvGQuestData questData_;
        SimBattleParameter		battleParameter_;

        /// <summary>
        /// バトルウェーブの見始め
        /// </summary>
        private int battleWaveTop_ = 0;

        /// <summary>
        /// GvGリザルトコンストラクタ
        /// </summary>
        /// <param name="gvgQuestResult">GvGクエストリザルト</param>
		public SimGvGResultWindow(SimJsonGvGQuestResultData gvgQuestResult)
		{
			gvgQuestResult_ = gvgQuestResult;
		}

		public override SimViewBase OnInitialize()
		{
			// Battle parameters are captured here, and battleWaveTop_ is reset so paging starts at
			// the first wave each time the window is initialized.
			battleParameter_ = SimParamManager.battleParameter;
            battleWaveTop_ = 0;

			view_ = new SimGvGResultView();

			return view_;
		}



		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				{
					WaitCommand(view_, view_.cmdCreate);
					phase++;
				}break;
			case 1:
				{
					// 画面セットアップ.

					setupScreen_();
					phase++;
				}break;
			case 2:
				{
					// setupScreen_ has just assigned the background filename; this step returns
					// until the loader stops reporting busy.
					if (view_.texLoader.isBusy)
						return;

					Done(null);
				}break;
			}
		}


		public override void cmdRelease()
		{
			switch (phase)
			{
            // Capturing is stopped first, then the base release runs, and only after both does the
            // command finish.
            case 0: WaitSequence(new SimSeqLobiStopCapturing()); phase++; break;
            case 1: SelfCommand(base.cmdRelease, args); phase++; break;
            case 2: Done(null); break;
			}
		}


		public override void cmdShow()
		{
			switch (phase)
			{
            case 0: SelfCommand(base.cmdShow, args); phase++; break;
            case 1: SelfCommand(cmdRoot1); phase++; break;
            case 2: SelfCommand(cmdRoot2); phase++; break;
            // Page3 is skipped when SysStringExtension.IsNullOrEmpty reports the reward message
            // empty; otherwise cmdRoot3 runs and case 4 finishes.
            case 3: { if(SysStringExtension.IsNullOrEmpty(gvgQuestResult_.rewardMessage)) { Done(null); } else { SelfCommand(cmdRoot3); phase++; } }break;
            case 4: Done(null); break;
			}
		}

        /// <summary>
        /// Page1の表示制御
        /// </summary>
        private void cmdRoot1()
        {
            switch (phase)
            {
            case 0:
                {
                    setDisplay_(DisplayType.Page1);

                    // The wave cells are refilled on every pass, because case 2 sends phase back
                    // to 0 with a larger battleWaveTop_.
                    setupBattleWave_();

                    // ページフェードイン
                    WaitSequence (new SysSeqFadeClear(0.2f));

                    // 画面表示アニメーション開始
                    view_.gvgResult.resultRoot1.animOpen.PlayForward();
                    phase++;
                }break;
            case 1:
                {
					WaitSequence(new SimSeqWaitForSeconds(0.15f));
                    phase++;
                }break;
            case 2:
                {
                    // Nothing happens until a touch begins, which can only come after the open
                    // animation has started and the short wait has run.
                    if (!SimTouch.isTouchBegin)
                        return;

                    // まだ残りがあるなら終了ではなく次ページへ
                    if(battleWaveTop_ + view_.gvgResult.resultRoot1.battleWave.Length < battleParameter_.battleData.battleMonsterSet.Length)
                    {
                        // Example with 3 wave cells and 7 monster sets: the top goes from 0 to 3
                        // to 6, and at 6 the test 6+3<7 fails, so the third touch ends the page
                        // instead of paging again.
                        battleWaveTop_ += view_.gvgResult.resultRoot1.battleWave.Length;
                        phase = 0;  // 最初に戻す
                    }
                    else
                    {
                        Done(null);
                    }
                }break;
            }
        }

        /// <summary>
        /// Page2の表示制御
        /// </summary>
        private void cmdRoot2()
        {
            switch (phase)
            {
            case 0:
                {
                    setDisplay_(DisplayType.Page2);

                    // ページフェードイン
                    WaitSequence (new SysSeqFadeClear(0.2f));

                    // 画面表示アニメーション開始
                    view_.gvgResult.resultRoot2.animOpen.PlayForward();
                    phase++;
                }break;
            case 1:
                {
					WaitSequence(new SimSeqWaitForSeconds(0.15f));
                    // Page2 has no touch step; it ends only when OnPressOK calls Done after the
                    // handler below is attached.
                    phase++;

                    // OKボタンのイベント登録
                    view_.gvgResult.resultRoot2.okButton.onClick += OnPressOK;
                }break;
            }
        }

        /// <summary>
        /// OKボタンが押されたイベント
        /// </summary>
        /// <param name="buttonNo">ボタン番号</param>
        private void OnPressOK(int buttonNo)
        {
            // The button number is ignored; any press on the OK button finishes the command.
            Done(null);
        }

        /// <summary>
        /// Page3の表示制御
        /// </summary>
        private void cmdRoot3()
        {
            switch (phase)
            {
            case 0:
                {
                    setDisplay_(DisplayType.Page3);

                    // ページフェードイン
                    WaitSequence (new SysSeqFadeClear(0.2f));
                    phase++;
                }break;
            case 1:
                {
					WaitSequence(new SimSeqWaitForSeconds(0.15f));
                    phase++;
                }break;
            case 2:
                {
                    // Page3 ends on the first touch that begins after its fade-in and wait.
                    if (!SimTouch.isTouchBegin)
                        return;

                    Done(null);
                }break;
            }
        }

		public override void cmdInput()
		{
            switch (phase)
            {
            case 0:
                {
                    // Case 0 is also reached by the goto from case 101; it clears both results and
                    // turns on button acceptance before case 1 runs.
                    phase = 0;
                    inputResult_ = null;
                    dialogResult_ = null;

                    addCallback_();

                    SimUIManager.BeginAcceptButtonPress();
                    phase++;

                }
                break;
            case 1:
                {
                    // Case 1 always builds an Exit result, so on its first pass the window removes
                    // callbacks, ends button acceptance and finishes with that result.
                    inputResult_ = new SimWindowInputResult()
                    {
                        changeType = SimWindowChangeType.Exit,
                    };

                    if (inputResult_ == null)
                    {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null)
                            return;
                    }

                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                }
                break;
            case 100:
                {
                    // Case 100 polls SimUIManager.inputResult until it is non-null, then stops
                    // accepting presses and moves to case 101.
                    phase = 100;

                    if (dialogResult_ == null)
                    {
                        dialogResult_ = SimUIManager.inputResult;
                        if (dialogResult_ == null)
                            return;
                    }

                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    phase++;
                }
                break;
            case 101:
                {
                    // A dialog result ends the command with that result; without one, control
                    // falls back to case 0 and input starts over.
                    if (dialogResult_ != null)
                    {
                        Done(dialogResult_);
                        return;
                    }
                }
                goto case 0;
            }
		}

		private void addCallback_()
		{
		}

		private void removeCallback_()
		{
        }

		private void setDisplay_(DisplayType type)
		{
            // Exactly one root is active for Page1 to Page3; DisplayType.None hides all three.
            view_.gvgResult.resultRoot1.gameObject.SetActive(type == DisplayType.Page1);
            view_.gvgResult.resultRoot2.gameObject.SetActive(type == DisplayType.Page2);
			view_.gvgResult.resultRoot3.gameObject.SetActive(type == DisplayType.Page3);
		}

        /// <summary>
        /// UIセットアップ
        /// </summary>
		private void setupScreen_()
		{
            // The background path is built from the battle's bgTexture name; cmdCreate waits on
            // this loader before finishing.
            view_.texLoader.filename = string.Format ("Assets/DLC/2DTextures/BackGroundsResult/{0}.psd", SimParamManager.battleParameter.battleData.bgTexture);

            setDisplay_ (DisplayType.Page1);

            view_.gvgResult.title.text = battleParameter_.questName;
            // Shows cleared waves over total waves, e.g. a wave of 2 with 7 monster sets gives
            // "2/7".
            view_.gvgResult.resultRoot1.labelClear.text  = SysStringExtension.FormatString("{0}/{1}", gvgQuestResult_.wave, battleParameter_.battleData.battleMonsterSet.Length);
            // For questType 2 the damage reads "-" instead of the heat value; setupBattleWave_
            // also hides the monster tag and owner for that type.
            view_.gvgResult.resultRoot1.labelDamage.text = (gvgQuestResult_.questType == 2 ? "-" : gvgQuestResult_.heat.ToString());

            // Page1 バトルウエーブ
            // 最大WAVE分のバトルウエーブUIオブジェクトを非表示としておく
            for(int cnt = 0; cnt < view_.gvgResult.resultRoot1.battleWave.Length; ++cnt)
            {
                // All wave cells start hidden; setupBattleWave_ shows and fills them each time
                // Page1 opens.
                view_.gvgResult.resultRoot1.goBattleWave[cnt].SetActive(false);
            }

            // Page2
            view_.gvgResult.resultRoot2.labelScore.text = gvgQuestResult_.playerScore.ToString();
            
            // Normalボーナス
            for (int i = 0; i < view_.gvgResult.resultRoot2.scoreNormal.Length; i++)
            {
                // プレファブの用意格数以内なら表示
                if(i < gvgQuestResult_.normal.Length)
                {
                    // Icon ids are zero-padded to eight digits, so iconId 12 gives
                    // score_00000012.png.
                    view_.gvgResult.resultRoot2.scoreNormal[i].icon.filename      = string.Format ("Assets/DLC/2DTextures/Score_Icon/score_{0:D8}.png", gvgQuestResult_.normal[i].iconId);
                    view_.gvgResult.resultRoot2.scoreNormal[i].name.text          = gvgQuestResult_.normal[i].name;
                    view_.gvgResult.resultRoot2.scoreNormal[i].param.text         = gvgQuestResult_.normal[i].param;
                    view_.gvgResult.resultRoot2.scoreNormal[i].score.text         = gvgQuestResult_.normal[i].score.ToString();
                }
                else
                {
                    // Cells beyond the number of normal entries are hidden, so a result with 2
                    // entries shows only the first 2 cells.
                    view_.gvgResult.resultRoot2.goScoreNormal[i].SetActive(false);
                }
            }

            // Bonus
            for (int i = 0; i < gvgQuestResult_.bonus.Length; i++)
            {
                // 動的にボーナスセルを複製して表示
                var obj = view_.gvgResult.resultRoot2.instantiateBonusCell(i);
                // Unlike the normal rows, one bonus cell is requested per entry through
                // instantiateBonusCell, so the cell count follows gvgQuestResult_.bonus.Length.
                obj.icon.filename       = string.Format ("Assets/DLC/2DTextures/Score_Icon/score_{0:D8}.png", gvgQuestResult_.bonus[i].iconId);
                obj.name.text           = gvgQuestResult_.bonus[i].name;
                obj.param.text          = gvgQuestResult_.bonus[i].param;
                obj.score.text          = gvgQuestResult_.bonus[i].score.ToString();
            }
            
            // Quest
            view_.gvgResult.resultRoot2.labelQuest.text          = gvgQuestResult_.rate[0].name;
            // Only the first rate entry is shown, so rate must hold at least one element or the
            // index throws.
            view_.gvgResult.resultRoot2.labelRate.text           = gvgQuestResult_.rate[0].rate.ToString();
            // 集計
            view_.gvgResult.resultRoot2.labelTotalScore.text     = gvgQuestResult_.subtotal.ToString();

            // Page3
            view_.gvgResult.resultRoot3.labelInformation.text = gvgQuestResult_.rewardMessage;

		}

        /// <summary>
        /// バトルウエーブの表示を変動的に設定する(ページ1)
        /// </summary>
        private void setupBattleWave_()
        {
            // 最大WAVE分のバトルウエーブUIを設定しておく
            for(int idx = 0; idx < view_.gvgResult.resultRoot1.battleWave.Length; ++idx)
            {
                // 対象クリア回数を見る位置
                int clearTop = battleWaveTop_ + idx;

                // clearTop is the wave index this cell stands for; the battle label numbers it
                // from 1, so a top of 3 at idx 0 shows 4.
                view_.gvgResult.resultRoot1.goBattleWave[idx].SetActive(true);
                view_.gvgResult.resultRoot1.battleWave[idx].battleNum.text = string.Format ("{0}\n{1}", SysTextData.GetText ("guild_gvg_result_battle"), (clearTop + 1).ToString ());
                // The stamp shows only for indexes strictly below the cleared count: with a wave
                // of 2, indexes 0 and 1 get it.
                view_.gvgResult.resultRoot1.battleWave[idx].clearStamp.SetActive(clearTop < gvgQuestResult_.wave);    // クリア印用画像

                // 配列の中がある分だけ
                if (clearTop < battleParameter_.battleData.battleMonsterSet.Length)
                {
                    // Only the first monster of each wave's monster set is shown in the cell.
                    SimJsonBattleMonsterData wave = battleParameter_.battleData.battleMonsterSet[clearTop].monster[0];

                    if (gvgQuestResult_.questType == 2)
                    {
                        view_.gvgResult.resultRoot1.battleWave[idx].monsterTag.gameObject.SetActive(false);
                        view_.gvgResult.resultRoot1.battleWave[idx].ownerObject.SetActive(false);
                    }
                    else
                    {
                        view_.gvgResult.resultRoot1.battleWave[idx].monsterTag.gameObject.SetActive(true);
                        view_.gvgResult.resultRoot1.battleWave[idx].ownerObject.SetActive(true);
                        // gvgPosition is cast to SimGuildMonsterPosition to set up the tag.
                        view_.gvgResult.resultRoot1.battleWave[idx].monsterTag.Setup((SimGuildMonsterPosition)wave.gvgPosition);
                    }
                    //クリアしてないやつは「？」で表示
                    if (clearTop <= gvgQuestResult_.wave)
                    {
                        // アイコン設定
                        // Lv情報を表示するか
                        view_.gvgResult.resultRoot1.battleWave[idx].monsterIcon.Setup(wave.monsterId, wave.level, false, -1, 0);
                        // This branch runs for clearTop <= wave, so the index equal to the cleared
                        // count is revealed without a stamp: with a wave of 2, index 2 shows its
                        // monster and index 3 onward shows "????".
                        view_.gvgResult.resultRoot1.battleWave[idx].monsterName.text = SimBaseDataUtil.GetMonsterBaseData(wave.monsterId).name;
                        view_.gvgResult.resultRoot1.battleWave[idx].hunterName.text = wave.gvgHunterName;

                        // The gear icon label is switched to Level only for revealed waves.
                        view_.gvgResult.resultRoot1.battleWave[idx].monsterIcon.gearIcon.showLabel = SimUIGearIcon.IconLabel.Level;
                    }
                    else
                    {
                        // 未クリアの時
                        view_.gvgResult.resultRoot1.battleWave[idx].monsterIcon.SetupSecret();
                        // Unrevealed waves keep their cell visible but mask the icon and both
                        // names.
                        view_.gvgResult.resultRoot1.battleWave[idx].monsterName.text = "????";
                        view_.gvgResult.resultRoot1.battleWave[idx].hunterName.text = "????";
                    }
                }
                else
                {
                    // Indexes past the last monster set hide the cell, as on a final page whose
                    // waves don't fill every cell.
                    view_.gvgResult.resultRoot1.goBattleWave[idx].SetActive(false);
                }
            }
        }
	}
}
