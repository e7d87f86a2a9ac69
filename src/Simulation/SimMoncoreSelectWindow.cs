/*
 * Lets the player pick a gear piece for one hunter slot of a deck, then hands off to the gear
 * change window. The constructor records the gear the slot currently wears. OnInitialize starts an
 * equipment fetch only when none is cached, and cmdCreate waits for it before building and sorting
 * the icon gallery. cmdInput hooks the view's callbacks and polls until a callback or the UI
 * manager supplies a result, detouring through the sort dialog when one is open. Tutorial step 8
 * and a quest with locked gear each change how icons are set up, and cmdRelease clears the gear's
 * new flags and reports that to the server.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimMoncoreSelectWindow : SimWindowBase
    {
        /// <summary>
        /// Panel depth given to the gallery's scroll view when an icon opens the change window;
        /// phase 0 of cmdInput sets the depth back to the view panel's depth.
        /// </summary>
        const int DEPTH_BACK = -100;

        SimMoncoreSelectViewFast view_;
        SimWindowInputResult inputResult_;
        SimSeqSortDialog sortDialog_;
        SimSortInfo sortInfo_;
        int selectedTab_;
        /// <summary>
        /// Gear the edited slot currently wears; passed to SimEquipGearChangeWindow together with
        /// the chosen gear, and replaced by the constructor and OnPressTab.
        /// </summary>
        SimJsonGearData equipGearData_;

        /// <summary>
        /// Pending equipment fetch; only set when SimParamManager held no equipment data, and
        /// cleared once phase 0 of cmdCreate stores the result.
        /// </summary>
        SimSeqHttpRequestGetEquipData equipData_;

        int deckId_;
        int hunterId_;
        /// <summary>
        /// Optional quest context; when set, gear named in its lockGear is labelled and dimmed by
        /// onSetupIconLock.
        /// </summary>
        SimJsonQuestData questData_;

        /// <summary>
        /// type is a SimEquipTabType value, and deckId and hunterId index jsonDeckDatas and its
        /// hunterData, so they must be in range. A type other than the four gear slots leaves
        /// equipGearData_ null.
        /// </summary>
        public SimMoncoreSelectWindow(int type, int deckId, int hunterId, SimJsonQuestData questData = null)
        {
            selectedTab_ = type;
            deckId_ = deckId;
            hunterId_ = hunterId;
            questData_ = questData;
            switch (selectedTab_)
            {
                case (int)SimEquipTabType.Weapon:
                    {
                        equipGearData_ = SimParamManager.jsonDeckDatas[deckId].hunterData[hunterId].weapon;
                    }
                    break;
                case (int)SimEquipTabType.Fhelmet:
                    {
                        equipGearData_ = SimParamManager.jsonDeckDatas[deckId].hunterData[hunterId].helmet;
                    }
                    break;
                case (int)SimEquipTabType.Body:
                    {
                        equipGearData_ = SimParamManager.jsonDeckDatas[deckId].hunterData[hunterId].armor;
                    }
                    break;
                case (int)SimEquipTabType.Hand:
                    {
                        equipGearData_ = SimParamManager.jsonDeckDatas[deckId].hunterData[hunterId].gauntlet;
                    }
                    break;
            }
        }

        public override SimViewBase OnInitialize()
        {
            // The tab passed to the constructor overwrites the saved tab, so the gallery opens on
            // the requested slot.
            sortInfo_ = SimSortMemorize.Load(SimSortOccasion.EquipGearSelect);
            sortInfo_.selectedTab = selectedTab_;
            menuTitle = SysTextData.GetText("equip_gear_select");
        
            if (SimParamManager.jsonEquipDatas == null)
            {
                equipData_ = new SimSeqHttpRequestGetEquipData();
            }

            view_ = new SimMoncoreSelectViewFast(SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_], deckId_, SimMoncoreSelectViewParam.None);
            return view_;
        }

        /// <summary>
        /// Runs over several ticks: phase 0 returns early while the equipment fetch is unfinished,
        /// phase 1 waits for the view to build, and phase 2 sorts the gear into the gallery and
        /// applies tutorial limits.
        /// </summary>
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
                            // The result becomes the shared cache, so
                            // SimStrengthMoncoreSelectWindow and later opens of this window skip
                            // their own fetch.
                            SimParamManager.jsonEquipDatas = equipData_.jsonResult;
                            equipData_ = null;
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
                        // Both icon hooks are attached before the first Sort call; in tutorial
                        // step 8 every icon except the tutorial gear has its button disabled.
                        if( SimParamManager.jsonLoginData.nextTutorialId == 8 )
                        {
                            view_.onSetupIcon += onSetupIconTutorial_;
                        }

                        if (questData_ != null)
                        {
                            view_.onSetupIcon += onSetupIconLock;
                        }

                        view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_);

                        if( SimParamManager.jsonLoginData.nextTutorialId == 8 )
                        {
                            // With the sort button disabled the player cannot open the sort dialog
                            // during this tutorial step.
                            view_.buttonSort.button.isEnable = false;

                            // The icon is looked up by the tutorial gear's position in
                            // jsonEquipDatas.gear; checkGearNo gives 0 when that id is absent, so
                            // the first index is used then.
                            SimUICommonIcon icon = view_.iconGallery.FindIcon(checkGearNo(SimParamManager.jsonEquipDatas.tutorialGearUniqueId));

                            if( icon != null )
                            {
                                var iconTransform = icon.transform;
                                
                                // The arrow is anchored 240 units below the icon: an icon at local
                                // (100, 50) gives an anchor of (100, -190).
                                var anchorPos = new Vector2( iconTransform.localPosition.x, -240 + iconTransform.localPosition.y );

                                WaitCommand(
                                    SimUIManager.tutorialArrow,
                                    SimUIManager.tutorialArrow.cmdCreate,
                                    SysUIAnchorType.Top,
                                    anchorPos );
                            }

                            // Tab buttons 2 to 4, the helmet, body and hand tabs in OnPressTab's
                            // mapping, get the Dark setup in this step.
                            view_.tabGear.tabButton[ 2 ].Setup( SimEquipTabType.Dark );
                            view_.tabGear.tabButton[ 3 ].Setup( SimEquipTabType.Dark );
                            view_.tabGear.tabButton[ 4 ].Setup( SimEquipTabType.Dark );
                        }
                        Done( null );
                    }
                    break;
            }
        }

        /// <summary>
        /// Linear search for the index of the gear with this uniqueId; returns 0 when nothing
        /// matches, including for an empty array.
        /// </summary>
        int checkGearNo( long uniqueId )
        {
            for( int i=0; i<SimParamManager.jsonEquipDatas.gear.Length; i++ )
            {
                if( SimParamManager.jsonEquipDatas.gear[i].uniqueId == uniqueId )
                {
                    return i;
                }
            }
            return 0;
        }

        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    {
                        // Phase 0 is also the target of the jump from phase 101, so it clears the
                        // last result and dialog before hooking the callbacks again.
                        phase = 0;
                        inputResult_ = null;
                        sortDialog_ = null;

                        // Puts the scroll view's depth back to its panel's depth, undoing any
                        // DEPTH_BACK set by OnPressIcon.
                        view_.iconGallery.simScrollView.scrollView.panel.depth = SysUIPanelManager.GetPanel(view_.panelId).panel.depth;

                        addCallback_();

                        SimUIManager.BeginAcceptButtonPress();

                        phase++;
                    }
                    break;
                case 1:
                    {
                        // On each tick with no sort dialog, a result from an icon callback, or
                        // else from SimUIManager, ends input; with neither, the method returns and
                        // polls again. A non-null sortDialog_ falls through to phase 100.
                        if (sortDialog_ == null)
                        {
                            if (inputResult_ == null)
                            {
                                inputResult_ = SimUIManager.inputResult;
                                if (inputResult_ == null)
                                {
                                    return;
                                }
                                // Only a result taken from SimUIManager is checked here: a Top
                                // change stores the current deck and, when nextTutorialId is 0,
                                // sends every deck's equipment to the server.
                                if (inputResult_.changeType == SimWindowChangeType.Top)
                                {
                                    changePlayerHunterRequest();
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
                        // from phase 1. Callbacks come off while the dialog runs, so gallery
                        // presses cannot set a result beneath it.
                        phase = 100;
                        removeCallback_();
                        SimUIManager.EndAcceptButtonPress();
                        WaitSequence(sortDialog_);
                        phase++;
                    }
                    break;
                case 101:
                    {
                        // A non-null dialog result ends input; null sends input back to phase 0
                        // with the callbacks hooked again.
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
            // args[0] holds the change type; on a Back return the gallery is sorted again from the
            // shared gear data.
            SimWindowChangeType changeType = (SimWindowChangeType)args[0];
            if (changeType == SimWindowChangeType.Back)
            {
                view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_);
            }
            SimUIManager.ticker.Setup(TickerDef.EQUIP_GEAR_CHANGE_SELECT);

            SelfCommand(base.cmdShow, args[0]);
            Done(null);
        }

        /// <summary>
        /// Clears every gear's new flag locally and sends one SimSeqHttpRequestGearIsNewOff only if
        /// at least one flag was set. The sort dialog is detached afterwards.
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
            Done(null);
        }

        /// <summary>
        /// Paired with removeCallback_: cmdInput adds in phase 0 and removes before Done or before
        /// waiting on the dialog, so handlers are not added twice when phase 0 runs again.
        /// </summary>
        void addCallback_()
        {
            view_.buttonSort.button.onPressOn += OnPressSortButton;
            view_.iconGallery.onClickWithoutDim += OnPressIcon;
            view_.iconGallery.onLongTap += OnLongPressIcon;
            foreach( SimUIEquipTabIcon tabButton in view_.tabGear.tabButton ) {
                tabButton.button.onPressOn	+= OnPressTab;
            }
        }

        void removeCallback_()
        {
            view_.buttonSort.button.onPressOn -= OnPressSortButton;
            view_.iconGallery.onClickWithoutDim -= OnPressIcon;
            view_.iconGallery.onLongTap -= OnLongPressIcon;
            foreach( SimUIEquipTabIcon tabButton in view_.tabGear.tabButton ) {
                tabButton.button.onPressOn	-= OnPressTab;
            }
        }

        /// <summary>
        /// Tabs 0 to 4 map to All, Weapon, Helmet, Body and Hand, and other numbers do nothing.
        /// Each tab also sets equipGearData_ to that slot's worn gear, with All using the weapon,
        /// then re-sorts.
        /// </summary>
        void OnPressTab( int buttonNo ) {
            switch( buttonNo ) {
                case 0:
                    sortInfo_.selectedTab	= (int)SimEquipTabType.All;
                    equipGearData_			= SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon;
                    break;
                case 1:
                    sortInfo_.selectedTab	= (int)SimEquipTabType.Weapon;
                    equipGearData_			= SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon;
                    break;
                case 2:
                    sortInfo_.selectedTab	= (int)SimEquipTabType.Fhelmet;
                    equipGearData_			= SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet;
                    break;
                case 3:
                    sortInfo_.selectedTab	= (int)SimEquipTabType.Body;
                    equipGearData_			= SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor;
                    break;
                case 4:
                    sortInfo_.selectedTab	= (int)SimEquipTabType.Hand;
                    equipGearData_			= SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet;
                    break;
                default:
                    return;
            }
            
            view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_ );
        }
        
        void OnPressSortButton( int buttonNo )
        {
            CreateSortDialog();
        }

        /// <summary>
        /// At most one dialog exists, so a press while one is pending does nothing. The dialog
        /// follows the gallery's icon count through OnIconGalleryNumChange and reports sort changes
        /// through onSortInfoChange_; cmdInput notices it through sortDialog_.
        /// </summary>
        void CreateSortDialog()
        {
            if (sortDialog_ != null)
            {
                return;
            }

            sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum);
            sortDialog_.OnSortInfoChange += onSortInfoChange_;
            view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
        }

        /// <summary>
        /// Does nothing when no dialog exists; otherwise unhooks both events before dropping the
        /// reference.
        /// </summary>
        void DestroySortDialog()
        {
            if (sortDialog_ == null)
            {
                return;
            }
            sortDialog_.OnSortInfoChange -= onSortInfoChange_;
            view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
            sortDialog_ = null;
        }

        void onSortInfoChange_( SimSortInfo sortInfo )
        {
            sortInfo_ = sortInfo;

            view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_);
        }

        /// <summary>
        /// buttonNo indexes jsonEquipDatas.gear, and numbers past its end are ignored. A valid
        /// press pushes the scroll panel back to DEPTH_BACK and prepares an Open result for the
        /// change window with the worn and chosen gear.
        /// </summary>
        void OnPressIcon( int buttonNo )
        {
            if( SimParamManager.jsonEquipDatas.gear.Length <= buttonNo ) {
                return ;
            }

            if( view_.iconGallery == null ) {
                return ;
            }

            if( ( SimParamManager.jsonEquipDatas.gear[ buttonNo ] ) != null )
            {
                view_.iconGallery.simScrollView.scrollView.panel.depth = DEPTH_BACK;

                inputResult_ = new SimWindowInputResult()
                {
                    changeType = SimWindowChangeType.Open,
                    nextWindow = new SimEquipGearChangeWindow( equipGearData_, SimParamManager.jsonEquipDatas.gear[ buttonNo ], deckId_, hunterId_ ),
                };
            }

            // A shown tutorial arrow is destroyed on any press that passes the checks above.
            if( SimUIManager.tutorialArrow != null )
            {
                WaitCommand( SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy );
            }
        }

        /// <summary>
        /// Opens the detail view with the hunter's weapon id and gender; ignored for numbers past
        /// the array end and while any tutorial step is pending (nextTutorialId above 0).
        /// </summary>
        void OnLongPressIcon( int buttonNo )
        {
            if( SimParamManager.jsonEquipDatas.gear.Length <= buttonNo ) {
                return ;
            }

            if( SimParamManager.jsonLoginData.nextTutorialId > 0 )
            {
                return;
            }

            inputResult_ = new SimWindowInputResult()
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimGearDetailWindow(
                                                        SimParamManager.jsonEquipDatas.gear[ buttonNo ],
                                                        SimParamManager.jsonDeckDatas[ deckId_ ].hunterData[ hunterId_ ].weapon.id,
                                                        SimParamManager.jsonDeckDatas[ deckId_ ].hunterData[ hunterId_ ].gender,
                                                        SimParamManager.jsonEquipDatas.gear[ buttonNo ].uniqueId, false, -1 )
            };
        }

        /// <summary>
        /// deckNo is 1-based (deckId_ 0 gives 1), and the player's hunter becomes the deck's first
        /// hunter whichever hunter was edited.
        /// </summary>
        void changePlayerHunter()
        {
            SimParamManager.jsonHome.userParam.deckNo           = deckId_ + 1;
            SimParamManager.jsonPlayerData.hunter               = SimParamManager.jsonDeckDatas[ deckId_ ].hunterData[ 0 ];
        }

        /// <summary>
        /// The local deck change always happens, but the server request is only built when
        /// nextTutorialId is 0.
        /// </summary>
        void changePlayerHunterRequest()
        {
            changePlayerHunter();

            if (SimParamManager.jsonLoginData.nextTutorialId == 0)
            {
                // Flat comma-separated text: per deck its 1-based number, then per hunter its
                // gender, four gear ids, npcAiType, the core count and that many rows of four core
                // ids, with 0 for a missing one. Deck 1 with one hunter of gender 1, gear 10 to
                // 13, npcAiType 0, weapon cores 5 and 6 and helmet core 7 gives
                // 1,1,10,11,12,13,0,2,5,7,0,0,6,0,0,0, with a trailing comma.
                string equipment = string.Empty;
                for(int i=0;i<SimParamManager.jsonDeckDatas.Length;i++)
                {
                    equipment += (i + 1).ToString() + ",";

                    foreach(SimJsonHunterData data in SimParamManager.jsonDeckDatas[ i ].hunterData)
                    {
                        equipment += data.gender.ToString() + ",";

                        equipment += data.weapon.uniqueId.ToString() + ",";
                        equipment += data.helmet.uniqueId.ToString() + ",";
                        equipment += data.armor.uniqueId.ToString() + ",";
                        equipment += data.gauntlet.uniqueId.ToString() + ",";

                        equipment += data.npcAiType.ToString() + ",";

                        // The count written here is the largest of the four core arrays, and the
                        // loop below runs over that same count.
                        int coreMax = SimParamManager.Max(new int[]
                        {
                            data.moncoreWeapon.Length,
                            data.moncoreHelmet.Length,
                            data.moncoreArmor.Length,
                            data.moncoreGauntlet.Length
                        });
                        equipment += coreMax.ToString() + ",";

                        for(int j=0;j<coreMax;j++)
                        {
                            equipment += data.moncoreWeapon.Length > j ? data.moncoreWeapon[ j ].uniqueId.ToString() + "," : "0,";
                            equipment += data.moncoreHelmet.Length > j ? data.moncoreHelmet[ j ].uniqueId.ToString() + "," : "0,";
                            equipment += data.moncoreArmor.Length > j ? data.moncoreArmor[ j ].uniqueId.ToString() + "," : "0,";
                            equipment += data.moncoreGauntlet.Length > j ? data.moncoreGauntlet[ j ].uniqueId.ToString() + "," : "0,";
                        }
                    }
                }

                SimSeqHttpRequestChangeEquip request = new SimSeqHttpRequestChangeEquip()
                {
                    equip = equipment,
                    deckNo = SimParamManager.jsonHome.userParam.deckNo
                };

                // Each deck name goes in its own deckName field, prefixed with the 1-based deck
                // number and a comma.
                for(int i=0;i<SimParamManager.jsonDeckDatas.Length;i++)
                {
                    request.AddField("deckName", (i + 1).ToString() + "," + SimParamManager.jsonDeckDatas[i].name);
                }

                WaitSequence(request);
            }
        }

        /// <summary>
        /// Attached only in tutorial step 8: any icon whose gear is not the tutorial gear has its
        /// button disabled, leaving that one piece selectable.
        /// </summary>
        void onSetupIconTutorial_(int num, SimUICommonIcon icon)
        {
            SimJsonGearData data = icon.gearIcon.gearData;
            
            if( data.uniqueId != SimParamManager.jsonEquipDatas.tutorialGearUniqueId )
            {
                icon.gearIcon.button.isEnable = false;
            }
        }

        /// <summary>
        /// Attached only when questData_ is set. Gear for which the lookup in questData_.lockGear
        /// returns nonzero gets the lock label and is dimmed; other gear gets an empty label,
        /// replacing any earlier text.
        /// </summary>
        void onSetupIconLock(int num, SimUICommonIcon icon)
        {
            SimJsonGearData gear = icon.gearIcon.gearData;

            if( SysArrayExtension.Find(questData_.lockGear, p => p == gear.uniqueId) != 0 )
            {
                icon.gearIcon.labelGeneral = SysTextData.GetText("tower_lock_gear");
                icon.gearIcon.button.isDim = true;
            }
            else
            {
                icon.gearIcon.labelGeneral = string.Empty;
            }
        }
    }
}
