/*
 * Lists gear for moncore strengthening and opens the strengthen window for the gear picked. The
 * flow matches the equip select window: an equipment fetch only when nothing is cached, a view
 * build, a sort with the remembered settings, then an input loop that polls the callbacks and
 * hands off to the sort dialog when one opens. Icons already at their moncore level cap are
 * dimmed. cmdRelease clears the gear's new flags and reports them in one request.
 */
using UnityEngine;
using DRAROTEC;
using System;

namespace Simulation
{
    public class SimStrengthMoncoreSelectWindow : SimWindowBase
    {
        SimMoncoreSelectViewFast view_;
        SimWindowInputResult inputResult_;
        SimSeqSortDialog sortDialog_;
        SimSortInfo sortInfo_;
        int selectedTab_;

        /// <summary>
        /// Pending fetch; only set when jsonEquipDatas is null, and cleared once phase 0 of
        /// cmdCreate stores the result.
        /// </summary>
        SimSeqHttpRequestGetEquipData _equipData;

        public SimStrengthMoncoreSelectWindow(int type)
        {
            selectedTab_ = type;
        }

        public override SimViewBase OnInitialize()
        {
            // Settings are remembered under their own occasion, apart from the equip select
            // screen, and the constructor's tab overwrites the saved tab.
            sortInfo_ = SimSortMemorize.Load(SimSortOccasion.StrengthGearSelect);
            sortInfo_.selectedTab = selectedTab_;
            menuTitle = SysTextData.GetText("equip_moncore_strength_select");
            
            if (SimParamManager.jsonEquipDatas == null)
            {
                _equipData = new SimSeqHttpRequestGetEquipData();
            }
            
            view_	= new SimMoncoreSelectViewFast(null, 99, SimMoncoreSelectViewParam.None);
            return view_;
        }

        public override void cmdCreate()
        {
            switch(phase)
            {
                case 0:
                    {
                        if ( _equipData != null )
                        {
                            if (!_equipData.request.isDone)
                            {
                                return;
                            }
                            SimParamManager.jsonEquipDatas	= _equipData.jsonResult;
                            _equipData						= null;
                        }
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
                        // The dimming hook is attached before the first sort; every Sort call in
                        // this window passes true as its third argument.
                        view_.onSetupIcon						+= onSetupIcon_;
                        view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_ , true );
                        Done(null);
                    }
                    break;
            }
        }

        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    {
                        phase = 0;
                        inputResult_ = null;
                        sortDialog_ = null;

                        addCallback_();

                        SimUIManager.BeginAcceptButtonPress();
                        phase++;
                    }
                    break;
                case 1:
                    {
                        // On each tick with no sort dialog, a result from an icon callback or
                        // SimUIManager ends input and none means return and poll again; a pending
                        // dialog falls through to phase 100.
                        if (sortDialog_ == null)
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
                        // Phase is set here because this case is also reached by falling through
                        // from phase 1; callbacks come off while the dialog runs.
                        phase = 100;
                        removeCallback_();

                        SimUIManager.EndAcceptButtonPress();

                        WaitSequence(sortDialog_);
                        phase++;
                    }
                    break;
                case 101:
                    {
                        // A non-null dialog result ends input; null sends input back to phase 0,
                        // which clears state and hooks the callbacks again.
                        inputResult_ = lastRequest.result as SimWindowInputResult;
                        DestroySortDialog();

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
            SimWindowChangeType changeType = (SimWindowChangeType)args[0];
            // A Bookmark return re-sorts as well as a Back return, so the list reflects the shared
            // gear data again.
            if (changeType == SimWindowChangeType.Back || changeType == SimWindowChangeType.Bookmark )
            {
                view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_ , true );
            }

            SimUIManager.ticker.Setup( TickerDef.EQUIP_MONCORE_STRENGTH_SELECT );

            SelfCommand(base.cmdShow, args[0]);
            Done( null );
        }

        /// <summary>
        /// Every gear's new flag is cleared locally, and one server request is sent only if any
        /// flag was set.
        /// </summary>
        public override void cmdRelease()
        {
            SimSeqHttpRequestGearIsNewOff request = null;
            bool isNew = false;
            foreach (SimJsonGearData data in SimParamManager.jsonEquipDatas.gear)
            {
                if (data.isNew == true)
                {
                    isNew = true;
                    data.isNew = false;
                }
            }

            if (isNew == true)
            {
                request = new SimSeqHttpRequestGearIsNewOff();
            }

            if (request != null)
            {
                WaitSequence(request);
            }
            DestroySortDialog();
            Done( null );
        }

        /// <summary>
        /// Dims an icon once its moncore level reaches the cap from
        /// SimGearLevelUtil.getLimitMoncoreLevelMax: level 10 with a cap of 10 is dimmed, level 9
        /// is not.
        /// </summary>
        private void onSetupIcon_( int num, SimUICommonIcon icon )
        {
            SimJsonGearData gearData		= icon.gearIcon.gearData;
            SimJsonGearBaseData gearBaseData= icon.gearIcon.gearBaseData;

            if( gearData.moncoreLevel >= SimGearLevelUtil.getLimitMoncoreLevelMax( gearData ) )
            {
                icon.gearIcon.button.isDim = true;
            }
        }

        /// <summary>
        /// Paired with removeCallback_, which cmdInput runs before Done or before waiting on the
        /// dialog.
        /// </summary>
        void addCallback_()
        {
            view_.buttonSort.button.onPressOn		+= OnPressSortButton;
            view_.iconGallery.onClickWithoutDim		+= OnPressIcon;
            view_.iconGallery.onLongTap				+= OnLongPressIcon;
            foreach( SimUIEquipTabIcon tabButton in view_.tabGear.tabButton ) {
                tabButton.button.onPressOn	+= OnPressTab;
            }
        }

        void removeCallback_()
        {
            view_.buttonSort.button.onPressOn		-= OnPressSortButton;
            view_.iconGallery.onClickWithoutDim		-= OnPressIcon;
            view_.iconGallery.onLongTap				-= OnLongPressIcon;
            foreach( SimUIEquipTabIcon tabButton in view_.tabGear.tabButton ) {
                tabButton.button.onPressOn	-= OnPressTab;
            }
        }

        void OnPressSortButton( int buttonNo )
        {
            CreateSortDialog();
        }

        /// <summary>
        /// Only one dialog at a time; cmdInput detects it through sortDialog_ and waits on it as a
        /// sequence.
        /// </summary>
        void CreateSortDialog()
        {
            if (sortDialog_ != null)
            {
                return;
            }

            sortDialog_				= new SimSeqSortDialog(sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum);
            sortDialog_.OnSortInfoChange		+= onSortInfoChange_;
            view_.OnIconGalleryNumChange		+= sortDialog_.SetIconGalleryNum;
        }

        /// <summary>
        /// Does nothing without a dialog; otherwise unhooks both events and drops the reference.
        /// </summary>
        void DestroySortDialog()
        {
            if (sortDialog_ == null)
            {
                return;
            }
            sortDialog_.OnSortInfoChange			-= onSortInfoChange_;
            view_.OnIconGalleryNumChange		-= sortDialog_.SetIconGalleryNum;
            sortDialog_ = null;
        }

        /// <summary>
        /// Keeps the dialog's settings as the current ones and re-sorts the gallery at once.
        /// </summary>
        void onSortInfoChange_( SimSortInfo sortInfo )
        {
            sortInfo_									= sortInfo;

            view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_, true );
        }

        /// <summary>
        /// buttonNo indexes jsonEquipDatas.gear and numbers past its end are ignored; a valid press
        /// opens SimStrengthMoncoreWindow for that gear with true as the second argument.
        /// </summary>
        void OnPressIcon( int buttonNo )
        {
            if( SimParamManager.jsonEquipDatas.gear.Length <= buttonNo ) {
                return ;
            }

            if ( ( SimParamManager.jsonEquipDatas.gear[ buttonNo ] ) != null ) {
                inputResult_ = new SimWindowInputResult()
                {
                    changeType = SimWindowChangeType.Next,
                    nextWindow = new SimStrengthMoncoreWindow( SimParamManager.jsonEquipDatas.gear[ buttonNo ], true )
                };
            }
        }

        /// <summary>
        /// The detail view takes the weapon id from the first hunter of deck 0 but the gender from
        /// the player's hunter; unlike the equip select window there is no tutorial check.
        /// </summary>
        void OnLongPressIcon( int buttonNo )
        {
            if( SimParamManager.jsonEquipDatas.gear.Length <= buttonNo ) {
                return ;
            }

            inputResult_ = new SimWindowInputResult()
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimGearDetailWindow( SimParamManager.jsonEquipDatas.gear[ buttonNo ], SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id, SimParamManager.jsonPlayerData.hunter.gender, SimParamManager.jsonEquipDatas.gear[ buttonNo ].uniqueId, false, -1 )
            };
        }

        /// <summary>
        /// Only the tab filter changes; numbers outside 0 to 4 return without re-sorting.
        /// </summary>
        void OnPressTab( int buttonNo ) {
            switch( buttonNo ) {
                case 0:
                    sortInfo_.selectedTab	= (int)SimEquipTabType.All;
                    break;
                case 1:
                    sortInfo_.selectedTab	= (int)SimEquipTabType.Weapon;
                    break;
                case 2:
                    sortInfo_.selectedTab	= (int)SimEquipTabType.Fhelmet;
                    break;
                case 3:
                    sortInfo_.selectedTab	= (int)SimEquipTabType.Body;
                    break;
                case 4:
                    sortInfo_.selectedTab	= (int)SimEquipTabType.Hand;
                    break;
                default:
                    return;
            }
            
            view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_ , true);
        }
    }
}
