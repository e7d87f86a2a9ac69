/*
 * Top soul menu window. On initialization it always requests fresh equipment data. It waits for
 * that data, updates badge data, then creates SimSoulView and disables any cell whose menu ID
 * appears in the home menu-limit list. Cell i is checked against menuId[i]. Input follows the same
 * phase machine as the other soul windows. Clicking the Soul_Delivery or Soul_Box cell sets a
 * result that moves on to the sell-select or soul box window with tab 0.
 */
using DRAROTEC;
namespace Simulation
{
    /// <summary>
    /// ソウル図鑑ウインドウ.
    /// </summary>
    public class SimSoulWindow : SimWindowBase
    {
        SimSoulView view_;

        SimWindowInputResult inputResult_ = null;
        DRAROTEC.SysCommandRequest cmdRequest_ = null;


        /// <summary>
        /// 装備データ取得エフェクト
        /// </summary>
        SimSeqHttpRequestGetEquipData equipData_ = null;

        /// <summary>
        /// ソウル関連のメニューのID.
        /// </summary>
        int[]   menuId = { 
                   9,
                   0,
               };

        /// <summary>
        /// コンストラクタ.
        /// </summary>
        public SimSoulWindow()
        {
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        public override SimViewBase OnInitialize()
        {
            // Sets the background type before the view is returned.
            bgType = SimBGType.BgEquip;

            // Unlike the select windows, the request is made even when equipment data is already
            // cached.
            equipData_ = new SimSeqHttpRequestGetEquipData();

            menuTitle = SysTextData.GetText("equip_soul_menu");

            view_ = new SimSoulView();
            return view_;
        }

        /// <summary>
        /// 作成開始.
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    {
                        if (equipData_ != null)
                        {
                            // Phase 0 repeats until the request is done, then stores the result
                            // globally for the windows opened from this menu.
                            if (!equipData_.request.isDone)
                                break;

                            SimParamManager.jsonEquipDatas = equipData_.jsonResult;
                            equipData_ = null;
                        }

                        // Badge data is updated before the view is created.
                        WaitSequence(new SimSeqUpdateBadgeData());
                        ++phase;
                    }
                    break;

                case 1:
                    // Creates the cells; phase 2 reads view_.cells.
                    WaitCommand(view_, view_.cmdCreate);
                    ++phase;
                    break;

                case 2:
                    if (view_ == null)
                    {
                        break;
                    }

                    // 個別制限.
                    for (int i = 0; i < view_.cells.Count; i++)
                    {
                        // Cell i is matched against menuId[i], so menuId needs an entry for every
                        // cell.
                        int menu = menuId[i];

                        foreach (SimJsonMenuLimitData data in SimParamManager.jsonHome.menuLimit)
                        {
                            if (menu == data.menuId)
                            {
                                // A match shows the inactive overlay, sets both labels to the
                                // release mission number and disables the button. If one menu ID
                                // matches several entries, the later entry's values overwrite the
                                // earlier ones.
                                view_.cells[i].inactive.SetActive(true);
                                view_.cells[i].labelInactive = data.releaseMissionNo;
                                view_.cells[i].labelInactiveSub = data.releaseMissionNo;
                                view_.cells[i].button.isEnable = false;
                            }
                        }
                    }
                    Done();
                    break;
            }
        }

        /// <summary>
        /// 入力開始.
        /// </summary>
        public override void cmdInput()
        {
            switch( phase)
            {
                case 0:
                    {
                        // Resets phase for the goto case 0 from phase 101, so the phase++ below
                        // gives 1.
                        phase = 0;
                        inputResult_ = null;
                        cmdRequest_ = null;

                        // コールバック登録.
                        addCallback_();
                        // 入力開始.
                        SimUIManager.BeginAcceptButtonPress();

                        phase++;
                    }
                    return;

                case 1:
                    if (cmdRequest_ != null)
                    {
                        // A pending command request moves to phase 100 in the same call.
                        phase = 100;
                        goto case 100;
                    }
                    break;

                case 100:
                    // コールバック解除.
                    removeCallback_();
                    // 入力終了.
                    SimUIManager.EndAcceptButtonPress();
                    // Callbacks are removed and button input ended before waiting on the request.
                    WaitRequest(cmdRequest_);
                    phase++;
                    return;

                case 101:
                    // A window result from the request ends input. Otherwise phase 0 registers
                    // callbacks again and restarts input.
                    inputResult_ = cmdRequest_.result as SimWindowInputResult;
                    if (inputResult_ != null)
                    {
                        Done(inputResult_);
                        return;
                    }
                    goto case 0;

                default:
                    return;
            }

            // 入力結果をチェック.
            if (inputResult_ == null)
            {
                // OnClickCell may have set inputResult_. Otherwise the window falls back to
                // SimUIManager's result, and keeps polling while both are null.
                inputResult_ = SimUIManager.inputResult;
                if (inputResult_ == null)
                    return;
            }

            // コールバック解除.
            removeCallback_();

            // 入力終了.
            SimUIManager.EndAcceptButtonPress();

            // 完了.
            Done(inputResult_);
        }

        /// <summary>
        /// ShowFrip.
        /// </summary>
        public override void cmdShow()
        {
            SimUIManager.ticker.Setup(10030);
            SelfCommand(base.cmdShow, args[0]);
            Done();
        }

        /// <summary>
        /// HideFrip.
        /// </summary>
        public override void cmdHide()
        {
            // Passes all arguments to the base hide step, then finishes.
            SelfCommand(base.cmdHide, args);
            Done();
        }

        /// <summary>
        /// コールバック登録.
        /// </summary>
        void addCallback_()
        {
            // One handler per cell; removeCallback_ removes the same ones before input ends.
            foreach (SimUICellText cell in view_.cells)
            {
                cell.button.onClick += OnClickCell;
            }
        }

        /// <summary>
        /// コールバック解除.
        /// </summary>
        void removeCallback_()
        {
            foreach (SimUICellText cell in view_.cells)
            {
                cell.button.onClick -= OnClickCell;
            }
        }

        /// <summary>
        /// buttonNo is the cell's SimSoulCelltype value. Any value not listed leaves inputResult_
        /// null, so input continues. Both listed cases use the Next change type and open the target
        /// window on tab 0.
        /// </summary>
        void OnClickCell( int buttonNo)
        {
            switch (buttonNo)
            {
                case (int)SimSoulCelltype.Soul_Delivery:
                    inputResult_ = new SimWindowInputResult {
                        changeType = SimWindowChangeType.Next,
                        nextWindow = new SimSoulSellSelectWindow(0),
                    };
                    break;
                case (int)SimSoulCelltype.Soul_Box:
                    inputResult_ = new SimWindowInputResult{
                        changeType = SimWindowChangeType.Next,
                        nextWindow = new SimSoulSelectWindow(/*type*/0),
                    };
                    break;
            }
        }
    }
}
