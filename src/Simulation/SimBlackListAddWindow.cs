/*
 * Shows the blacklist add menu and turns a press on one of its cells into a move to the next
 * window. cmdCreate waits for the view to build its cells. cmdInput then registers the onPressOn
 * handlers, turns on button acceptance and waits. OnClickCell maps the pressed button number back
 * to SimBlackListAddCellType. Friend opens SimBlackListAddFriendWindow and Helper opens
 * SimBlackListAddHelperWindow, and cmdInput completes with that result on its next call.
 */
using DRAROTEC;

namespace Simulation
{
    public class SimBlackListAddWindow : SimWindowBase
    {
        SimBlackListAddView view_;
        SimWindowInputResult inputResult_;
        SysCommandRequest cmdRequest_;
        public override SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText("blacklist_top_add");

            view_ = new SimBlackListAddView();
            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // The view's cells must exist before cmdInput registers handlers on them, so
                    // creation waits here.
                    WaitCommand(view_, view_.cmdCreate);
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
                    cmdRequest_ = null;

                    // Handlers and button acceptance go on together here, and each exit from phase
                    // 1 turns both off.
                    addCallback_();
                    SimUIManager.BeginAcceptButtonPress();

                    phase++;
                    break;

                case 1: // ボタンクリック待ち
                    // A pending request is handled first. Without one, the window completes with
                    // the handler's result or the UI manager's result, and stays in phase 1 while
                    // both are null.
                    if (cmdRequest_ == null)
                    {
                        if (inputResult_ == null)
                        {
                            inputResult_ = SimUIManager.inputResult;
                            if (inputResult_ == null) { break; }
                        }

                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();

                        Done(inputResult_);
                        break;
                    }
                    // 100 plus the increment gives 101, where the awaited request's result is
                    // read.
                    phase = 100;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                            
                    WaitRequest(cmdRequest_);
                    phase++;
                    break;

                case 100: // debug
                    phase = 100;
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                            
                    WaitRequest(cmdRequest_);
                    phase++;
                    break;

                case 101: // 確認ダイアログ待ち
                    // Completes only if the request's result is a SimWindowInputResult. Otherwise
                    // it goes back to phase 0, which clears the fields and re-registers the
                    // handlers.
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                    }
                    else
                    {
                        phase = 0;
                    }
                    break;
            }
        }

        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10103); 
            // Calls the base show with the first window argument and then completes.
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        /// <summary>
        /// Each call adds one subscription per cell, so removeCallback_ has to run before the next
        /// call.
        /// </summary>
        void addCallback_()
        {
            foreach (SimUICellText cell in view_.cells)
            {
                cell.button.onPressOn += OnClickCell;
            }
        }

        void removeCallback_()
        {

            foreach (SimUICellText cell in view_.cells)
            {
                cell.button.onPressOn -= OnClickCell;
            }
        }

        void OnClickCell(int buttonNo)
        {
            // The view set each buttonNo to the cell's enum index, so this cast recovers the cell
            // type.
            SimBlackListAddCellType cellType = (SimBlackListAddCellType)buttonNo;

            // Only Friend and Helper set a result. Any other value leaves inputResult_ null, and
            // phase 1 keeps waiting.
            switch (cellType)
            {
                case SimBlackListAddCellType.Friend:
                    inputResult_ = new SimWindowInputResult{
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimBlackListAddFriendWindow(),
                    };
                    break;

                case SimBlackListAddCellType.Helper:
                    inputResult_ = new SimWindowInputResult{
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimBlackListAddHelperWindow(),
                    };
                    break;
            }
        }
    }
}
