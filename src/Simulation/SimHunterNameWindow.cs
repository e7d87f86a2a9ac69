/*
 * Drives the tutorial step where the player names their hunter. After the view is built, input
 * plays an opening scenario and enables OK only while the name field has text. OK opens a yes/no
 * dialog quoting the name, and confirming sends a registration request. On success the tutorial id
 * advances, a stamp animation plays, a closing scenario runs and the window exits. Menu buttons
 * stay disabled meanwhile and are re-enabled on destroy or when another input result ends the
 * window.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimHunterNameWindow : SimWindowBase
    {
        private SimHunterNameView           view_           = null;
        private SysCommandRequest            cmdRequest_     = null;
        private SimWindowInputResult        inputResult_    = null;

        private SimSeqHttpRequestUserNameRegist nameRequest_ = null;
        private SimSeqScenario endScenario_ = null;

        protected override void OnDestroy()
        {
            // Undoes the disabling done in cmdCreate; the null check guards against menuButtons
            // being unset.
            if (SimUIManager.menuButtons != null) SimUIManager.menuButtons.isEnable = true;
            
            base.OnDestroy();
        }

        public override SimViewBase OnInitialize()
        {
            this.SetBGM("bgm_sim_common");

            menuTitle = SysTextData.GetText("tutorial_hunter_name_input");
            view_ = new SimHunterNameView();
            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    WaitCommand(view_, view_.cmdCreate);
                    phase++;
                    break;
                case 1:
                    SimUIManager.menuButtons.isEnable = false;
                    // OK starts disabled; phase 1 of cmdInput enables it once the name field has
                    // text.
                    view_.hunterName.okButton.isEnable = false;
                    Done();
                    break;
            }
        }

        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(TickerDef.TUTORIAL_NAME);

            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    // Set explicitly because later phases reach this case by goto. Each return
                    // here replays the opening scenario and re-adds the OK callback, which the
                    // earlier phases removed.
                    phase = 0;
                    inputResult_ = null;
                    cmdRequest_ = null;

                    WaitSequence(new SimSeqScenario(SimConsts.SCENARIO_NAME_START_NO));

                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    phase++;
                    break;

                case 1:
                    view_.hunterName.okButton.isEnable = !view_.hunterName.nameInput.value.IsNullOrEmpty();

                    // A pending dialog takes precedence over any input result posted to
                    // SimUIManager.
                    if (cmdRequest_ != null) goto case 100;
                    
                    if (inputResult_ == null)
                    {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null) break;
                    }

                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                    break;
                case 100:
                    phase = 100;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();

                    WaitRequest(cmdRequest_);
                    phase++;
                    break;
                case 101:
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    int result = (int)cmdRequest_.result;
                    // Result 2 confirms the name and result 1 returns to input; any other result
                    // ends the window only when it carries a SimWindowInputResult.
                    if (result == 2)
                    {
                        NameRequest();
                        goto case 200;
                    }
                    if (result == 1) goto case 0;

                    if(inputResult_!= null)
                    {
                        SimUIManager.menuButtons.isEnable = true;
                        Done(inputResult_);
                    }
                    break;
                case 200:
                    phase = 200;
                    // Polled on every call while phase stays 200: code 0 is success, a positive
                    // code restarts input, and any other value waits for the next call.
                    if (nameRequest_.resCode == 0)
                    {
                        SimParamManager.jsonLoginData.nextTutorialId = nameRequest_.jsonResult.nextTutorialId;

                        view_.hunterName.stampAnimation.PlayForward(string.Empty);
                        phase++;
                    }
                    else if (nameRequest_.resCode > 0)
                        goto case 0;
                    break;
                case 201:
                    // The closing scenario starts only after the stamp animation stops; phase 202
                    // then waits for that scenario to be destroyed before exiting.
                    if (view_.hunterName.stampAnimation.isPlaying) return;

                    endScenario_ = new SimSeqScenario(SimConsts.SCENARIO_NAME_END_NO);
                    phase++;
                    break;
                case 202:
                    if (!endScenario_.isDestroyed) return;

                    {
                        var inputResult = new SimWindowInputResult();
                        inputResult.changeType = SimWindowChangeType.Exit;

                        Done(inputResult);
                    }
                    break;
                default:
                    break;
            }
        }

        private void addCallback_()
        {
            view_.hunterName.okButton.onPressOn += OnPressOK;
        }

        private void removeCallback_()
        {
            view_.hunterName.okButton.onPressOn -= OnPressOK;
        }

        private void OnPressOK(int buttonNo)
        {
            // The entered name fills the dialog text, so the player confirms exactly what will be
            // registered.
            cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("tutorial_name_dialog", new string[] { view_.hunterName.nameInput.value }), SysUIPanelId.Dialog).request;
        }

        private void NameRequest()
        {
            nameRequest_ = new SimSeqHttpRequestUserNameRegist();
            // The input value is sent, the same value shown in the dialog.
            nameRequest_.user_name = view_.hunterName.nameInput.value;
        }
    }
}
