/*
 * Fetches the GvG quest list from the server when the window initializes, builds the select view
 * from it and waits for the player to pick a quest or cancel. cmdCreate stays in phase 0 until the
 * request finishes. It then either jumps to the guild home on one response code or starts a new
 * request on any other nonzero code. Each quest button opens a detail window for its index,
 * carrying this window's monster limit, and cancel closes the window. cmdInput can also wait on a
 * pending sub-request and adopt its window result.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimGvGQuestSelectWindow : SimWindowBase
    {
        SimJsonGvGQuestList jsonData_;
        /// <summary>
        /// Created in OnInitialize and set to null once a successful list has been stored.
        /// </summary>
        SimSeqHttpRequestGvGQuestList httpRequest_;

        SimGvGQuestSelectView view_;

        SimWindowInputResult inputResult_;
        /// <summary>
        /// When this is non-null, cmdInput waits on it instead of on button presses.
        /// </summary>
        SysCommandRequest subRequest_;

        /// <summary>
        /// Passed to every detail window opened from here; defaults to 0.
        /// </summary>
        int monsterLimit_;

        public SimGvGQuestSelectWindow(int monsterLimit = 0)
        {
            monsterLimit_ = monsterLimit;
        }

        public override SimViewBase OnInitialize()
        {
            httpRequest_ = new SimSeqHttpRequestGvGQuestList();

            view_ = new SimGvGQuestSelectView();
            
            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
            case 0:
                if (httpRequest_ != null)
                {
                    // GvGクエストリスト取得完了まで待つ
                    if (!httpRequest_.request.isDone) { return; }
                    jsonData_ = httpRequest_.jsonResult;
                    // A response code of 160004 replaces this window with the guild home at top
                    // level.
                    if (jsonData_.res == 160004)
                    {
                        Done(new SimWindowInputResult(){
                            changeType = SimWindowChangeType.Top,
                            nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, false)
                        });
                        return;
                    }else if(jsonData_.res != 0){
                        //エラー処理
                        httpRequest_ = new SimSeqHttpRequestGvGQuestList();
                        return;
                    }

                    // Clearing the request lets phase 0 go straight to building the view.
                    httpRequest_ = null;
                }

                WaitCommand(view_, view_.cmdCreate, jsonData_);
                phase++;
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
                subRequest_ = null;
                addCallback_();
                SimUIManager.BeginAcceptButtonPress();
                phase++;
                break;
            case 1:
                // A pending sub-request takes priority over button input.
                if (subRequest_ != null) { goto case 100; }
                if (inputResult_ == null)
                {
                    inputResult_ = SimUIManager.inputResult;
                    if (inputResult_ == null)
                        return;
                }
                {
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                }
                Done(inputResult_);
                break;
            case 100: // 次のウィンドウへ遷移
                phase = 100;
                // Handlers come off before the wait, so no press can overwrite the result while
                // the sub-request runs.
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                WaitRequest(subRequest_);
                phase++;
                break;
            case 101: // サブリクエスト完了
                // A sub-request that yields no window result restarts input from phase 0, which
                // registers the handlers again.
                inputResult_ = lastRequest.result as SimWindowInputResult;
                if (inputResult_ != null)
                {
                    Done(inputResult_);
                    break;
                }
                goto case 0;
            }
        }

        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10114);
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        void addCallback_()
        {
            view_.dialog.buttonCancel.onPressOn += OnPressCancel;
            for (int i = 0; i < view_.dialog.buttons.Length; ++i)
            {
                // Buttons are numbered by position, so OnPressButton receives the quest index.
                view_.dialog.buttons[i].buttonNo = i;
                view_.dialog.buttons[i].onPressOn += OnPressButton;
            }
        }
        void removeCallback_()
        {
            view_.dialog.buttonCancel.onPressOn -= OnPressCancel;
            for (int i = 0; i < view_.dialog.buttons.Length; ++i)
            {
                view_.dialog.buttons[i].onPressOn -= OnPressButton;
            }
        }

        void OnPressCancel(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult()
            {
                changeType = SimWindowChangeType.Close,
            };
        }
        void OnPressButton(int buttonNo)
        {
            // buttonNo becomes the detail window's index into jsonData_.quest, so the buttons must
            // line up with the order of the quest array.
            inputResult_ = new SimWindowInputResult()
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimGvGQuestDetailWindow(jsonData_, buttonNo,monsterLimit_),
            };
        }
    }
}
