/*
 * Shows the moncore menu and turns a cell press into the next window. OnInitialize always starts a
 * new equipment fetch, and cmdCreate stores the result globally, waits for a badge update and then
 * for the view to build. cmdInput hooks every cell's click, polls until a result appears and
 * unhooks before finishing.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimMoncoreWindow : SimWindowBase
    {
        public SimMoncoreWindow()
        {
        }

        SimMoncoreView view_;
        SimWindowInputResult inputResult_;
        SysCommandRequest cmdRequest_;

        /// <summary>
        /// Set by OnInitialize and cleared once phase 0 of cmdCreate sees the request done.
        /// </summary>
        SimSeqHttpRequestGetEquipData equipData_;

        public override SimViewBase OnInitialize()
        {
            bgType = SimBGType.BgEquip;

            // Unlike the select windows, the fetch is not skipped when data is cached, so each
            // entry into this menu refreshes jsonEquipDatas.
            equipData_			= new SimSeqHttpRequestGetEquipData();

            menuTitle			= SysTextData.GetText( "equip_moncore_menu" );
            view_= new SimMoncoreView();
            return view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    {
                        if ( equipData_ != null )
                        {
                            if (!equipData_.request.isDone)
                            {
                                return;
                            }
                            SimParamManager.jsonEquipDatas = equipData_.jsonResult;
                            equipData_ = null;
                        }

                        // The badge update runs after the equipment data is stored and before the
                        // view is built.
                        WaitSequence(new SimSeqUpdateBadgeData());
                        phase++;
                    }
                    break;
                case 1:
                    {
                        WaitCommand(view_, view_.cmdCreate);
                        phase++;
                    }
                    break;
                case 2:
                    {
                        // Returns each tick until view_ is set.
                        if (null == view_)
                        {
                            return;
                        }
                        Done(null);
                    }
                    break;
            }
        }

        /// <summary>
        /// Phase 1 ends input with a result from OnClickCell or SimUIManager, polling while there
        /// is none. Only a non-null cmdRequest_ leads to phases 100 and 101, which wait on it and
        /// restart at phase 0 when it yields no window result.
        /// </summary>
        public override void cmdInput()
        {
            switch( phase )
            {
                case 0:
                    {
                        phase = 0;
                        inputResult_ = null;
                        cmdRequest_ = null;

                        addCallback_();

                        SimUIManager.BeginAcceptButtonPress();
                        phase++;
                    }
                    break;
                case 1:
                    {
                        if (cmdRequest_ == null)
                        {
                            if (inputResult_ == null)
                            {
                                inputResult_ = SimUIManager.inputResult;
                                if (inputResult_ == null)
                                {
                                    return;
                                }
                            }
                            removeCallback_();
                            SimUIManager.EndAcceptButtonPress();
                            Done(inputResult_);
                            break;
                        }
                    }
                    goto case 100;
                case 100:
                    {
                        phase = 100;
                        removeCallback_();

                        SimUIManager.EndAcceptButtonPress();

                        WaitRequest(cmdRequest_);
                        phase++;
                    }
                    break;
                case 101:
                    {
                        inputResult_ = cmdRequest_.result as SimWindowInputResult;

                        if (inputResult_ != null)
                        {
                            Done(inputResult_);
                        }
                        else
                        {
                            goto case 0;
                        }
                    }
                    break;
            }
        }

        public override void cmdShow()
        {
            // The ticker text is set on every show, before the base show runs.
            SimUIManager.ticker.Setup( TickerDef.EQUIP_STRENGTH );

            SelfCommand(base.cmdShow, args[0]);
            Done(null);
        }

        public override void cmdHide()
        {
            SelfCommand(base.cmdHide, args);
            Done(null);
        }

        /// <summary>
        /// Hooks every cell the view built; removeCallback_ runs before each Done or wait, so phase
        /// 0 can hook them again without doubling.
        /// </summary>
        void addCallback_()
        {
            foreach (SimUICellText cell in view_.cells)
            {
                cell.button.onClick += OnClickCell;
            }
        }

        void removeCallback_()
        {
            foreach (SimUICellText cell in view_.cells)
            {
                cell.button.onClick -= OnClickCell;
            }
        }

        /// <summary>
        /// buttonNo is the cell type index set by SimMoncoreView. Gem box opens gem selection in
        /// grind mode, strength opens the strengthen list on tab 0, and equip opens gear equipping;
        /// any other value leaves inputResult_ unchanged.
        /// </summary>
        void OnClickCell(int buttonNo)
        {
            switch ((SimMoncoreCelltype)buttonNo)
            {
                case SimMoncoreCelltype.Gem_Box:
                    {
                        inputResult_ = new SimWindowInputResult()
                        {
                            changeType = SimWindowChangeType.Next,
                            nextWindow = new SimMoncoreGemSelectWindow( 0, null, (int)SimSelectType.GemGrind )
                        };
                    }
                    break;
                case SimMoncoreCelltype.Moncore_Strength:
                    {
                        inputResult_ = new SimWindowInputResult()
                        {
                            changeType = SimWindowChangeType.Next,
                            nextWindow = new SimStrengthMoncoreSelectWindow(0)
                        };
                    }
                    break;
                case SimMoncoreCelltype.Moncore_Equip:
                    {
                        inputResult_ = new SimWindowInputResult()
                        {
                            changeType = SimWindowChangeType.Next,
                            nextWindow = new SimEquipGearWindow(null)
                        };
                    }
                    break;
            }
        }
    }
}
