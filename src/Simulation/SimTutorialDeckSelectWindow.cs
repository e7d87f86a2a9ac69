/*
 * Runs the tutorial step in which the player picks a starting deck. cmdCreate first waits for the
 * equipment list request and hands its equipSet to the view as deck data. It then creates the view
 * and starts scenario 10003. cmdInput is a phase state machine: it listens to the left, right and
 * select buttons and shows a Yes/No dialog naming the chosen weapon type. On Yes it swaps to the
 * deck display, waits for its animations and a second scenario, then sends the chosen index with
 * an equip-set request. Success exits the window; No or a failed request returns to selection.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimTutorialDeckSelectWindow : SimWindowBase
    {
        private enum CopyButtonType
        {
            Copy,
            Paste,
            Num
        }

        private SimTutorialDeckSelectView               view_;
        private DRAROTEC.SysCommandRequest                   cmdRequest_;
        private SimWindowInputResult                    inputResult_;
        private SimSeqHttpRequestEquipList              equipRequest_;
        private SimSeqHttpRequestEquipSet               setRequest_;
        private SimSeqScenario                          weaponsScenario_;

        public SimTutorialDeckSelectWindow()
        {
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// The equip list request is created here, before cmdCreate, which polls it in phase 0.
        /// </summary>
        public override SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText("equip_gear_equip");
            equipRequest_ = new SimSeqHttpRequestEquipList();
            view_ = new SimTutorialDeckSelectView();
            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // equipRequest_ is set to null after use, so a repeated phase 0 moves straight
                    // on.
                    if (equipRequest_ != null)
                    {
                        if (!equipRequest_.request.isDone)
                        {
                            break;
                        }
                        SimJsonTutorialDeckData[] jsonChapter = equipRequest_.jsonResult.equipSet;
                        view_.deckData = jsonChapter;
                        equipRequest_ = null;
                    }
                    ++phase;
                    break;
                case 1:
                    // Deck data is already set at this point, which the view's phase 1 needs.
                    WaitCommand(view_, view_.cmdCreate);
                    ++phase;
                    break;
                case 2:
                    SimUIManager.menuButtons.isEnable = false;
                    // The scenario's request is held in cmdRequest_; cmdInput clears it in phase
                    // 0.
                    cmdRequest_ = new SimSeqScenario(10003).request;
                    Done();
                    break;
            }
        }

        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10065);
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }
        //cmdinput関数
        public override void cmdInput()
        {
            // Phases: 0 arms input, 1 waits for a button or a dialog, 100–101 handle the dialog
            // answer, 200–203 run the deck display and weapon scenario, and 300 waits for the
            // equip-set response.
            switch (phase)
            {
                case 0:
                    phase = 0;
                    inputResult_ = null;
                    cmdRequest_ = null;
                    setRequest_ = null;
                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    ++phase;
                    break;
                case 1:
                    // OnPressSelect sets cmdRequest_, which sends this wait down the dialog path.
                    if (cmdRequest_ != null)
                    {
                        // Setting 100 and then incrementing lands on 101, so case 100, which does
                        // the same work, is skipped.
                        phase = 100;
                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();
                        WaitRequest(cmdRequest_);
                        ++phase;
                    }
                    else
                    {
                        // With no dialog pending, any result from the UI manager ends input and is
                        // returned to the caller.
                        if (inputResult_ == null)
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
                    }
                    break;
                case 100:
                    phase = 100;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    WaitRequest(cmdRequest_);
                    ++phase;
                    break;
                case 101:
                    // The result is read both as an input result and as a dialog answer; an answer
                    // other than Yes or No leaves phase at 101, so it is read again on the next
                    // call.
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    switch ((SimSeqMessageDialog.Result)cmdRequest_.result)
                    {
                            case SimSeqMessageDialog.Result.Yes:

                        // Does the work of case 200 directly, then moves to 201.
                        phase = 200;
                        view_.questDeckSelect.gameObject.SetActive(false);
                        view_.buttonSelect.gameObject.SetActive(false);
                        view_.tutorialDeck.gameObject.SetActive(true);
       
                        view_.deckObjectSetup(view_.questDeckSelect.hunterId);
                        ++phase;
                        break;

                            case SimSeqMessageDialog.Result.No:
                        // No re-arms the buttons and goes back to phase 1, the same as phase 0.
                        phase = 0;
                        inputResult_ = null;
                        cmdRequest_ = null;
                        setRequest_ = null;
                        addCallback_();
                        SimUIManager.BeginAcceptButtonPress();
                        ++phase;
                        break;
                    }
                    
                    break;

                case 200:
                    phase = 200;
                    view_.questDeckSelect.gameObject.SetActive(false);
                    view_.buttonSelect.gameObject.SetActive(false);
                    view_.tutorialDeck.gameObject.SetActive(true);
       
                    view_.deckObjectSetup(view_.questDeckSelect.hunterId);
                    ++phase;
                    break;

                case 201: // デッキ設定完了（ハンタ選択画面の次の画面でキャラアニメーション終了時点）
                    // Waits for the isAnimation2 flag of the third hunter model, so the deck must
                    // have at least three models.
                    if(view_.tutorialDeck.cellDecks.hunterModels[2].isAnimation2 == false)
                    {
                        return;
                    }
                    // デッキのアニメーションを開始
                    view_.tutorialDeck.inAnimation.Play();
                    ++phase;
                    break;

                case 202: // デッキのアニメーション終了後、武器説明シナリオを開始
                    if (view_.tutorialDeck.inAnimation.isPlaying == true)
                    {
                        return;
                    }

                    weaponsScenario_ = new SimSeqScenario(10004);
                    ++phase;
                    break;

                case 203:
                    if (weaponsScenario_.isDestroyed == true)
                    {
                        setRequest_ = new SimSeqHttpRequestEquipSet();
                        setRequest_.idx = view_.questDeckSelect.hunterId;
                    }
                    else
                    {
                        break;
                    }
                    // Falls into 300 in the same call, so the response check starts at once.
                    goto case 300;

                case 300: // デッキ設定HTTP通信終了チェック
                    // Pinned to 300, so later calls return here until the response arrives.
                    phase = 300;
                    if(setRequest_.request.isDone == false)
                    {
                        return;
                    }

                    if (setRequest_.resCode == (int)SimHttpResflag.SUCCESS)
                    {
                        // 前画面側に返す結果を作成
                        inputResult_ = new SimWindowInputResult();
                        inputResult_.changeType = SimWindowChangeType.Exit;
                        // The server's next tutorial id is stored before the deck data refresh
                        // runs.
                        SimParamManager.jsonLoginData.nextTutorialId = setRequest_.jsonResult.nextTutorialId;
                        WaitSequence(new SimSeqUpdateDeckData());

                        Done(inputResult_);
                    }
                    else
                    {
                        // 通信に失敗したため選択からやり直す
                        view_.tutorialDeck.gameObject.SetActive(false);
                        view_.questDeckSelect.gameObject.SetActive(true);
                        view_.buttonSelect.gameObject.SetActive(true);
                        phase = 0;
                        inputResult_ = null;
                        cmdRequest_ = null;
                        setRequest_ = null;
                        addCallback_();
                        SimUIManager.BeginAcceptButtonPress();
                        // Lands on phase 1 with the buttons armed again.
                        ++phase;
                    }

                    break;
            }
        }

        public override void cmdRelease()
        {
            WaitCommand(view_, view_.cmdRelease);
            Done();
        }

        /// <summary>
        /// Each += here must be matched by a -= in removeCallback_; cmdInput removes the handlers
        /// before leaving phase 1 and adds them again only when it returns there.
        /// </summary>
        private void addCallback_()
        {
            view_.questDeckSelect.buttonLeft.onPressOn   += this.OnPressLeft;
            view_.questDeckSelect.buttonRight.onPressOn  += this.OnPressRight;
            view_.buttonSelect.onPressOn        += this.OnPressSelect;
        }

        private void removeCallback_()
        {
            view_.questDeckSelect.buttonLeft.onPressOn   -= this.OnPressLeft;
            view_.questDeckSelect.buttonRight.onPressOn  -= this.OnPressRight;
            view_.buttonSelect.onPressOn        -= this.OnPressSelect;
        }

        private void OnPressLeft(int buttonNo)
        {
            view_.questDeckSelect.Scroll(-1);
        }

        private void OnPressRight(int buttonNo)
        {
            view_.questDeckSelect.Scroll(1);
        }

        private void OnPressSelect(int buttonNo)
        {
            // The weapon of the first hunter in the highlighted deck entry gives the equipment
            // type named in the dialog.
            SimJsonGearData weaponId = view_.deckData[view_.questDeckSelect.hunterId].deckData.hunterData[0].weapon;
            string strTex = SimIconUtil.GetEquipName(SimBaseDataUtil.GetBaseData(weaponId).type);
            // Setting cmdRequest_ is what cmdInput phase 1 watches for.
            cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("tutorial_deckset_dialog", strTex), SysUIPanelId.Dialog).request;
        }
    }
}
