/*
 * Runs a screen where the player tries orbs in a gear's slots and removes or breaks orbs already
 * socketed there, using phase-based state machines in cmdCreate and cmdInput. The working gear in
 * gearData_ is compared against the baseline in initGearData_. Each change is sent as a try-equip
 * request, and RequestTryOrb builds its comma-separated payload with free owned orbs found by
 * GetUniqueId and IsEquipOrb. Removing or breaking a baseline orb goes through confirmation
 * dialogs and a server request, after which the working copy, the baseline and the shared
 * SimParamManager equipment data are patched. On exit, a dialog asks about unconfirmed changes,
 * and cmdRelease writes the baseline back into the shared gear list unless an exit path already
 * settled that. A Back exit after a server-side change first reloads all equipment data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimOrbGearDetailWindow : SimWindowBase
    {
        /// <summary>
        /// Detail view built in cmdCreate; addCallback_ wires its plates and buttons to this
        /// window's handlers.
        /// </summary>
        private SimGearDetailView view_;

        /// <summary>
        /// Pending transition, either chosen by a button handler or taken from SimUIManager; phase
        /// 1 of cmdInput consumes it and phase 0 clears it.
        /// </summary>
        private SimWindowInputResult inputResult_;
        /// <summary>
        /// Outstanding dialog request; while it is set, phase 1 routes to phase 200 to wait for the
        /// player's choice.
        /// </summary>
        private SysCommandRequest cmdRequest_;

        /// <summary>
        /// Working copy shown on screen, including orbs that are only tried and not yet confirmed.
        /// </summary>
        private SimJsonGearData gearData_;
        /// <summary>
        /// Baseline gear returned by the try-equip request for the starting orbs. IsChangeOrb and
        /// SetTryOrbText compare against it, and cmdRelease can restore it into the shared gear
        /// list.
        /// </summary>
        private SimJsonGearData initGearData_;

        /// <summary>
        /// Server requests for a try-equip preview, for removing or breaking one orb, and for
        /// reloading all equipment data; a later phase polls each one through request.isDone.
        /// </summary>
        private SimSeqHttpRequestOrbTryEquip requestTryEquip_;
        private SimSeqHttpRequestOrbRemove    requestRemove_;
        private SimSeqHttpRequestGetEquipData equipData_;

        private int gender_;

        /// <summary>
        /// Index of this gear in SimParamManager.jsonEquipDatas.gear, used both to read and to
        /// write back the shared copy.
        /// </summary>
        private int gearNo_;
        private int weaponId_;
        /// <summary>
        /// Set by cmdShow on a Back return so that phase 0 reloads gearData_ and resends the
        /// preview.
        /// </summary>
        private bool isBackScene_  = false;
        /// <summary>
        /// Set by OrbRemove after a local-only removal so that phase 1 sends a fresh try-equip
        /// request.
        /// </summary>
        private bool isTryOrb_     = false;

        /// <summary>
        /// Removal count reported by the server as jsonResult.remove; at zero, the remove path
        /// shows the shop offer instead of a confirmation.
        /// </summary>
        private int orbRemoveNum_ = 0;
        /// <summary>
        /// Slot of the orb being removed through a server request; set only in phase 202, on the
        /// branch for slots flagged in isShowDialog_.
        /// </summary>
        private int selectRemoveOrbNum_;


        /// <summary>
        /// Per slot, true when the slot holds an orb in the baseline, so removal needs a dialog and
        /// a server request instead of a local clear. Sized for eight slots, matching the eight IDs
        /// RequestTryOrb always sends.
        /// </summary>
        private bool[] isShowDialog_ = new bool[8];
        /// <summary>
        /// Unique orb IDs already assigned during the current RequestTryOrb call, so IsEquipOrb
        /// never hands the same owned orb to two slots.
        /// </summary>
        private long[] setUniqueId_ = new long[8];

        /// <summary>
        /// When true, cmdRelease leaves the shared gear list untouched instead of writing
        /// initGearData_ back.
        /// </summary>
        private bool isNoneBack_ = false;

        /// <summary>
        /// Set once an equip or remove has gone through the server; on a Back exit it forces a full
        /// reload of equipment data in phase 600.
        /// </summary>
        private bool isEquipReload_ = false;

        /// <summary>
        /// True when the pending Open transition came from one of this window's own detail dialogs,
        /// which keeps phase 1 from asking about unsaved orb changes.
        /// </summary>
        private bool isOpen_;
        /// <summary>
        /// Slot of the last pressed remove button, read by phase 202.
        /// </summary>
        int selectRemoveOrbButtonNo = 0;
        /// <summary>
        /// Clearing isOrbEquip keeps a stale flag from sending the first pass of cmdInput to phase
        /// 300.
        /// </summary>
        public SimOrbGearDetailWindow(SimJsonGearData gearData, int weaponId, int gearNo, int gender)
        {
            gearData_ = gearData;
            weaponId_ = weaponId;
            gearNo_   = gearNo;

            gender_ = gender;
            SimParamManager.isOrbEquip = false;
        }

        public override SimViewBase OnInitialize()
        {
            SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(gearData_);
            // A base type of 110 or more is titled as a weapon; OnPressChange also collapses such
            // types to 110.
            menuTitle = SysTextData.GetText(baseData.type >= 110 ? "title_detail_weapon" : "title_detail_guard");
            isBackScene_ = false;

            view_ = new SimGearDetailView();

            // Only the first initialization takes a baseline: slots holding orbs are flagged, and
            // the try-equip request is sent so that cmdCreate phase 0 can wait for it.
            if (initGearData_ == null){
                SetOrbDialogFlg(gearData_);
                RequestTryOrb(gearData_);
            }

            return view_;
        }

        public override void cmdCreate()
        {
            // Phase 0 waits for the baseline preview and stores it together with the removal
            // count, phase 1 waits for the view to build, and phase 2 fills the view, leaving only
            // the orb-related buttons visible.
            switch (phase) {
            case 0:
                if (requestTryEquip_ != null) {
                    if (!requestTryEquip_.request.isDone) {
                        break;
                    }
                    initGearData_ = requestTryEquip_.jsonResult.gearData;
                    orbRemoveNum_ = requestTryEquip_.jsonResult.remove;
                    SetOrbDialogFlg(initGearData_);
                    requestTryEquip_ = null;
                }
                ++phase;
                break;

            case 1:
                WaitCommand(view_, view_.cmdCreate);
                ++phase;
                break;
            case 2:
                view_.Setup(gearData_, weaponId_, gender_, -1);

                goMenuTitle = view_.gearTitle.gameObject;

                view_.gearProfile.buttonFavorite.isDisplay   = false;
                view_.gearProfile.buttonAwake.isDisplay      = false;
                view_.gearProfile.buttonStrengthen.isDisplay = false;
                view_.gearProfile.buttonEvolve.isDisplay     = false;

                view_.gearProfile.buttonOrbOk.isDisplay      = true;
                // Stays disabled until SetTryOrbText finds a slot that differs from the baseline.
                view_.gearProfile.buttonOrbOk.isEnable       = false;

                view_.gearProfile.buttonSkillMatch.isDisplay = false;
                view_.gearProfile.buttonOrbEquip.isDisplay   = false;
                view_.gearProfile.buttonOrbSlotStrength.isDisplay = false;

                OrbButtonSetup();

                view_.gearProfile.SwitchDisplyOrbSlot(true);

                view_.gearProfile.SetOrbTrailFreePeriode(gearData_);

                Done();

                break;
            }
        }

        public override void cmdShow()
        {
            SimWindowChangeType changeType = (SimWindowChangeType)args[0];
            // A Back return reloads the gear from the shared list, picking up orbs written there
            // while away, and flags phase 0 of cmdInput to resend the preview.
            if (changeType == SimWindowChangeType.Back) {
                gearData_ = SimParamManager.jsonEquipDatas.gear[gearNo_];
                isBackScene_ = true;
            }
            SimUIManager.ticker.Setup(10046);
            SelfCommand(base.cmdShow, args [0]);
            Done();
        }
        

        public override void cmdInput()
        {
            // Phase 0 re-arms input and phase 1 polls it. Each block numbered in the hundreds
            // unhooks callbacks and stops button acceptance, waits on a request in its next phase,
            // and returns through case 0, which hooks the callbacks again; this pairing keeps
            // handlers from being added twice. Block 100 resends the preview, 200 handles the
            // remove dialog, 202 to 204 remove or break on the server, 212 and 700 confirm, 300
            // rebuilds after an equip, 400 confirms leaving, 500 offers the shop, and 600 reloads
            // equipment.
            switch (phase) {
            case 0:
                phase = 0;
                inputResult_ = null;
                cmdRequest_ = null;

                isTryOrb_ = false;

                isOpen_ = false;

                addCallback_();
                SimUIManager.BeginAcceptButtonPress();
                view_.gearModel.SetDisplayHunterModel(!view_.modelSubSwitch.isSelectGear);
                if(view_.monsterModel!=null)view_.monsterModel.gameObject.SetActive(view_.modelSubSwitch.isSelectGear);
                // A set isOrbEquip flag is consumed here: it marks equipment for reload on a later
                // Back exit and rebuilds the baseline through phase 300.
                if (SimParamManager.isOrbEquip) {
                    isEquipReload_ = true;

                    SimParamManager.isOrbEquip = false;

                    goto case 300;
                }
                if (isBackScene_) {
                    isBackScene_ = false;
                    gearData_ = SimParamManager.jsonEquipDatas.gear[gearNo_];
                    goto case 100;
                }else{
                    ++phase;
                }
                break;

            case 1:
                // A dialog queued by ShowOrbTrailMessageDialog takes priority over new input.
                if (cmdRequest_ != null) {
                    goto case 200;
                }

                if (isTryOrb_) {
                    isTryOrb_ = false;
                    goto case 100;
                } else {
                    if (inputResult_ == null) {
                        inputResult_ = SimUIManager.inputResult;
                        if (inputResult_ == null) {
                            break;
                        }
                    }
                    // Going to the top, going back, or opening a window this screen did not open
                    // itself counts as leaving. With changed orbs a yes/no dialog comes first;
                    // otherwise isNoneBack_ tells cmdRelease there is nothing to restore. A Next
                    // transition from OnPressChange skips this check.
                    if (inputResult_.changeType == SimWindowChangeType.Top || inputResult_.changeType == SimWindowChangeType.Back || (inputResult_.changeType == SimWindowChangeType.Open && !isOpen_)) {
                        if (IsChangeOrb()) {
                            cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("equip_orb_change_text02"), SysUIPanelId.Dialog).request;
                            goto case 400;
                        }else{
                            isNoneBack_ = true;
                        }
                    }

                    // After a server-side change, a Back exit reloads all equipment data before
                    // the window finishes.
                    if (isEquipReload_ && inputResult_.changeType == SimWindowChangeType.Back) {
                        equipData_ = new SimSeqHttpRequestGetEquipData();
                        goto case 600;
                    }

                    // Callbacks are unhooked before Done so that input meant for the next window
                    // is not caught here.
                    removeCallback_();
                    SimUIManager.EndAcceptButtonPress();
                    Done(inputResult_);
                }
                break;
            case 100:
                phase = 100;
                // Phase 101 copies the returned orbs into gearData_ and the shared gear, redraws
                // the plates, and returns to phase 0.
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                RequestTryOrb(gearData_);
                ++phase;
                break;
            case 101:
                if (!requestTryEquip_.request.isDone) {
                    break;
                }
                gearData_ = requestTryEquip_.jsonResult.gearData;
                // Only the orb array is copied into the shared gear; its other fields stay as they
                // were.
                SimParamManager.jsonEquipDatas.gear[gearNo_].orb = gearData_.orb;
                orbRemoveNum_ = requestTryEquip_.jsonResult.remove;
                view_.gearProfile.Setup(gearData_);
                view_.gearTitle.Setup(gearData_);
                OrbButtonSetup();
                SetTryOrbText();
                goto case 0;

            case 200:
                phase = 200;
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                WaitRequest(cmdRequest_);
                ++phase;
                break;
            case 201:
                // Result 1 returns to input, 2 asks to confirm breaking, and 3 asks to confirm
                // removal. Both confirmations are waited on here and resume at phases 212 and 700.
                int jumpCode = (int)cmdRequest_.result;
                if (jumpCode == 1) {
                    goto case 0;
                } else if (jumpCode == 2) {
                    // 砕く確認
                    cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("equip_orb_break_text"), SysUIPanelId.Dialog).request;
                    WaitRequest(cmdRequest_);
                    phase = 212;
                } else if (jumpCode == 3) {
                    if (orbRemoveNum_ > 0) {
                        // The text receives the count before and after this removal; for example,
                        // 3 and 2.
                        cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("equip_orb_remove_dialog_text01", orbRemoveNum_.ToString(), (orbRemoveNum_ - 1).ToString()), SysUIPanelId.Dialog).request;
                        WaitRequest(cmdRequest_);
                        phase = 700;
                    } else {
                        // With no removals left, a three-choice dialog is handled in phase 500:
                        // result 2 opens the shop, 3 opens the medal exchange, and anything else
                        // returns to input.
                        cmdRequest_ = (new SimSeqMessageDialog(SysTextData.GetText("equip_orb_remove_dialog_text02"), new SimDialogButtonInfo { text = SysTextData.GetText("common_later"),      color = SimDialogButtonColor.Red }, new SimDialogButtonInfo { text = SysTextData.GetText("common_goto_shop"),      color = SimDialogButtonColor.Green }, new SimDialogButtonInfo { text = SysTextData.GetText("common_medal_exchange"),      color = SimDialogButtonColor.Green })).request;
                        goto case 500;
                    }
                }
                break;

            case 202:
                // A flagged slot holds a baseline orb, so its removal goes through the server. An
                // unflagged slot held only a tried orb and is cleared locally; phase 1 then
                // resends the preview because OrbRemove set isTryOrb_.
                if (isShowDialog_[selectRemoveOrbButtonNo]) {
                    isEquipReload_ = true;
                    DateTime trialEquipTime = SysTime.GetDateTime(SimBaseDataUtil.GetBaseData(gearData_).startTime);
                    DateTime convertHuntTime = SysTime.GetDateTime(SimBaseDataUtil.GetBaseData(gearData_).endTime);
                    DateTime nowDateTime = SysTime.GetDateTime();
                    
                    selectRemoveOrbNum_ = selectRemoveOrbButtonNo;

                    // The gear's startTime and endTime bound a free-removal period. If either is
                    // zero, or now lies outside the period, the remove/break dialog is shown.
                    // Inside it, inclusive at both ends, the orb is removed for free with no
                    // dialog; for example, start 10:00, end 12:00 and now 12:00 give trialCompare
                    // 0 and a free removal.
                    if (SimBaseDataUtil.GetBaseData(gearData_).startTime == 0 || SimBaseDataUtil.GetBaseData(gearData_).endTime == 0) {
                        ShowOrbTrailMessageDialog();
                    }else if(SimBaseDataUtil.GetBaseData(gearData_).startTime != 0 && SimBaseDataUtil.GetBaseData(gearData_).endTime != 0){
                        int nowCompare = DateTime.Compare(nowDateTime, trialEquipTime);
                        int trialCompare = DateTime.Compare(nowDateTime, convertHuntTime);
                        if (nowCompare >= 0 && trialCompare <= 0) {
                            // The unique ID is taken from the baseline copy of the slot.
                            requestRemove_ = new SimSeqHttpRequestOrbRemove { uniqueId = initGearData_.orb[selectRemoveOrbNum_].uniqueId, isBreak = false, isFree = true };
                            phase++;
                        }else if(nowCompare >= 0 && trialCompare > 0){
                            ShowOrbTrailMessageDialog();
                        }else{
                            ShowOrbTrailMessageDialog();
                        }
                    }
                } else {
                    phase = 1;
                    OrbRemove(selectRemoveOrbButtonNo);
                }

                break;

            case 700:
                // Phase is set to 202 first so that ++phase lands on 203, where the removal
                // request is awaited.
                phase = 202;
                int key = (int)cmdRequest_.result;
                if (key == 2) {                    // 退魂
                    isEquipReload_ = true;
                    requestRemove_ = new SimSeqHttpRequestOrbRemove { uniqueId = initGearData_.orb[selectRemoveOrbNum_].uniqueId, isBreak = false };
                    ++phase;
                } else if (key == 1) {             // 止める
                    goto case 0;
                }
                break;

            case 212:
                int key212 = (int)cmdRequest_.result;
                if (key212 == 2) {                  // 砕く
                    isEquipReload_ = true;
                    // isBreak travels with the request; phase 203 reads it to drop the orb from
                    // the shared owned-orb list.
                    requestRemove_ = new SimSeqHttpRequestOrbRemove { uniqueId = initGearData_.orb[selectRemoveOrbNum_].uniqueId, isBreak = true };
                    phase = 203;
                } else if (key212 == 1) {           // 止める
                    goto case 0;
                }
                break;

            case 203:
                phase = 203;
                if (!requestRemove_.request.isDone) {
                    break;
                }
                // On success the slot becomes an empty orb that keeps its slotLevel in the working
                // copy, the baseline and the shared gear. The removal count drops by one and the
                // slot loses its dialog flag. A new preview of the baseline is then requested and
                // awaited in phase 204.
                if (requestRemove_.isSuccess) {
                    SimJsonOrbData emptyOrb = new SimJsonOrbData { id = 0, isNew = false, level = 0, uniqueId = 0, slotLevel = gearData_.orb[selectRemoveOrbNum_].slotLevel };
                    OrbRemove(selectRemoveOrbNum_);
                    initGearData_.orb[selectRemoveOrbNum_] = emptyOrb;
                    gearData_.orb[selectRemoveOrbNum_]     = emptyOrb;
                    orbRemoveNum_--;
                    isShowDialog_[selectRemoveOrbNum_] = false;
                    // Cleared because OrbRemove set it and the preview is already requested here.
                    isTryOrb_ = false;
                    RequestTryOrb(initGearData_);
                    if (requestRemove_.isBreak) {
                        OrbBreak(requestRemove_.uniqueId);
                    }
                } else {
                    inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Back};
                    Done(inputResult_);
                    goto case 0;
                }
                goto case 204;

            case 204:
                phase = 204;
                if (!requestTryEquip_.request.isDone) {
                    break;
                }
                // The new baseline and removal count come from the server, and the count is
                // mirrored into SimParamManager.jsonHome.userParam.orbToreru. Phase 100 then
                // previews the working copy again so that tried orbs stay on screen.
                initGearData_ = requestTryEquip_.jsonResult.gearData;
                orbRemoveNum_ = requestTryEquip_.jsonResult.remove;
                SimParamManager.jsonHome.userParam.orbToreru = orbRemoveNum_;
                SetOrbDialogFlg(initGearData_);
                goto case 100;

            case 300:
                phase = 300;
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                RequestTryOrb(gearData_);
                ++phase;
                break;
            case 301:
                if (!requestTryEquip_.request.isDone) {
                    break;
                }
                // The preview of the current working copy becomes the new baseline, while the view
                // keeps showing gearData_.
                initGearData_ = requestTryEquip_.jsonResult.gearData;
                orbRemoveNum_ = requestTryEquip_.jsonResult.remove;
                SetOrbDialogFlg(initGearData_);
                view_.gearProfile.Setup(gearData_);
                view_.gearTitle.Setup(gearData_);
                OrbButtonSetup();
                SetTryOrbText();
                goto case 0;
            case 400:
                phase = 400;
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                WaitRequest(cmdRequest_);
                ++phase;
                break;
            case 401:
                // Result 1 returns to input. Result 2 writes the baseline back into the shared
                // gear list, marks that nothing is left to restore, and exits, reloading equipment
                // first when a Back exit follows a server-side change.
                int jumpCode401 = (int)cmdRequest_.result;
                if (jumpCode401 == 1) {//no
                    goto case 0;
                }
                else if (jumpCode401 == 2) {//yes
                    SimParamManager.jsonEquipDatas.gear[gearNo_] = initGearData_;
                    isNoneBack_ = true;
                    if (isEquipReload_ && inputResult_.changeType == SimWindowChangeType.Back) {
                        equipData_ = new SimSeqHttpRequestGetEquipData();
                        goto case 600;
                    }
                    Done(inputResult_);
                }
                break;
            case 500:
                phase = 500;
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                WaitRequest(cmdRequest_);
                ++phase;
                break;
            case 501:
                int jumpCode501 = (int)cmdRequest_.result;
                // Leaving for the medal exchange or the shop uses a Top transition and returns
                // immediately; any other answer goes back to input.
                if (jumpCode501 == 3) {
                    Done(new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimGachaMedalExchangeWindow(2), select = SimMenuButtonSelect.Gacha });
                    return;
                }
                else if (jumpCode501 == 2) {
                    Done(new SimWindowInputResult { changeType = SimWindowChangeType.Top, nextWindow = new SimShopWindow(true), select = SimMenuButtonSelect.Shop });
                    return;
                }
                goto case 0;

            case 600:
                phase = 600;
                removeCallback_();
                SimUIManager.EndAcceptButtonPress();
                WaitRequest(equipData_.request);
                ++phase;
                break;
            case 601:
                if (!equipData_.request.isDone) {
                    break;
                }

                // The reloaded data replaces the whole shared equipment set, both gear and owned
                // orbs.
                SimParamManager.jsonEquipDatas = equipData_.jsonResult;
                equipData_ = null;

                Done(inputResult_);
                break;

            default:
                break;
            }
        }

        public override void cmdRelease()
        {
            // Unconfirmed tried orbs are undone by restoring the baseline into the shared gear
            // list, unless an exit path already set isNoneBack_.
            if (IsChangeOrb() && !isNoneBack_)
            {
                SimParamManager.jsonEquipDatas.gear[gearNo_] = initGearData_;
            }
            WaitCommand(view_, view_.cmdRelease);
            Done();
        }

        private void addCallback_()
        {
            // Phase 0 calls this method each time it runs, so it must stay paired with
            // removeCallback_; otherwise handlers would fire twice. Slot buttons carry their slot
            // index as buttonNo, and the handlers receive that index.
            view_.gearProfile.buttonZoom.onPressOn        += OnPressZoom;
            view_.modelSubSwitch.switchButton.onPressOn += OnPressModelSwitch;
            view_.gearProfile.buttonOrbOk.onPressOn       += OnPressDecide;

            view_.gearProfile.potentialButton.button.onPressOn += OnPressPotential;

            view_.gearProfile.buttonDetailAbility.onPressOn += OnPressDetailAbility;
            view_.gearProfile.buttonDetailBurst.onPressOn   += OnPressDetailBurst;
            view_.gearProfile.buttonRod.onPressOn           += OnPressRodInfo;
            view_.gearProfile.buttonAffect.onPressOn        += OnPressAffectExInfo;
            view_.gearProfile.buttonOrbSlot.onPressOn       += OnPressOrbSlot;
            view_.gearProfile.buttonOrbSlotClose.onPressOn  += OnPressOrbSlotClose;

            // The slot count comes from gearData_.orb, and removeCallback_ uses the same length,
            // so both loops cover the same plates.
            for (int i = 0; i < (gearData_.orb).Length; i++) {
                view_.gearProfile.orbPlates.orbPlates[i].buttonEquip.buttonNo  = i;
                view_.gearProfile.orbPlates.orbPlates[i].buttonEquip.onPressOn  += OnPressChange;

                view_.gearProfile.orbPlates.orbPlates[i].buttonRemove.buttonNo  = i;
                view_.gearProfile.orbPlates.orbPlates[i].buttonRemove.onPressOn += OnPressRemove;
                view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.buttonNo = i;
                view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.onLongTap += OnPressDetail;
                // When a plate has an icon, the icons on the full plate and the mini plate both
                // open the same detail dialog on a long tap.
                if (view_.gearProfile.orbPlates.orbPlates[i].orbIcon != null)
                {
                    view_.gearProfile.orbPlates.orbPlates[i].orbIcon.button.buttonNo = i;
                    view_.gearProfile.orbPlates.orbPlates[i].orbIcon.button.onLongTap += OnPressDetail;
                    view_.gearProfile.miniOrbPlates.orbPlates[i].orbIcon.button.buttonNo = i;
                    view_.gearProfile.miniOrbPlates.orbPlates[i].orbIcon.button.onLongTap += OnPressDetail;
                }
            }

            foreach (var info in view_.gearProfile.potentialPlate.potentialInfos) {
                info._button.onPressOn += OnPressPotentialDetail;
            }

            foreach (var info in view_.gearProfile.rodPlate.rodInfos) {
                info._button.onPressOn += OnPressRodDetail;
            }

            foreach (var info in view_.gearProfile.affectPlate.affectInfos) {
                info._button.onPressOn += OnPressAffectExDetail;
            }
        }

        private void removeCallback_()
        {
            view_.gearProfile.buttonZoom.onPressOn        -= OnPressZoom;
            view_.modelSubSwitch.switchButton.onPressOn -= OnPressModelSwitch;
            view_.gearProfile.buttonOrbOk.onPressOn       -= OnPressDecide;


            view_.gearProfile.potentialButton.button.onPressOn -= OnPressPotential;

            view_.gearProfile.buttonDetailAbility.onPressOn -= OnPressDetailAbility;
            view_.gearProfile.buttonDetailBurst.onPressOn   -= OnPressDetailBurst;
            view_.gearProfile.buttonRod.onPressOn           -= OnPressRodInfo;
            view_.gearProfile.buttonAffect.onPressOn        -= OnPressAffectExInfo;
            view_.gearProfile.buttonOrbSlot.onPressOn       -= OnPressOrbSlot;
            view_.gearProfile.buttonOrbSlotClose.onPressOn  -= OnPressOrbSlotClose;

            for (int i = 0; i < (gearData_.orb).Length; i++) {
                view_.gearProfile.orbPlates.orbPlates[i].buttonEquip.onPressOn  -= OnPressChange;

                view_.gearProfile.orbPlates.orbPlates[i].buttonRemove.onPressOn  -= OnPressRemove;

                view_.gearProfile.orbPlates.orbPlates[i].buttonDetail.onLongTap -= OnPressDetail;
                if (view_.gearProfile.orbPlates.orbPlates[i].orbIcon != null)
                {
                    view_.gearProfile.orbPlates.orbPlates[i].orbIcon.button.onLongTap -= OnPressDetail;
                    view_.gearProfile.miniOrbPlates.orbPlates[i].orbIcon.button.onLongTap -= OnPressDetail;
                }
            }

            foreach (var info in view_.gearProfile.potentialPlate.potentialInfos) {
                info._button.onPressOn -= OnPressPotentialDetail;
            }

            foreach (var info in view_.gearProfile.rodPlate.rodInfos) {
                info._button.onPressOn -= OnPressRodDetail;
            }

            foreach (var info in view_.gearProfile.affectPlate.affectInfos) {
                info._button.onPressOn -= OnPressAffectExDetail;
            }
        }

        private void OnPressDecide (int buttonNo)
        {
            if (view_.gearProfile.zoomAnimation.isPlaying) {
                return;
            }

            // Opens the confirmation window only when some slot differs from the baseline; setting
            // isOpen_ keeps phase 1 from treating this as leaving.
            if (IsChangeOrb()) {
                inputResult_ = new SimWindowInputResult {
                    changeType = SimWindowChangeType.Open,
                    nextWindow = new SimOrbChangeDialogWindow(initGearData_, gearData_, gearNo_)
                };
                isOpen_ = true;
            }
        }

        private void OnPressChange(int buttonNo)
        {
            if (view_.gearProfile.zoomAnimation.isPlaying) {
                return;
            }
            // All types of 110 and above are passed as 110; the last argument is true for slot
            // indexes 4 and up.
            int type = SimBaseDataUtil.GetBaseData(gearData_).type;
            if (SimBaseDataUtil.GetBaseData(gearData_).type >= 110) {
                type = 110;
            } 
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimOrbChangeWindow (type, gearNo_, buttonNo, gearData_, buttonNo >= 4 ? true : false ) };
        }

        private void OnPressRemove(int buttonNo)
        {
            // The slot is stored before the zoom check, but the phase jump happens only when no
            // zoom animation is playing. Setting phase to 202 directly overrides the input polling
            // in phase 1.
            selectRemoveOrbButtonNo = buttonNo;
            if (view_.gearProfile.zoomAnimation.isPlaying) {
                return;
            }
            phase = 202;
        }

        private void ShowOrbTrailMessageDialog()
        {
            // Returning to phase 1 with cmdRequest_ set makes the next frame wait on this dialog
            // in phase 200. Phase 201 handles its results 1, 2 and 3 as cancel, break and remove.
            phase = 1;
            cmdRequest_ = (new SimSeqMessageDialog(SysTextData.GetText("equip_orb_remove_text", orbRemoveNum_.ToString()), new SimDialogButtonInfo { text = SysTextData.GetText("common_cancel"), color = SimDialogButtonColor.Red }, new SimDialogButtonInfo { text = SysTextData.GetText("equip_button_break"), color = SimDialogButtonColor.Green }, new SimDialogButtonInfo { text = SysTextData.GetText("equip_button_orb_remove"), color = SimDialogButtonColor.Green })).request;
        }

        private void OrbRemove (int num)
        {
            {
                // Clears the slot in both the working copy and the shared gear. Keeping slotLevel
                // means OrbButtonSetup still shows the equip button for an unlocked slot, and
                // isTryOrb_ makes phase 1 request a new preview.
                isTryOrb_ = true;
                SimJsonOrbData emptyOrb = new SimJsonOrbData { id = 0, isNew = false, level = 0, uniqueId = 0, slotLevel = gearData_.orb[num].slotLevel };
                gearData_.orb[num] = emptyOrb;
                SimParamManager.jsonEquipDatas.gear[gearNo_].orb[num] = emptyOrb;
            }
        }

        private void OnPressDetail (int buttonNo)
        {
            // The orb is read from the full-size plate even when the long tap came from the mini
            // plate, since both carry the same slot index.
            SimJsonOrbData orbData = view_.gearProfile.orbPlates.orbPlates[buttonNo].orbIcon.orbData;

            inputResult_ = new SimWindowInputResult {
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimOrbProfileDialogWindow(orbData)
            };
            isOpen_ = true;
        }

        private void OnPressZoom(int buttonNo)
        {
            if (view_.gearProfile.zoomAnimation.isPlaying) {
                return;
            }

            // Button 0 plays both zoom animations forward and unflips the model; any other number
            // plays them backward and flips it. Presses made while the animation runs are ignored.
            if (buttonNo == 0) {
                view_.gearProfile.SetupZoom(false);

                view_.gearProfile.zoomAnimation.PlayForward();
                view_.gearModel.zoomAnimation.PlayForward();
                view_.gearModel.ChangeFlip(false);
            }else{
                view_.gearProfile.SetupZoom(true);
                view_.gearProfile.zoomAnimation.PlayReverse();
                view_.gearModel.zoomAnimation.PlayReverse();
                view_.gearModel.ChangeFlip(true);
            }
        }

        private void RequestTryOrb(SimJsonGearData gearData)
        {
            // Builds the gear's unique ID followed by eight orb unique IDs, each with a trailing
            // comma. For example, gear 500 with orbs 11 and 12 in the first two slots and six
            // empty slots gives "500,11,12,0,0,0,0,0,0,". Null slots stay 0.
            string orbEquip = string.Empty;
            long[] orbUniqueId = new long[8];
            // Reset on every call and first filled with the baseline orbs' IDs, so the lookups for
            // tried slots cannot reuse them.
            setUniqueId_ = new long[8];

            // 装備中武器・防具のユニークIDを挿入
            orbEquip = gearData.uniqueId.ToString()+",";

            // ダイアログ管理変数から、変更中のオーブかどうかを調べて、最初にuniqueIdを入れておく
            for (int j = 0; j < gearData.orb.Length; j++) {
                if (isShowDialog_[j]) {
                    setUniqueId_[j] = gearData.orb[j].uniqueId;
                }
            }

            for (int i = 0; i < gearData.orb.Length; i++) {
                if (gearData.orb[i] == null) {
                    continue;
                }
                // ダイアログ確認中は、変更中のオーブの返却の為、uniqueIdを挿入する
                if (isShowDialog_[i]) {
                    orbUniqueId[i] = gearData.orb[i].uniqueId;
                } else {
                    // オーブが装備中のオーブと同じodbid、odblvの場合、同じuniqueIdが返って来る為、代わりにuniqueIdを挿入する
                    long orbId = GetUniqueId(gearData.orb[i].id, gearData.orb[i].level, gearData);
                    setUniqueId_[i] = orbId;
                    orbUniqueId[i] = orbId;
                }
            }

            for (int i = 0; i < 8; i++) {
                orbEquip += orbUniqueId[i].ToString() + ",";
            }

            requestTryEquip_ = new SimSeqHttpRequestOrbTryEquip { equip = orbEquip };
        }

        private long GetUniqueId(int orbId, int orbLevel, SimJsonGearData gearData = null)
        {
            // Returns the first owned orb in the shared list with a matching id and level that
            // IsEquipOrb reports as free, or 0 when there is none.
            foreach (var orb in SimParamManager.jsonEquipDatas.orb) {
                if (orb.id == orbId && orb.level == orbLevel && IsEquipOrb(orb.uniqueId, gearData)) {
                    return orb.uniqueId;
                }
            }
            return 0;
        }

        private bool IsEquipOrb(long uniqueId, SimJsonGearData gearData = null)
        {
            // Returns true only when the orb is free: it is not socketed in any gear other than
            // the one passed in, and not already reserved in setUniqueId_. The passed gear is
            // skipped so that its own orbs can be assigned again.
            foreach (SimJsonGearData data in SimParamManager.jsonEquipDatas.gear) {
                // 変更中のオーブかどうか
                if (gearData != null && gearData.uniqueId == data.uniqueId) {
                    continue;
                }
                foreach (SimJsonOrbData orb in data.orb) {
                    if (orb == null) {
                        continue;
                    }
                    if (orb.uniqueId == uniqueId) {
                        return false;
                    }
                }
            }



            for (int i = 0; i < setUniqueId_.Length; i++) {
                if (uniqueId == setUniqueId_[i]) {
                    return false;
                }
            }
            return true;
        }

        //オーブが差し替えされているかを調べる
        private bool IsChangeOrb()
        {
            // Compares only orb ids, slot by slot, so replacing an orb with another of the same id
            // does not count as a change. Both arrays are indexed by the length of gearData_.orb.
            for (int i = 0; i < gearData_.orb.Length; i++) {
                if (gearData_.orb[i].id != initGearData_.orb[i].id) {
                    return true;
                }
            }
            return false;    
        }

        private void OrbButtonSetup()
        {
            // An occupied slot shows its remove and detail buttons; an empty slot shows its equip
            // button only when slotLevel is above 0.
            int cnt = 0;
            foreach (SimJsonOrbData orb in gearData_.orb) {
                if (orb.id != 0) {
                    view_.gearProfile.orbPlates.orbPlates[cnt].buttonEquip.gameObject.SetActive(false);
                    view_.gearProfile.orbPlates.orbPlates[cnt].buttonRemove.gameObject.SetActive(true);
                    view_.gearProfile.orbPlates.orbPlates[cnt].buttonDetail.gameObject.SetActive(true);
                } else {
                    if (orb.slotLevel > 0) {
                        view_.gearProfile.orbPlates.orbPlates[cnt].buttonEquip.gameObject.SetActive(true);
                    } else {
                        view_.gearProfile.orbPlates.orbPlates[cnt].buttonEquip.gameObject.SetActive(false);
                    }
                    view_.gearProfile.orbPlates.orbPlates[cnt].buttonRemove.gameObject.SetActive(false);
                    view_.gearProfile.orbPlates.orbPlates[cnt].buttonDetail.gameObject.SetActive(false);
                }
                cnt++;
            }
        }

        private void OnPressModelSwitch(int buttonNo)
        {
            // Switches between the gear side and the monster side; the hunter model is shown
            // exactly when the gear side is not selected, the same rule phase 0 applies.
            view_.modelSubSwitch.SetButtonObject(!view_.modelSubSwitch.isSelectGear);
            view_.gearModel.InitRotation(false);
            view_.gearModel.SetDisplayHunterModel(!view_.modelSubSwitch.isSelectGear);
            view_.monsterModel.gameObject.SetActive(view_.modelSubSwitch.isSelectGear);
        }

        private void SetOrbDialogFlg(SimJsonGearData gearData)
        {
            // Only sets flags and never clears them; a flag is cleared only after a successful
            // server removal in phase 203.
            for (int i = 0; i < gearData.orb.Length; i++) {
                if (gearData.orb[i].id != 0) {
                    isShowDialog_[i] = true;
                }
            }
        }

        private void SetTryOrbText()
        {
            bool isOrbChanged = false;

            // Each slot whose id differs from the baseline gets a prompt text, and the OK button
            // is enabled only if at least one slot differs. Matching slots keep whatever text they
            // had.
            for (int i = 0; i < gearData_.orb.Length; i++) {
                if (gearData_.orb[i].id != initGearData_.orb[i].id) {
                    view_.gearProfile.orbPlates.orbPlates[i].textMessage = SysTextData.GetText("equip_orb_push_decide");
                    isOrbChanged = true;
                }
            }

            view_.gearProfile.buttonOrbOk.isEnable = isOrbChanged;
        }

        private void OnPressPotential (int buttonNo)
        {
            // The parameter, rod and extra-affect panes are shown one at a time; each of the three
            // handlers turns the other two off.
            view_.gearProfile.SwitchDisplyRodInfo(false);
            view_.gearProfile.SwitchDisplyExAffect(false);
            view_.gearProfile.SwitchDisplyParameter(gearData_);
        }

        private void OnPressPotentialDetail (int buttonNo)
        {
            var potentialBase = view_.gearProfile.potentialPlate.potentialInfos [buttonNo]._potentialBase;

            inputResult_ = new SimWindowInputResult {
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimPotentialDialogWindow (potentialBase)
            };
            isOpen_ = true;
        }

        private void OrbBreak(long uniqueId)
        {
            // Drops only the first owned orb with the given unique ID from the shared list;
            // nothing changes if none matches.
            for (int i = 0; i < SimParamManager.jsonEquipDatas.orb.Length; i++) {
                if (SimParamManager.jsonEquipDatas.orb[i].uniqueId == uniqueId) {
                    SimParamManager.jsonEquipDatas.orb = BreakOrbAdjust(i);
                    break;
                }
            }
        }
        private SimJsonOrbData[] BreakOrbAdjust(int index)
        {
            // Rebuilds the array without the given index, keeping order; for example, five orbs
            // and index 2 give four.
            List<SimJsonOrbData> list = new List<SimJsonOrbData>();
            for (int i = 0; i < SimParamManager.jsonEquipDatas.orb.Length; ++i) {
                if (i != index) {
                    list.Add(SimParamManager.jsonEquipDatas.orb[i]);
                }
            }
            return list.ToArray();
        }

        private void OnPressDetailAbility(int buttonNo)
        {
            // Both detail buttons open the same dialog type and differ only in the flag passed.
            inputResult_ = new SimWindowInputResult {
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimGearDetailDialogWindow(gearData_, true)
            };
            isOpen_ = true;
        }

        private void OnPressDetailBurst(int buttonNo)
        {
            inputResult_ = new SimWindowInputResult {
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimGearDetailDialogWindow(gearData_, false)
            };
            isOpen_ = true;
        }

        private void OnPressRodInfo(int buttonNo)
        {
            view_.gearProfile.SetSwitchDisplyParameter(gearData_, false);
            view_.gearProfile.SwitchDisplyExAffect(false);
            view_.gearProfile.SwitchDisplyRodInfo(true);
        }

        private void OnPressRodDetail (int buttonNo)
        {
            // Finds the rod info list for this gear's id and opens the entry at the pressed index;
            // a null entry does nothing.
            var rodInfo = SimParamManager.jsonGameBaseData.rodInfo.Find (
                p => p.gearId == gearData_.id).info [buttonNo];

            if (rodInfo == null) {
                return;
            }

            var rodInfoData = rodInfo;

            inputResult_ = new SimWindowInputResult {
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimRodInfoDialogWindow (rodInfoData)
            };
            isOpen_ = true;
        }

        private void OnPressOrbSlot(int buttonNo)
        {
            view_.gearProfile.SwitchDisplyOrbSlot(true);
        }

        private void OnPressOrbSlotClose(int buttonNo)
        {
            view_.gearProfile.SwitchDisplyOrbSlot(false);
        }

        private void OnPressAffectExInfo(int buttonNo)
        {
            view_.gearProfile.SetSwitchDisplyParameter(gearData_, false);
            view_.gearProfile.SwitchDisplyRodInfo(false);
            view_.gearProfile.SwitchDisplyExAffect(true);
        }

        private void OnPressAffectExDetail(int buttonNo)
        {
            // The entry at the pressed index of the gear's extra-affect data is opened in a
            // dialog; a null entry does nothing.
            var gearBase = SimBaseDataUtil.GetBaseData(gearData_);
            var affectEx = SimBaseDataUtil.GetGearAffectExInfo(gearBase);

            var affectDatas = affectEx.datas;

            var data = affectDatas[buttonNo];

            if (data == null) {
                return;
            }

            inputResult_ = new SimWindowInputResult {
                changeType = SimWindowChangeType.Open,
                nextWindow = new SimAffectExInfoDialogWindow(data)
            };
            isOpen_ = true;
        }
    }
}
