/*
 * Drives the bonus dialog: it creates the view, waits for a rule-list HTTP request, hands the
 * result to the view and then runs the view's create command. Input runs as a loop of rounds.
 * Button callbacks record a press in buttonPress_ and buttonNo_, and the next cmdInput call
 * unsubscribes them and dispatches either a tab change or a close command. The loop then restarts
 * unless the finished command returned a window input result. Closing plays the dialog animation
 * in reverse and finishes with a Close result.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimGvgBonusDialogWindow : SimWindowBase
    {
        private SimSeqHttpRequestGvGRuleList gvgRuleListRequest_;
        private SimJsonGvGRuleList           jsonGvgRuleList_;      // ギルド戦ボーナスデータ

        private SimGvgBonusDialogView  view_;
        private SimWindowInputResult   inputResult_;

        private int defaultTab_;


        #region コールバック系

        /// <summary>
        /// Written only by the press handlers and reset to None in addCallback_; cmdInput polls it
        /// instead of acting inside the callback.
        /// </summary>
        private ButtonPress  buttonPress_;
        private int buttonNo_;
        enum ButtonPress
        {
            None,
            Tab,
            Ok,
        }

        #endregion コールバック系


        #region 必要実装部分

        // Base継承
        public override SimViewBase OnInitialize()
        {
            view_ = new SimGvgBonusDialogView();

            // ギルド戦ボーナスリクエスト
            gvgRuleListRequest_    = new SimSeqHttpRequestGvGRuleList();
            // The request type is set before cmdCreate starts polling the request; the reward
            // window uses the same request class with a different value.
            gvgRuleListRequest_.type = 3;

            return view_;
        }

        // コマンド
        public override void cmdCreate()
        {
            switch (phase) {
            case 0:
                {
                    if (gvgRuleListRequest_ != null) {
                        // Leaving by break without phase++ repeats this wait on the next call; if
                        // the request is already null, the step passes on with no data assigned to
                        // the view.
                        if (!gvgRuleListRequest_.request.isDone) { break; }

                        jsonGvgRuleList_ = gvgRuleListRequest_.jsonResult;
                        gvgRuleListRequest_ = null;
                        // The view must hold the rule list before its cmdCreate reaches the
                        // cell-building phase, so this assignment comes before WaitCommand.
                        view_.jsonGvgRuleList = jsonGvgRuleList_;
                    }
                }
                phase++;
                break;
            case 1:
                WaitCommand(view_, view_.cmdCreate);
                phase++;
                break;
            case 2:
                Done();
                break;
            }
        }

        public override void cmdInput()
        {
            switch (phase) {
            case 0:
            {
                // Phase is reset here because case 100 jumps back with phase at 100; after the
                // increment below, the loop resumes at 1.
                phase = 0;
                inputResult_ = null;
                addCallback_();
                SimUIManager.BeginAcceptButtonPress();

                view_.ResetScroll();

                phase++;
            }
            break;
            
            // ユーザーの入力を待つ
            case 1:
            {
                // Once a manager result has been seen, it is kept for the rest of this round.
                if (inputResult_ == null) {
                    inputResult_ = SimUIManager.inputResult;
                }
                
                // ユーザーの入力を待つ
                if (buttonPress_ == ButtonPress.None && inputResult_ == null) {
                    return;
                }
                
                // Callbacks are removed before dispatch, so presses made while a tab change or the
                // close animation runs are not recorded; addCallback_ adds them again in the next
                // round.
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                
                if (inputResult_ != null) {
                    Done(inputResult_);
                    break;
                }

                switch (buttonPress_) {
                case ButtonPress.Tab:
                    SelfCommand(cmdTabChange, buttonNo_);
                    break;
                case ButtonPress.Ok:
                    SelfCommand(cmdDiaLogEnd, buttonNo_);
                    break;
                }

                // Case 100 is reached on the next call after the dispatched command has finished.
                phase = 100;
            }
            break;
            case 100:
            {
                var req = lastRequest;
                // cmdDiaLogEnd finishes with a Close result, which ends cmdInput here;
                // cmdTabChange finishes with no result, so the loop restarts and accepts the next
                // press.
                inputResult_ = (req == null) ? null : req.result as SimWindowInputResult;
                if (inputResult_ != null) {
                    Done(inputResult_);
                    break;
                }

                goto case 0;
            }
        }
        }

        // 表示
        public override void cmdShow()
        {
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        #endregion 必要実装部分

        #region Commands

        /// <summary>
        /// タブ切り替え
        /// </summary>
        void cmdTabChange()
        {
            switch (phase) {
            case 0:
                WaitCommand(view_, view_.cmdTabChange, args[0]);
                phase++;
                break;
            case 1:
                Done();
                break;
            }
        }

        /// <summary>
        /// ダイアログclose
        /// </summary>
        void cmdDiaLogEnd()
        {
            switch (phase) {
            case 0:
                {
                    // Phase 1 polls isPlaying, so the Close result is returned only after the
                    // reverse animation has finished.
                    SysUIUtil.PlayReverse(view_.bonusDialog.anime, string.Empty);
                }
                phase++;
                break;
            case 1:
                if (view_.bonusDialog.anime.isPlaying) return;
                inputResult_ = new SimWindowInputResult(){changeType = SimWindowChangeType.Close};
                Done(inputResult_);
                break;
            }
        }

        #endregion Commands

        #region Public

        override public void cmdRelease()
        {
            SimParamManager.jsonItemGet = null;
            base.cmdRelease();
        }

        #endregion Public

        #region Private

        void addCallback_()
        {
            // Clearing the recorded press here keeps the previous round's Tab or Ok from firing
            // again when the loop restarts.
            buttonPress_ = ButtonPress.None;
            buttonNo_ = 0;

            view_.bonusDialog.buttonOk.onPressOn += new System.Action<int>(OnPressOk);

            for (int i = 0; i < view_.bonusDialog.buttonTab.Length; i++)
            {
                // Every tab button shares one handler; the int that the button passes becomes
                // buttonNo_, which cmdTabChange forwards to the view as the tab index.
                view_.bonusDialog.buttonTab[i].button.onPressOn += new System.Action<int>(OnPressTab);
            }
        }

        void removeCallback_()
        {
            // Removing with a new delegate works because delegates over the same method and target
            // compare equal.
            view_.bonusDialog.buttonOk.onPressOn -= new System.Action<int>(OnPressOk);

            for (int i = 0; i < view_.bonusDialog.buttonTab.Length; i++)
            {
                view_.bonusDialog.buttonTab[i].button.onPressOn -= new System.Action<int>(OnPressTab);
            }
        }

        void OnPressTab(int buttonNo)
        {
            buttonPress_ = ButtonPress.Tab;
            buttonNo_ = buttonNo;
        }

        void OnPressOk(int buttonNo)
        {
            buttonPress_ = ButtonPress.Ok;
            buttonNo_ = buttonNo;
        }

        #endregion Private
    }
} // namespace Simulation
