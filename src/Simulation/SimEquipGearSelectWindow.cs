/*
 * Runs the screen where one hunter of one deck picks gear for a single equipment slot, as a window
 * driven in phases. OnInitialize builds the view and, if equip data is not yet cached, starts the
 * request for it. cmdCreate waits for that data and for the view, then sorts the gear list.
 * cmdInput registers button callbacks and polls until a result is set by a gear tap, a long tap,
 * the sort dialog or the shared SimUIManager input. The chosen slot is held in equipGearData_ and
 * sortInfo_.selectedTab, which change together when a tab is pressed. Leaving toward Top sends the
 * whole deck setup to the server, and release clears the gear isNew flags.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
    public class SimEquipGearSelectWindow : SimWindowBase
    {
        /// <summary>
        /// Panel depth given to the gear scroll view when a gear is tapped, so the list sits behind
        /// the window that opens next; cmdInput phase 0 puts the depth back.
        /// </summary>
        private const int DEPTH_BACK = -100;

        /// <summary>
        /// Slot tab code: in the constructor and in OnPressTab, 110, 101, 102 and 103 pick weapon,
        /// helmet, armor and gauntlet.
        /// </summary>
        private int selectedTab_ = 0;
        
        /// <summary>
        /// Gear the hunter has in the chosen slot, passed to SimEquipGearChangeWindow as the item
        /// being replaced.
        /// </summary>
        private SimJsonGearData equipGearData_;
        
        /// <summary>
        /// Non-null only while the request started in OnInitialize is pending; cmdCreate phase 0
        /// stores its result and clears this field.
        /// </summary>
        private SimSeqHttpRequestGetEquipData equipData_;

        private int deckId_;

        private int hunterId_;

        /// <summary>
        /// Optional; when set, onSetupIconLock marks that quest's locked gear on each icon.
        /// </summary>
        SimJsonQuestData questData_;

        /// <summary>
        /// A type outside the four slot codes leaves equipGearData_ null but is still used as the
        /// starting tab.
        /// </summary>
        public SimEquipGearSelectWindow(int type, int deckId, int hunterId, SimJsonQuestData questData = null)
        {
            selectedTab_ = type;
            deckId_ = deckId;
            hunterId_ = hunterId;
            questData_ = questData;

			switch(selectedTab_)
			{
			case 110:
				equipGearData_ = SimParamManager.jsonDeckDatas[deckId].hunterData[hunterId].weapon;
				break;

			case 101:
				equipGearData_ = SimParamManager.jsonDeckDatas[deckId].hunterData[hunterId].helmet;
				break;

			case 102:
				equipGearData_ = SimParamManager.jsonDeckDatas[deckId].hunterData[hunterId].armor;
				break ;

			case 103:
				equipGearData_ = SimParamManager.jsonDeckDatas[deckId].hunterData[hunterId].gauntlet;
				break ;
			}
        }

        private SimEquipGearSelectViewFast view_ = null;

        private SimWindowInputResult inputResult_ = null;

        private SimSeqSortDialog sortDialog_ = null;

        private SimSortInfo sortInfo_ = null;

        /// <summary>
        /// Loads the remembered sort settings for this screen and replaces their tab with the one
        /// passed in, so the first sort shows the requested slot.
        /// </summary>
        public override SimViewBase OnInitialize()
        {
            this.sortInfo_ = SimSortMemorize.Load(SimSortOccasion.EquipGearSelect);
            this.sortInfo_.selectedTab = this.selectedTab_;

            menuTitle = SysTextData.GetText("equip_gear_select");

            // Equip data is fetched once and cached in SimParamManager; if it is already there,
            // cmdCreate phase 0 moves on at once.
            if (SimParamManager.jsonEquipDatas == null)
            {
                this.equipData_ = new SimSeqHttpRequestGetEquipData();
            }

            this.view_ = new SimEquipGearSelectViewFast(SimParamManager.jsonDeckDatas[this.deckId_].hunterData[hunterId_], this.deckId_, SimEquipGearSelectViewParam.None);
            return this.view_;
        }

        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // Phase 0 runs again each frame until the request is done; with no pending
                    // request it passes straight to phase 1.
                    if (this.equipData_ != null)
                    {
                        if (!this.equipData_.request.isDone)
                            break;

                        SimParamManager.jsonEquipDatas = this.equipData_.jsonResult;
                        this.equipData_ = null;
                    }

                    phase++;
                    break;

                case 1:
                    WaitCommand(view_, this.view_.cmdCreate);
                    phase++;
                    break;

                case 2:
                    // The icon handlers are attached before the first Sort below, so they act on
                    // the icons that sort sets up.
                    if(SimParamManager.jsonLoginData.nextTutorialId == 8)
                    {
                        this.view_.onSetupIcon += this.onSetupIconTutorial_;

                    }
                    if (questData_ != null)
                    {
                        this.view_.onSetupIcon += this.onSetupIconLock;

                    }

                    // The Sort call here passes an extra false, while the later Sort calls use the
                    // two-argument form.
                    this.view_.Sort(SimParamManager.jsonEquipDatas.gear, this.sortInfo_, false);
  
                    if (SimParamManager.jsonLoginData.nextTutorialId == 8)
                    {
                        this.view_.buttonSort.button.isEnable = false;
                        // checkGearNo turns the tutorial gear's unique id into its array index,
                        // with 0 if no gear matches, and FindIcon looks the icon up by that index.
                        SimUICommonIcon icon = this.view_.iconGallery.FindIcon(checkGearNo(SimParamManager.jsonEquipDatas.tutorialGearUniqueId));
                        if(icon != null)
                        {
                            Transform trans = icon.transform;
                            // The arrow targets 240 units below the icon; an icon at (100, 50)
                            // gives a target of (100, -190).
                            Vector2 targetPos = new Vector2(trans.localPosition.x ,-240 + trans.localPosition.y);
                            WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreate,SysUIAnchorType.Top,targetPos);
                        }
                        // Tab buttons 2 to 4 are the helmet, armor and gauntlet tabs in
                        // OnPressTab, and they are darkened during this tutorial step.
                        this.view_.tabGear.tabButton[2].Setup(SimEquipTabType.Dark);
                        this.view_.tabGear.tabButton[3].Setup(SimEquipTabType.Dark);
                        this.view_.tabGear.tabButton[4].Setup(SimEquipTabType.Dark);
                    }

                    Done(null);
                    break;
            }
        }

        /// <summary>
        /// Linear search of the cached gear array; if nothing matches, index 0 is returned, the
        /// same as a match on the first gear.
        /// </summary>
        private int checkGearNo(long uniqueId)
        {
            for (int cnt = 0; cnt < SimParamManager.jsonEquipDatas.gear.Length; cnt++)
            {
                if (SimParamManager.jsonEquipDatas.gear[cnt].uniqueId == uniqueId)
                {
                    return cnt;
                }
            }
            return 0 ;
        }

        /// <summary>
        /// Phase 0 arms input and phase 1 polls each frame. Phases 100 and 101 run the sort dialog,
        /// then finish with its result or go back to phase 0 to arm input again.
        /// </summary>
        public override void cmdInput()
        {
            switch (phase)
            {
                case 0:
                    phase = 0;
                    this.inputResult_ = null;
                    this.sortDialog_ = null;

                    // Matches the scroll view depth to this window's panel again, since
                    // OnPressIcon lowers it to DEPTH_BACK.
                    this.view_.iconGallery.simScrollView.scrollView.panel.depth = SysUIPanelManager.GetPanel(this.view_.panelId).panel.depth;

                    this.addCallback_();
                    SimUIManager.BeginAcceptButtonPress();

                    phase++;
                    return;

                case 1:
                    // An open sort dialog comes before any result; it is run from case 100 after
                    // the callbacks are removed.
                    if(this.sortDialog_ != null)
                    {
                        goto case 100;
                    }

                    // inputResult_ may already be set by OnPressIcon or OnLongPressIcon. Only when
                    // it is not is the shared SimUIManager result read, and only that path can
                    // send the equip change request.
                    if(this.inputResult_ == null)
                    {
                        this.inputResult_ = SimUIManager.inputResult;
                        if (this.inputResult_ == null)
                        {
                            return;
                        }

                        if (this.inputResult_.changeType == SimWindowChangeType.Top)
                        {
                            this.changePlayerHunterRequest();
                        }
                    }

                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(this.inputResult_);
                    break;

                case 100:
                    phase = 100;

                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();

                    WaitSequence(this.sortDialog_);

                    phase++;
                    break;

                case 101:
                    // A non-null dialog result ends the window with it. Null means the dialog just
                    // closed, so the dialog is dropped and input is armed again through case 0.
                    this.inputResult_ = lastRequest.result as SimWindowInputResult;
                    DestroySortDialog();

                    if(this.inputResult_ != null)
                    {
                        Done(this.inputResult_);
                        break;
                    }

                    goto case 0;
            }
        }

        public override void cmdShow()
        {
            // args[0] tells how the previous window ended; a Back return re-sorts so that changes
            // made there show in the list.
            SimWindowChangeType prevWindowResult = (SimWindowChangeType)args[0];
            if (prevWindowResult == SimWindowChangeType.Back)
            {
                this.view_.Sort(SimParamManager.jsonEquipDatas.gear, this.sortInfo_ );
            }

            SimUIManager.ticker.Setup(10033);
            SelfCommand(base.cmdShow, args[0]);
            Done(null);
        }

        /// <summary>
        /// Clears every isNew flag locally and sends one request only if at least one flag was set,
        /// so leaving with no new gear sends nothing.
        /// </summary>
        public override void cmdRelease()
        {
            SimSeqHttpRequestGearIsNewOff seq = null;

            bool isNew = false;
            foreach (var gear in SimParamManager.jsonEquipDatas.gear)
            {
                if (gear.isNew == true)
                {
                    isNew = true;
                    gear.isNew = false;
                }
            }

            if (isNew == true)
            {
                seq = new SimSeqHttpRequestGearIsNewOff();
            }

            if (seq != null)
            {
                WaitSequence(seq);
            }

            this.DestroySortDialog();
            Done(null);
        }

        /// <summary>
        /// Called in cmdInput phase 0 and undone by removeCallback_ before every Done or sort
        /// dialog, so handlers are not added twice when phase 0 runs again.
        /// </summary>
        private void addCallback_()
        {
            this.view_.buttonSort.button.onPressOn += this.OnPressSortButton;
            this.view_.iconGallery.onClickWithoutDim += OnPressIcon;
            this.view_.iconGallery.onLongTap += OnLongPressIcon;
            foreach (var tabButton in this.view_.tabGear.tabButton)
            {
                tabButton.button.onPressOn += this.OnPressTab;
            }
        }

        private void removeCallback_()
        {
            this.view_.buttonSort.button.onPressOn -= this.OnPressSortButton;
            this.view_.iconGallery.onClickWithoutDim -= OnPressIcon;
            this.view_.iconGallery.onLongTap -= OnLongPressIcon;
            foreach (var tabButton in this.view_.tabGear.tabButton)
            {
                tabButton.button.onPressOn -= this.OnPressTab;
            }
        }

        /// <summary>
        /// Button 0 sets tab code 0 but still uses the weapon slot, and buttons 1 to 4 map to 110,
        /// 101, 102 and 103. Any other number returns without sorting.
        /// </summary>
        private void OnPressTab(int buttonNo)
        {
            switch (buttonNo)
            {
                case 0:
                    sortInfo_.selectedTab = 0;
                    equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon;
                    break;

                case 1:
                    sortInfo_.selectedTab = 110;
                    equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon;
                    break;

                case 2:
                    sortInfo_.selectedTab = 101;
                    equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet;
                    break;

                case 3:
                    sortInfo_.selectedTab = 102;
                    equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor;
                    break;

                case 4:
                    sortInfo_.selectedTab = 103;
                    equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet;
                    break;

                default:
                    return;
            }

            this.view_.Sort(SimParamManager.jsonEquipDatas.gear, this.sortInfo_);
        }

        private void OnPressSortButton(int buttonNo)
        {
            this.CreateSortDialog();
        }

        /// <summary>
        /// Only creates and hooks up the dialog; cmdInput phase 1 sees it and runs it. A press
        /// while a dialog exists does nothing.
        /// </summary>
        private void CreateSortDialog()
        {
            if(this.sortDialog_ != null)
            {
                return;
            }
            this.sortDialog_ = new SimSeqSortDialog(this.sortInfo_, SimSortDialogType.Gear, this.view_.iconGalleryNum);
            this.sortDialog_.OnSortInfoChange += this.onSortInfoChange_;
            this.view_.OnIconGalleryNumChange += this.sortDialog_.SetIconGalleryNum;
        }

        /// <summary>
        /// Unhooks both events before dropping the reference, so a closed dialog no longer re-sorts
        /// the view or gets gallery count updates.
        /// </summary>
        private void DestroySortDialog()
        {
            if (this.sortDialog_ == null)
            {
                return;
            }

            this.sortDialog_.OnSortInfoChange -= this.onSortInfoChange_;
            this.view_.OnIconGalleryNumChange -= this.sortDialog_.SetIconGalleryNum;
            this.sortDialog_ = null;
        }

        /// <summary>
        /// Fires while the dialog is open, so the list re-sorts live with each change.
        /// </summary>
        private void onSortInfoChange_(SimSortInfo sortInfo)
        {
            this.sortInfo_ = sortInfo;
            this.view_.Sort(SimParamManager.jsonEquipDatas.gear, this.sortInfo_);
        }

        /// <summary>
        /// The button number is used as an index into the gear array, and an out-of-range index is
        /// ignored.
        /// </summary>
        private void OnPressIcon(int buttonNo)
        {
            if (SimParamManager.jsonEquipDatas.gear.Length <= buttonNo)
            {
                return;
            }
            if (view_.iconGallery == null)
            {
                return;
            }
            if (SimParamManager.jsonEquipDatas.gear[buttonNo] != null)
            {
				// Lowers the list behind the change window; the window closes through cmdInput
				// phase 1, which returns this result.
				this.view_.iconGallery.simScrollView.scrollView.panel.depth = DEPTH_BACK;
				this.inputResult_ = new SimWindowInputResult
                {
                    changeType = SimWindowChangeType.Open,

                    nextWindow = new SimEquipGearChangeWindow(
						equipGearData_,
						SimParamManager.jsonEquipDatas.gear[buttonNo],
						this.deckId_,
						this.hunterId_)
                    
                };
            }
            // The tutorial arrow is destroyed on any in-range tap, even when that gear entry is
            // null.
            if (SimUIManager.tutorialArrow != null)
            {
                WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
            }
        }

        /// <summary>
        /// Long taps do nothing during any tutorial step. Otherwise the detail window opens with
        /// the hunter's weapon id and gender.
        /// </summary>
        private void OnLongPressIcon(int buttonNo)
        {
            if (SimParamManager.jsonEquipDatas.gear.Length <= buttonNo)
            {
                return;
            }

            if (SimParamManager.jsonLoginData.nextTutorialId > 0)
            {
                return;
            }
            this.inputResult_ = new SimWindowInputResult
            {
                changeType = SimWindowChangeType.Next,
                nextWindow = new SimGearDetailWindow(SimParamManager.jsonEquipDatas.gear[buttonNo] ,SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon.id, SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gender, SimParamManager.jsonEquipDatas.gear[buttonNo].uniqueId , false , -1)
            };
        }

        /// <summary>
        /// deckNo is stored one-based, and the player's hunter becomes the first hunter of the
        /// edited deck.
        /// </summary>
        private void changePlayerHunter()
        {
            SimParamManager.jsonHome.userParam.deckNo = this.deckId_ + 1;
            SimParamManager.jsonPlayerData.hunter = SimParamManager.jsonDeckDatas[this.deckId_].hunterData[0];
        }

        private void changePlayerHunterRequest()
        {
            changePlayerHunter();
            // HACK チュートリアル時にリクエストの二重送信を防ぐ
            if(SimParamManager.jsonLoginData.nextTutorialId == 0 )
            {
            // Builds one comma-joined string. Each deck gives its one-based number. Each hunter
            // then gives gender, the four gear ids, npcAiType, a moncore row count, and that many
            // rows of four moncore ids.
            SimSeqHttpRequestChangeEquip req;
            string equip_param = string.Empty;

            for (int cnt = 0; cnt < SimParamManager.jsonDeckDatas.Length; cnt++)
            {
                equip_param += (cnt + 1) + ",";

                foreach (var val in SimParamManager.jsonDeckDatas[cnt].hunterData)
                {
                    equip_param += val.gender + ",";
                    equip_param += val.weapon.uniqueId + ",";
                    equip_param += val.helmet.uniqueId + ",";
                    equip_param += val.armor.uniqueId + ",";
                    equip_param += val.gauntlet.uniqueId + ",";
					equip_param += val.npcAiType + ",";
                    // The row count is the longest of the four moncore arrays; with weapon 2 and
                    // the rest 1, two rows are written and the missing slots in row two become
                    // "0,".
                    int moncoreCount =
                        SimParamManager.Max(new int[] {val.moncoreWeapon.Length,val.moncoreHelmet.Length,
                                                    val.moncoreArmor.Length,val.moncoreGauntlet.Length});
                    equip_param += moncoreCount + ",";
                    for(int moncoreCnt = 0; moncoreCnt < moncoreCount; moncoreCnt++)
                    {
                        equip_param += (val.moncoreWeapon.Length > moncoreCnt) ? val.moncoreWeapon[moncoreCnt].uniqueId + "," : "0,";
                        equip_param += (val.moncoreHelmet.Length > moncoreCnt) ? val.moncoreHelmet[moncoreCnt].uniqueId + "," : "0,";
                        equip_param += (val.moncoreArmor.Length > moncoreCnt) ? val.moncoreArmor[moncoreCnt].uniqueId + "," : "0,";
                        equip_param += (val.moncoreGauntlet.Length > moncoreCnt) ? val.moncoreGauntlet[moncoreCnt].uniqueId + "," : "0,";
                    }
                }
            }

            req = new SimSeqHttpRequestChangeEquip
            {
                equip = equip_param,
                deckNo = SimParamManager.jsonHome.userParam.deckNo,
            };

            for (int cnt = 0; cnt < SimParamManager.jsonDeckDatas.Length; cnt++)
            {
                // Each deck's name is sent as its own field, prefixed with the one-based deck
                // number and a comma.
                req.AddField("deckName", (cnt + 1) + "," + SimParamManager.jsonDeckDatas[cnt].name);
            }

            WaitSequence(req);
            }
        }
        /// <summary>
        /// While the tutorial step is active, every icon except the tutorial gear is disabled.
        /// </summary>
        private void onSetupIconTutorial_(int num, SimUICommonIcon icon)
        {
            SimJsonGearData gearData = icon.gearIcon.gearData;

            if (gearData.uniqueId != SimParamManager.jsonEquipDatas.tutorialGearUniqueId)
            {
                icon.gearIcon.button.isEnable = false;
            }
        }

        private void onSetupIconLock(int num, SimUICommonIcon icon)
        {
            SimJsonGearData gearData = icon.gearIcon.gearData;

            // A nonzero value from Find is taken as a match, and the gear is then labeled and
            // dimmed as locked for this quest.
            if(questData_.lockGear.Find(p => p == gearData.uniqueId) != 0)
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
