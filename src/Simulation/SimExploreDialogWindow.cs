/*
 * Drives an explore reward or bonus dialog: the constructor chosen fixes the type and the data,
 * OnInitialize creates the matching SimExploreDialogView, and cmdCreate waits for the view's own
 * cmdCreate with the data as arguments. cmdInput hooks the OK button, then waits for a press, the
 * Escape key, or an input result from SimUIManager. An OK press runs cmdDiaLogEnd, which plays the
 * dialog animation in reverse and finishes with a Close result that phase 100 hands back through
 * Done; without a result, input returns to phase 0 and waits again.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimExploreDialogWindow : SimWindowBase
    {
        private enum ButtonPress
        {
            None,
            Ok,
        };

        private SimExploreDialogView view_;
        private SimWindowInputResult inputResult_;

        private SimExploreDialogType dialogType_;
        public SimJsonExploreRewardData[] rewardData_;
        public SimJsonExploreBonusData[] bonusData_;
        public SimJsonGvGRegulationData[] regulation_;

        private ButtonPress buttonPress_;
        private int buttonNo_ = 0;
        private int defaultTab_ = 0;     // タブの初期値

        /// <summary>
        /// Each constructor sets only one of rewardData_ and bonusData_; the other stays null and
        /// is passed to the view that way.
        /// </summary>
        public SimExploreDialogWindow(SimJsonExploreRewardData[] rewardData)
        {
            dialogType_ = SimExploreDialogType.Reward;
            rewardData_ = rewardData;
        }

        public SimExploreDialogWindow(SimJsonExploreBonusData[] bonusData)
        {
            dialogType_ = SimExploreDialogType.Bonus;
            bonusData_ = bonusData;
        }

        public override SimViewBase OnInitialize()
        {
            view_ = new SimExploreDialogView(dialogType_);
            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // Argument order matters: the view reads args[0] as reward data and args[1] as
                    // bonus data; regulation_ goes along as args[2].
                    WaitCommand(view_, view_.cmdCreate, rewardData_, bonusData_, regulation_);
                    phase++;
                    break;
                case 1:
                    phase++;
                    break;
                case 2:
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

                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();    // メッセージに対するタップを受け取らせる
                    view_.ResetScroll();
                    phase++;
                    break;
                case 1:
                    {
                        // Escape goes through the same handler as the OK button with button number
                        // 0, so both end the dialog the same way.
                        if (Input.GetKeyDown(KeyCode.Escape))
                        {
                            // ダイアログの終了処理
                            OnPressOk(0);
                        }

                        // Once a result is captured it is kept, so later calls in this phase do
                        // not overwrite it.
                        if (inputResult_ == null)
                        {
                            inputResult_ = SimUIManager.inputResult;
                        }

                        //入力待ちは、ボタンプレスの結果か、入力結果が有効になるまで待つ
                        if (buttonPress_ == ButtonPress.None && inputResult_ == null)
                        {
                            return;
                        }

                        // The handler is removed before acting, so further presses cannot change
                        // buttonPress_ while the close sequence runs.
                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();  // メッセージに対するタップの受け取りを終了

                        // A result from SimUIManager takes precedence over a button press and ends
                        // the input at once.
                        if (inputResult_ != null)
                        {
                            Done(inputResult_);
                            return;
                        }

                        switch (buttonPress_)
                        {
                            case ButtonPress.None:
                            default:
                                {
                                    break;
                                }
                            case ButtonPress.Ok:
                                SelfCommand(cmdDiaLogEnd, buttonNo_);
                                break;
                        }
                        phase = 100;
                    }
                    break;
                case 100:
                    // Reads the result left by the last command run through SelfCommand, such as
                    // the Close result cmdDiaLogEnd passes to Done.
                    inputResult_ = (lastRequest == null) ? null : (lastRequest.result as SimWindowInputResult);

                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        return;
                    }
                    //再入力待ちのためにフェーズを戻す
                    phase = 0;
                    break;
            }
        }

        public override void cmdShow()
        {
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        private void cmdDiaLogEnd()
        {
            switch (phase)
            {
                case 0:
                    {
                        SysUIUtil.PlayReverse(view_.contestDialog.anime, string.Empty);
                        phase++;
                    }
                    break;
                case 1:
                    {
                        // Returning keeps phase at 1 until the reverse animation stops, so the
                        // Close result is only produced after it has played.
                        if (view_.contestDialog.anime.isPlaying)
                        {
                            return;
                        }
                        inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Close };
                        Done(inputResult_);
                    }
                    break;
            }
        }

        public override void cmdRelease()
        {
            Done();
        }

        private void addCallback_()
        {
            // Both fields are reset before subscribing, so a press left from an earlier round
            // cannot end the new wait at once.
            buttonPress_ = ButtonPress.None;
            buttonNo_ = 0;
            view_.contestDialog.buttonOk.onPressOn += OnPressOk;
        }

        private void removeCallback_()
        {
            view_.contestDialog.buttonOk.onPressOn -= OnPressOk;
        }

        private void OnPressOk(int buttonNo)
        {
            buttonPress_ = ButtonPress.Ok;
            buttonNo_ = buttonNo;
        }
    }
}
