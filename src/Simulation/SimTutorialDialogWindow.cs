/*
 * Plays an option tutorial as a scenario and reports its end to the server. setDialogText maps the
 * tutorial id given to the constructor to a scenario id, and cmdInput starts that scenario with
 * the view's panel raised to depth 100. When the scenario is destroyed, or the player touches
 * while its last message is showing, an end-tutorial request is sent and repeated until it
 * succeeds. Then the option tutorial is deleted locally, the optional scroll view is re-enabled
 * and the window closes. cmdBattle prepares a tutorial battle from a quest id and exits the
 * window.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimTutorialDialogWindow : SimWindowBase
    {
        private SimTutorialDialogView           view_;
        private SysCommandRequest               cmdRequest_;
        private SimWindowInputResult                                  inputResult_;
        private int                                                   tutorialId_;
        private SimSeqScenario                                        seqScenario_;
        private SimSeqHttpRequestEndTutorial                          endRequest_;
        /// <summary>
        /// Filled by setDialogText; an id it does not list leaves the value unchanged, which is 0
        /// on a new window.
        /// </summary>
        private int                                                   fullScenarioId_;
        private UIScrollView                scrollView_;


        /// <summary>
        /// scrollView may be null; it is used only to re-enable scrolling after a successful end
        /// request.
        /// </summary>
        public SimTutorialDialogWindow(int tutorialId , UIScrollView scrollView = null)
        {
            tutorialId_ = tutorialId;
            scrollView_ = scrollView;
        }

        public override SimViewBase OnInitialize()
        {
            view_ = new SimTutorialDialogView();
            return view_;
        }

        
        ////////////////////////////////
        // コマンド
        ////////////////////////////////
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    WaitCommand(view_, view_.cmdCreate);
                    ++phase;
                    break;

                case 1:
                    Done();
                    break;
            }
        }

        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    phase = 0;
                    inputResult_ = null;
                    cmdRequest_ = null;
               
                    // Button input is ended here, and this command never begins it again.
                    SimUIManager.EndAcceptButtonPress();
                    setDialogText();
                    
                    ++phase;
                    break;
                
                case 1:
                    // Phase 1 only moves on to 10.
                    phase = 10;
                    break;

                case 10:   //メッセージを表示する
                    phase = 10;
                    inputResult_ = null;
                    cmdRequest_ = null;
                    seqScenario_ = null;
                    endRequest_ = null;
                    // Starting the scenario again here is also how Yes in phase 151 and a dialog
                    // without result in phase 101 repeat it.
                    seqScenario_ = new SimSeqScenario(fullScenarioId_);

                    view_.panel.depth = 100;

                    ++phase;
                    break;

                case 11:
                    // Polled on each call; a destroyed scenario counts as finished.
                    if(seqScenario_.isDestroyed == true)
                    {
                        endRequest_ = new SimSeqHttpRequestEndTutorial();
                        endRequest_.tutorialId = tutorialId_;
                        goto case 200;
                    }
                    else if(seqScenario_.executer.talk != null)
                    {
                        // While a talk is shown, its background is set invisible on every call.
                        seqScenario_.executer.talk.bg.isInvisible = true;
                        // A touch on the last message ends the tutorial without waiting for the
                        // scenario to close.
                        if (SimTouch.isTouchBegin == true && seqScenario_.executer.isLastMessage() == true)
                        {
                            endRequest_ = new SimSeqHttpRequestEndTutorial();
                            endRequest_.tutorialId = tutorialId_;
                            goto case 200;
                            
                        }
                    }

                    if (cmdRequest_ != null)
                    {
                        goto case 100;
                    }

                    
                    break;

                case 150:    //画像表示
                    phase = 150;
                    WaitRequest(cmdRequest_);
                    ++phase;
                    break;

                case 151:    //画像表示後入力
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    if ((SimSeqMessageDialog.Result)cmdRequest_.result == SimSeqMessageDialog.Result.Yes) //次のダイアログへ
                    {
                        cmdRequest_ = null;
                        // Yes clears the request and restarts the scenario through phase 10.
                        goto case 10;
                    }
                    if ((SimSeqMessageDialog.Result)cmdRequest_.result == SimSeqMessageDialog.Result.No) //チュートリアル終了
                    {
                        endRequest_ = new SimSeqHttpRequestEndTutorial();
                        endRequest_.tutorialId = tutorialId_;
                        goto case 200;
                    }
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                    }
                    break;

                case 100:    //ダイアログを表示
                    phase = 100;
                    WaitRequest(cmdRequest_);
                    ++phase;
                    break;

                case 101:    //ダイアログ表示後の入力
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        return;
                    }
                    // Without an input result the scenario restarts from phase 10.
                    goto case 10;

                case 200:
                    phase = 200;
                    WaitRequest(endRequest_.request);
                    ++phase;
                    break;

                case 201:

                    // Returns while the request is still pending.
                    if (endRequest_.request.isDone == false)
                    {
                        return;
                    }

                    if (endRequest_.resCode == (int)SimHttpResflag.SUCCESS)
                    {
                        inputResult_ = new SimWindowInputResult();
                        inputResult_.changeType = SimWindowChangeType.Close;
                        // Done only after the server reports success.
                        SimTutorialUtil.DeleteOptionTutorial(tutorialId_);

                        if (scrollView_ != null)
                        {
                            scrollView_.enableScroll = true;
                        }
                    }
                    else
                    {
                        // Any failure code sends a new request and waits again; there is no retry
                        // limit.
                        endRequest_ = new SimSeqHttpRequestEndTutorial();
                        endRequest_.tutorialId = tutorialId_;
                        goto case 200;
                    }

                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                    }
                    break;
            }
        }
        /// <summary>
        /// Ids 100 to 115 give 200000 + (id − 100) × 1000, e.g. 105 gives 205000. 116 gives 400000,
        /// and 117 to 130 continue from 216000 with some thousands skipped, e.g. 123 gives 223000.
        /// Any other id leaves fullScenarioId_ as it was.
        /// </summary>
        private void setDialogText()
        {
            switch (tutorialId_)
            {
                case 100:
                    fullScenarioId_ = 200000;
                    break;
                case 101:
                    fullScenarioId_ = 201000;
                    break;
                case 102:
                    fullScenarioId_ = 202000;
                    break;
                case 103:
                    fullScenarioId_ = 203000;
                    break;
                case 104:
                    fullScenarioId_ = 204000;
                    break;
                case 105:
                    fullScenarioId_ = 205000;
                    break;
                case 106:
                    fullScenarioId_ = 206000;
                    break;
                case 107:
                    fullScenarioId_ = 207000;
                    break;
                case 108:
                    fullScenarioId_ = 208000;
                    break;
                case 109:
                    fullScenarioId_ = 209000;
                    break;
                case 110:
                    fullScenarioId_ = 210000;
                    break;
                case 111:
                    fullScenarioId_ = 211000;
                    break;
                case 112:
                    fullScenarioId_ = 212000;
                    break;
                case 113:
                    fullScenarioId_ = 213000;
                    break;
                case 114:
                    fullScenarioId_ = 214000;
                    break;
                case 115:
                    fullScenarioId_ = 215000;
                    break;
                case 116:
                    fullScenarioId_ = 400000;
                    break;
                case 117:
                    fullScenarioId_ = 216000;
                    break;
                case 118:
                    fullScenarioId_ = 217000;
                    break;
                case 119:
                    fullScenarioId_ = 218000;
                    break;
                case 120:
                    fullScenarioId_ = 219000;
                    break;
                case 121:
                    fullScenarioId_ = 220000;
                    break;
                case 122:
                    fullScenarioId_ = 221000;
                    break;
                case 123:
                    fullScenarioId_ = 223000;
                    break;
                case 124:
                    fullScenarioId_ = 224000;
                    break;
                case 125:
                    fullScenarioId_ = 225000;
                    break;
                case 126:
                    fullScenarioId_ = 226000;
                    break;
                case 127:
                    fullScenarioId_ = 228000;
                    break;
                case 128:
                    fullScenarioId_ = 229000;
                    break;
                case 129:
                    fullScenarioId_ = 230000;
                    break;
                case 130:
                    fullScenarioId_ = 232000;
                    break;
            }
        }

        private void cmdBattle()
        {
            // args[0] must be a boxed int quest id and is read again on every call.
            int questId = (int)args[0];
            switch (phase)
            {
                case 0:
                    // Phase 1 reads this sequence's result through lastRequest.
                    WaitSequence(new SimSeqHttpRequestTutorialBattleParameter() { questId = questId });
                    ++phase;
                   
                    break;

                case 1:
                    string questName = string.Empty;
                    string difficulty = string.Empty;
                    // Quest 1 and any unknown id get the first tutorial name plus a difficulty
                    // text; ids 2 to 6 get only a name, and difficulty stays empty.
                    switch(questId)
                    {
                        case 1:
                        default:
                            questName = SysTextData.GetText("option_battle_tutorial");
                            difficulty = SysTextData.GetText("option_battle_tutorial_difficulty");
                            break;
                        case 2:
                            questName = SysTextData.GetText("option_battle_tutorial02");
                            break;
                        case 3:
                            questName = SysTextData.GetText("option_battle_tutorial03");
                            break;
                        case 4:
                            questName = SysTextData.GetText("option_battle_tutorial04");
                            break;
                        case 5:
                            questName = SysTextData.GetText("option_battle_tutorial05");
                            break;
                        case 6:
                            questName = SysTextData.GetText("option_battle_tutorial06");
                            break;
                    }

                    SimParamManager.battleParameter = new SimBattleParameter()
                    {
                        battleData = ((SimJsonTutorialBattleParameter)lastRequest.result).battleParameter,
                        questName = questName,
                        strDifficulty = difficulty
                    };
                    // The caller and quest id are recorded before the window exits with Exit.
                    SimParamManager.callOtherScene = new SimCallOtherScene()
                    {
                        callFrom = SimCallFrom.TutorialBattle,
                        questId = questId,
                    };
                    Done(new SimWindowInputResult() { changeType = SimWindowChangeType.Exit });
                    break;
            }
        }
    }
}
