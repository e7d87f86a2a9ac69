/*
 * Runs a password-setting window as a state machine over phase. cmdShow starts the view with a
 * disabled setup button and empty inputs. cmdInput then re-checks the two inputs on every poll and
 * enables the button only for a matching, eight-character password made of allowed characters.
 * Pressing the button runs cmdSendData in parallel, which sends the password through an HTTP
 * request sequence and yields a move to SimOptionKisyuhenCautionWindow. Phases 100 and 101 wait
 * for that request, then either finish with its result or restart input waiting.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    /// <summary>
    /// オプションメニュー等の機種変更ウィンドウ
    /// </summary>

    public class SimOptionKisyuhenWindow : SimWindowBase
    {
        private SimOptionKisyuhenView view_ = null;

        private SimWindowInputResult inputResult_;

        /// <summary>
        /// Non-null only after the button has started a send. cmdInput checks it before looking at
        /// any other input result.
        /// </summary>
        private SysCommandRequest cmdRequest_ = null;

        override public SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText("title_option_model_change");

            view_ = new SimOptionKisyuhenView();

            return view_;
        }

        override public void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    WaitCommand(view_, view_.cmdCreate);
                    phase++;
                    break;

                case 1:
                    view_.Setup();
                    Done();
                    break;
            }
        }

        override public void cmdShow()
        {
            switch (phase)
            {
                case 0:
                    // Starting with the button disabled and the inputs empty means only the
                    // validation in cmdInput can make the button usable.
                    view_.simOptionKisyuhenFront.setupButton.isEnable = false;
                    view_.simOptionKisyuhenFront.Password01 = view_.simOptionKisyuhenFront.Password02 = string.Empty;
                    phase++;
                    break;

                case 1:
                    SimUIManager.compositionType = SimWindowCompositionType.FadeBG;
                    SimUIManager.ticker.Setup(10008);
                    SelfCommand(base.cmdShow, args[0]);
                    Done();
                    break;
            }
        }

        public override void cmdRelease()
        {
            switch (phase)
            {
                case 0:
                    phase = 1;
                    break;
                case 1:
                    SelfCommand(base.cmdRelease);
                    Done();
                    break;
            }
        }

        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:	// 入力待ちの開始直前。
                    phase = 0;
                    inputResult_ = null;
                    cmdRequest_ = null;

                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    phase++;
                    break;

                case 1:	// ボタン入力待ち。
                    // Validation runs on every poll, before the send and result checks, so the
                    // button follows the inputs as they are typed.
                    if (view_.simOptionKisyuhenFront.Password01 == view_.simOptionKisyuhenFront.Password02)
                    {
                        bool isErr = false;
                        foreach (char c in view_.simOptionKisyuhenFront.Password01)
                        {
                            // When any character falls outside this set, neither branch below
                            // runs, and the button keeps its state for this poll.
                            if ("1234567890abcdefghijklmnopqrstuvwxyzABCDEFGHJIJKLMNOPQRSTUVWXYZ!\"#$%&'()=-~^|\\`@{[}]*:+;_?/>.<,".IndexOf(c) < 0)
                            {
                                isErr = true;
                                break;
                            }
                        }

                        if (!isErr)
                        {
                            // Two matching inputs of eight allowed characters enable the button;
                            // seven or nine characters keep it disabled.
                            if (view_.simOptionKisyuhenFront.Password01.Length == 8)
                            {
                                view_.simOptionKisyuhenFront.setupButton.isEnable = true;
                            }
                            else
                            {
                                view_.simOptionKisyuhenFront.setupButton.isEnable = false;
                            }
                        }
                    }
                    else
                    {
                        view_.simOptionKisyuhenFront.setupButton.isEnable = false;
                    }

                    // A pending send takes priority: waitSendData_ moves the state to the
                    // send-waiting phases, and input handling stops for this poll.
                    if (cmdRequest_ != null)
                    {
                        waitSendData_();
                        break;
                    }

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
                    break;

                case 100:	// 送信待ち。
                    waitSendData_();
                    break;

                case 101:	// 送信結果。
                    // Only a SimWindowInputResult ends the window. Anything else, including null,
                    // restarts input waiting from phase 0 and re-adds the button handler.
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        break;
                    }

                    // 入力待ちをやり直す
                    phase = 0;
                    inputResult_ = null;
                    cmdRequest_ = null;

                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();
                    phase++;
                    break;
            }
        }

        /// <summary>
        /// Removing the handler and ending button acceptance stops a second send from starting
        /// while this one runs. After the wait on the request is set up, phase becomes 101 so that
        /// the result branch runs next.
        /// </summary>
        private void waitSendData_()
        {
            phase = 100;
            // コールバックは解除しておく
            removeCallback_();
            SimUIManager.EndAcceptButtonPress();

            WaitRequest(cmdRequest_);
            phase++;
        }

        private void cmdSendData()
        {
            switch (phase)
            {
                // Password02 is the value sent. cmdInput only enables the button while it equals
                // Password01.
                case 0:
                    {
                        var cmd = new SimSeqHttpRequestPassword();
                        cmd.password = view_.simOptionKisyuhenFront.Password02;
                        WaitSequence(cmd);
                        phase++;
                    }
                    break;

                case 1:
                    // Once the sequence finishes, the result asks to move on to the caution
                    // window.
                    Done(new SimWindowInputResult()
                    {
                        changeType = SimWindowChangeType.Next,
                        nextWindow = new SimOptionKisyuhenCautionWindow()
                    });
                    break;
            }
        }

        void addCallback_()
        {
            view_.simOptionKisyuhenFront.setupButton.onPressOn += OnPressEquip;
        }

        void removeCallback_()
        {
            view_.simOptionKisyuhenFront.setupButton.onPressOn -= OnPressEquip;
        }

        private void OnPressEquip(int buttonNo)
        {
            // Starts cmdSendData alongside cmdInput and stores the request that cmdInput watches.
            // The button number is ignored.
            cmdRequest_ = SelfCommandParallel(cmdSendData);
        }
    }
}
