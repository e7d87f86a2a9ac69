/*
 * Drives the moncore detail window for one hunter of one deck, where the parallel arrays
 * moncoreWeapon, moncoreHelmet, moncoreArmor and moncoreGauntlet are read index by index as one
 * slot. The constructor builds the ability and potential lists from the live deck entry and takes
 * a snapshot of the four arrays in tempHunterData. cmdCreate and cmdInput are state machines on
 * the inherited phase counter, advanced one step per call. Button callbacks only set inputResult_,
 * changeRequest_ or a flag, and cmdInput acts on them on its next call, so callbacks are attached
 * in initInput_ and detached before any wait or exit. Saving sends the whole deck as one
 * comma-separated string, and leaving with unsaved changes asks for confirmation and, on OK,
 * writes the snapshot back over the live arrays.
 */
using UnityEngine;
using System;
using DRAROTEC;
using System.Collections.Generic;

namespace Simulation
{
//モンコアの詳細を操作するクラス
public class SimEquipMoncoreWindow : SimWindowBase
{
    /// <summary>
    /// Button numbers of the four parts; addCallback_ and SetMoncoreIcon assign buttonNo in this
    /// same order, and OnPressEquipChange switches on these values.
    /// </summary>
    const int GEAR_TYPE_WEAPON = 0;
    const int GEAR_TYPE_HELMET = 1;
    const int GEAR_TYPE_ARMOR = 2;
    const int GEAR_TYPE_GAUNTLET = 3;

    /// <summary>
    /// Rebuilt from the live deck entry by SetMoncoreAbilityList; OnPressAbilityDetile hands the
    /// list to its dialog as last built.
    /// </summary>
    private List<SimJsonAbilityBaseData> moncoreAbilityList = new List<SimJsonAbilityBaseData> ();
    private List<SimJsonGearPotentialBaseData> moncorePotentialList = new List<SimJsonGearPotentialBaseData> ();
    GearBurstBaseNameClass moncoreBurstClass;

    private SimJsonGearData[] beforeGearData_ = new SimJsonGearData[4];
    /// <summary>
    /// Icon objects per view slot: index 3 holds the weapon icon and 0, 1, 2 hold helmet, armor and
    /// gauntlet, matching view_.equipMoncore.gearIconTrans rather than the GEAR_TYPE numbers.
    /// </summary>
    private GameObject[] gearIconObj = new GameObject[4];
    private SimEquipMoncoreView	view_;

    /// <summary>
    /// Set either by a button callback or from SimUIManager.inputResult; once non-null, phase 1 of
    /// cmdInput either opens the confirmation dialog or finishes with it.
    /// </summary>
    private SimWindowInputResult inputResult_;
    /// <summary>
    /// Request of the Yes/No dialog; phase 401 reads its result.
    /// </summary>
    private SysCommandRequest cmdRequest_;
    private int deckId_;
    private int hunterId_;
    private SimJsonHunterData hunterData_;
    /// <summary>
    /// Snapshot of the selected hunter's four moncore arrays as of opening or the last save.
    /// CheckChangeMoncoreData compares the live arrays with it, and confirmed exits copy it back
    /// over them.
    /// </summary>
    private SimJsonHunterData tempHunterData;
    private SimJsonGearData equipGearData_;

    /// <summary>
    /// Passed unchanged to every SimEquipMoncoreSelectWindow this window opens.
    /// </summary>
    private int moncoreNo_;

    /// <summary>
    /// Maps a hunter index to its distance from hunterId_; filled by SetRefHunterId.
    /// </summary>
    private int[] refHunterId_;
    /// <summary>
    /// Set when the exit dialog is answered with OK; cmdRelease then restores the snapshot.
    /// </summary>
    private bool moncoreEquipReturn_;

    //装備変更リクエスト
    private SimSeqHttpRequestChangeEquip changeRequest_;

    //ステータス補化ボタンをタップしたかの情報
    private bool strengtButtonTap;
    /// <summary>
    /// The lists are built from the live deck entry first and the snapshot is taken last, so it
    /// equals the arrays as they stand when the window opens. hunterId_ indexes the three-element
    /// refHunterId_, so it has to be 0, 1 or 2.
    /// </summary>
    public SimEquipMoncoreWindow(int deckId , int hunterId , int moncoreNo = 0)
    {
        deckId_ = deckId;
        hunterId_ = hunterId;
        moncoreNo_ = moncoreNo;

        //モンコアデータを取得
        SetMoncoreAbilityList ();
        SetMoncorePotentialList ();

        SetRefHunterId ();

        //テンポラリ用のデータを準備
        CopyTmpData ();
    }

    /// <summary>
    /// テンポラリ用データ作成
    /// </summary>
    private void CopyTmpData()
    {
        // Returning here keeps whatever snapshot was already held, or null on the first call,
        // which CheckChangeMoncoreData treats as changed.
        SimJsonHunterData tmpData = SimParamManager.jsonDeckDatas [deckId_].hunterData [hunterId_];
        if (tmpData == null) {
            return;
        }
        tempHunterData = new SimJsonHunterData ();

        int moncoreLength = tmpData.moncoreWeapon.Length;
        // On unequal lengths the new snapshot keeps null arrays, which CheckChangeMoncoreData also
        // reports as changed.
        if (moncoreLength != tmpData.moncoreHelmet.Length || moncoreLength != tmpData.moncoreArmor.Length || moncoreLength != tmpData.moncoreGauntlet.Length) {
            return;
        }

        // New arrays are made so that replacing the live arrays later does not reach the snapshot;
        // the elements are the same gear objects the live arrays hold.
        tempHunterData.moncoreWeapon = new SimJsonGearData[tmpData.moncoreWeapon.Length];
        tempHunterData.moncoreHelmet = new SimJsonGearData[tmpData.moncoreWeapon.Length];
        tempHunterData.moncoreArmor = new SimJsonGearData[tmpData.moncoreWeapon.Length];
        tempHunterData.moncoreGauntlet = new SimJsonGearData[tmpData.moncoreWeapon.Length];

        for (int i = 0; i < tmpData.moncoreWeapon.Length; i++) {
            tempHunterData.moncoreWeapon [i] = tmpData.moncoreWeapon [i];
            tempHunterData.moncoreHelmet [i] = tmpData.moncoreHelmet [i];
            tempHunterData.moncoreArmor [i] = tmpData.moncoreArmor [i];
            tempHunterData.moncoreGauntlet [i] = tmpData.moncoreGauntlet [i];
        }
    }

    //ウィンドウの初期化
    //結果生成
    //      viewの結果としてViewBaseを返却する
    public override SimViewBase	OnInitialize()
    {
        menuTitle = "モンコア詳細";

        //Viewの生成
        view_ = new SimEquipMoncoreView();
        view_.Setup ();

        return view_;
    }

    /// <summary>
    /// アビリティリストの生成
    /// </summary>
    private void SetMoncoreAbilityList ()
    {
        moncoreAbilityList.Clear ();

        //generate list
        SimJsonHunterData data = SimParamManager.jsonDeckDatas [deckId_].hunterData [hunterId_];
        // Only indices present in all four arrays are read; with lengths 2, 2, 1 and 2 only slot 0
        // is used.
        int moncoreLength = Math.Min (data.moncoreWeapon.Length, data.moncoreArmor.Length);
        moncoreLength = Math.Min (data.moncoreGauntlet.Length, moncoreLength);
        moncoreLength = Math.Min (data.moncoreHelmet.Length, moncoreLength);

        for (int i = 0; i < moncoreLength; i++) {
            // A slot counts only if all four parts are equipped (id not 0) and all come from the
            // weapon part's monster.
            if (data.moncoreWeapon [i].id == 0 || data.moncoreArmor [i].id == 0 || data.moncoreGauntlet [i].id == 0 || data.moncoreHelmet [i].id == 0) {
                continue;
            }
            if (SimBaseDataUtil.GetBaseData(data.moncoreWeapon [i]).monsterId != SimBaseDataUtil.GetBaseData(data.moncoreHelmet [i]).monsterId
                || SimBaseDataUtil.GetBaseData(data.moncoreWeapon [i]).monsterId != SimBaseDataUtil.GetBaseData(data.moncoreArmor [i]).monsterId
                || SimBaseDataUtil.GetBaseData(data.moncoreWeapon [i]).monsterId != SimBaseDataUtil.GetBaseData(data.moncoreGauntlet [i]).monsterId
            ) {
                continue;
            }

            // The effect level is the sum of the four parts' levels, for example 3 + 2 + 4 + 1 =
            // 10.
            int targetMoncoreLevel = data.moncoreWeapon [i].moncoreLevel + 
                data.moncoreHelmet [i].moncoreLevel + 
                data.moncoreArmor [i].moncoreLevel + 
                data.moncoreGauntlet [i].moncoreLevel;

			// Category 1 selects the ability entries of the weapon part's monster; the potential
			// and burst builders ask for 2 and 3.
			SimJsonAbilityMoncoreBaseData[] worklist = SimBaseDataUtil.GetMoncoreBaseData (SimBaseDataUtil.GetBaseData(data.moncoreWeapon [i]).monsterId , 1);
            foreach(SimJsonAbilityMoncoreBaseData work in worklist){
                SimJsonAbilityBaseData viewAbility = SimBaseDataUtil.GetAbilityBaseData (work.effect_id);
                // The calculation also receives the hunter's main weapon; the cast to int drops
                // any fraction of the result.
                int damege = (int) SimMoncoreUtil.CalcEffectValueLvLimit (targetMoncoreLevel, work.effect1_min, work.effect1_max, work.level_max, work.level_curve , data.weapon);
                viewAbility.name = work.name;
                // The placeholder for this entry's effectNo is replaced by the value: with
                // effectNo 1 and value 12, "Attack +[arg 1]" becomes "Attack +12".
                viewAbility.detail = work.detail.Replace ("[arg " + work.effectNo + "]" , damege.ToString());

                moncoreAbilityList.Add (viewAbility);
            }
        }
    }

    /// <summary>
    /// ポテンシャルリストの生成
    /// </summary>
    private void SetMoncorePotentialList ()
    {
        moncorePotentialList.Clear ();

        //generate list
        SimJsonHunterData data = SimParamManager.jsonDeckDatas [deckId_].hunterData [hunterId_];
        int moncoreLength = Math.Min (data.moncoreWeapon.Length, data.moncoreArmor.Length);
        moncoreLength = Math.Min (data.moncoreGauntlet.Length, moncoreLength);
        moncoreLength = Math.Min (data.moncoreHelmet.Length, moncoreLength);

        for (int i = 0; i < moncoreLength; i++) {
            if (data.moncoreWeapon [i].id == 0 || data.moncoreArmor [i].id == 0 || data.moncoreGauntlet [i].id == 0 || data.moncoreHelmet [i].id == 0) {
                continue;
            }

            if (SimBaseDataUtil.GetBaseData(data.moncoreWeapon [i]).monsterId != SimBaseDataUtil.GetBaseData(data.moncoreHelmet [i]).monsterId
                || SimBaseDataUtil.GetBaseData(data.moncoreWeapon [i]).monsterId != SimBaseDataUtil.GetBaseData(data.moncoreArmor [i]).monsterId
                || SimBaseDataUtil.GetBaseData(data.moncoreWeapon [i]).monsterId != SimBaseDataUtil.GetBaseData(data.moncoreGauntlet [i]).monsterId
            ) {
                continue;
            }

            int targetMoncoreLevel = data.moncoreWeapon [i].moncoreLevel + 
                data.moncoreHelmet [i].moncoreLevel + 
                data.moncoreArmor [i].moncoreLevel + 
                data.moncoreGauntlet [i].moncoreLevel;

			// Same slot filter and level sum as the ability list, but category 2 entries resolved
			// through the gear potential table.
			SimJsonAbilityMoncoreBaseData[] workPotentialList = SimBaseDataUtil.GetMoncoreBaseData (SimBaseDataUtil.GetBaseData(data.moncoreWeapon [i]).monsterId , 2);
            foreach (SimJsonAbilityMoncoreBaseData work in workPotentialList) {
                SimJsonGearPotentialBaseData baseData = SimBaseDataUtil.GetGearPotentialBaseData (work.effect_id);
                int damege = (int) SimMoncoreUtil.CalcEffectValueLvLimit (targetMoncoreLevel, work.effect1_min, work.effect1_max, work.level_max, work.level_curve , data.weapon);
                // The computed value goes into a copy, so the shared base data keeps its
                // placeholder for later builds.
                SimJsonGearPotentialBaseData potentialData = new SimJsonGearPotentialBaseData { id = baseData.id, name = baseData.name, affectId = baseData.affectId, affectValue = baseData.affectValue, iconId = baseData.iconId };
                potentialData.detail = baseData.detail.Replace ("[arg " + work.effectNo + "]" , damege.ToString());
                moncorePotentialList.Add (potentialData);
            }
        }
    }
    /// <summary>
    /// モンコアバーストアビリティのリストを設定
    /// </summary>
    private void SetMoncoreBurstList (int pos)
    {
        // Stays null when no slot qualifies or no category 3 entry exists, which
        // OnPressMonsterBurstDetile checks before opening its dialog.
        moncoreBurstClass = null;
        //generate list
        SimJsonHunterData data = SimParamManager.jsonDeckDatas [deckId_].hunterData [pos];
        int moncoreLength = Math.Min (data.moncoreWeapon.Length, data.moncoreArmor.Length);
        moncoreLength = Math.Min (data.moncoreGauntlet.Length, moncoreLength);
        moncoreLength = Math.Min (data.moncoreHelmet.Length, moncoreLength);

        for (int i = 0; i < moncoreLength; i++) {
            if (data.moncoreWeapon [i].id == 0 || data.moncoreArmor [i].id == 0 || data.moncoreGauntlet [i].id == 0 || data.moncoreHelmet [i].id == 0) {
                continue;
            }

            if (SimBaseDataUtil.GetBaseData(data.moncoreWeapon [i]).monsterId != SimBaseDataUtil.GetBaseData(data.moncoreHelmet [i]).monsterId
                || SimBaseDataUtil.GetBaseData(data.moncoreWeapon [i]).monsterId != SimBaseDataUtil.GetBaseData(data.moncoreArmor [i]).monsterId
                || SimBaseDataUtil.GetBaseData(data.moncoreWeapon [i]).monsterId != SimBaseDataUtil.GetBaseData(data.moncoreGauntlet [i]).monsterId
            ) {
                continue;
            }

            int targetMoncoreLevel = data.moncoreWeapon [i].moncoreLevel + 
                data.moncoreHelmet [i].moncoreLevel + 
                data.moncoreArmor [i].moncoreLevel + 
                data.moncoreGauntlet [i].moncoreLevel;

            SimJsonAbilityMoncoreBaseData[] burstWorkList = SimBaseDataUtil.GetMoncoreBaseData (SimBaseDataUtil.GetBaseData(data.moncoreWeapon [i]).monsterId, 3);
            // The break leaves only this inner loop, so each qualifying slot keeps just its first
            // burst entry and a later qualifying slot overwrites an earlier one.
            foreach (SimJsonAbilityMoncoreBaseData work in burstWorkList) {
                int damege = (int) SimMoncoreUtil.CalcEffectValueLvLimit (targetMoncoreLevel, work.effect1_min, work.effect1_max, work.level_max, work.level_curve , data.weapon);
                SimJsonMonsterBaseData monsterData = SimBaseDataUtil.GetMonsterBaseData (work.monsterId);
                moncoreBurstClass = new GearBurstBaseNameClass ();
                moncoreBurstClass.burstId = work.effect_id;
                moncoreBurstClass.name = work.name;
                // The monster name comes from the entry's own monsterId, not from the gear.
                moncoreBurstClass.monsterName = monsterData.name;
                moncoreBurstClass.detail = work.detail.Replace ("[arg " + work.effectNo + "]" , damege.ToString());
                break;
            }
        }
    }

    /// <summary>
    /// 紐づくの武器,頭,鎧,ガントレットを入れ替え
    /// </summary>
    private void SetRefHunterId ()
    {
        // Walks three indices starting at hunterId_ and wraps after 2, giving each hunter its
        // distance from the selected one. With hunterId_ 1: ref[1]=0, ref[2]=1, ref[0]=2.
        // refHunterId_[hunterId_] is therefore 0 for every valid hunterId_.
        refHunterId_ = new int[3];
        int hunterNo = hunterId_;
        for (int i = 0; i < 3; i++) {
            refHunterId_ [hunterNo] = i;
            hunterNo++;
            if (hunterNo > 2) {
                hunterNo = 0;
            }
        }
    }
    //画面生成
    public override void cmdCreate()
    {
        // One step per call: phase 0 only advances, phase 1 hands creation to the view and waits
        // for it, phase 2 loads the hunter model once the view exists and finishes.
        switch(phase){
        case 0:
            phase++;
            break;

        case 1:
            WaitCommand(view_, view_.cmdCreate);
            phase++;
            break;

        case 2:
            //ハンターモデルを設定する
            view_.equipModel.ModelSetup (deckId_,hunterId_);
            Done(null);
            break;
        }
    }

    //入力判定
    public override	void	cmdInput()
    {
        switch(phase)
        {
        // Phase 0 prepares input and leaves the phase at 1.
        case 0:
            initInput_ ();
            break;
        case 1:
            //入力待
            //request待ち
            if (changeRequest_ != null) {
                waitChangeRequest_ ();
                break;
            }

            //入力結果が生成されていない
            if(inputResult_ == null)
            {
                //入力処理
                inputResult_ = SimUIManager.inputResult;

                if (inputResult_ == null) {
                    return;
                }
            }

            // Leaving, opening another window or going to the strengthen screen all count as
            // leaving the current set.
            if(
                inputResult_.changeType == SimWindowChangeType.Top
                || inputResult_.changeType == SimWindowChangeType.Back 
                || inputResult_.changeType == SimWindowChangeType.Open
                || strengtButtonTap
            ){
                // An undimmed decide button means the live set is complete and differs from the
                // snapshot, so there are unsaved changes to confirm; otherwise the window finishes
                // at once.
                if (!view_.equipMoncore.equipDecideButton.isDim) {
                    //モンコアを変更しているか
                    SimSeqMessageDialog window = SimSeqMessageDialog.CreateYesNo (SysTextData.GetText ("equip_moncore_change_text"), SysUIPanelId.Dialog);
                    // The dialog's request is kept so its result can be read in phase 401.
                    cmdRequest_ = window.request;
                    waitDialog_ ();
                    break;
                }
            }

            // Callbacks are detached and button pressing ended before the result is handed back.
            removeCallback_ ();
            SimUIManager.EndAcceptButtonPress ();
            Done(inputResult_);
            break;
        //モンコア装備変更の場合
        case 200:
            waitChangeRequest_ ();
            break;
        //Yes or Noで分岐
        case 400:
            // waitDialog_ sets phase 400 and then 401 itself, so this branch only re-enters it.
            waitDialog_ ();
            break;
        case 401:
            // Result 2 is OK and 1 is Cancel; any other value leaves the phase at 401.
            switch((int) cmdRequest_.result)
            {
            case 2: //OK
                {
                    // With OK the unsaved set is dropped: cmdRelease copies the snapshot back.
                    moncoreEquipReturn_ = true;
                    // For the strengthen button the snapshot arrays replace the live ones right
                    // away and icons and lists are redrawn from them.
                    if (strengtButtonTap) {
                        SimJsonHunterData targetHunterData = SimParamManager.jsonDeckDatas [deckId_].hunterData [hunterId_];
                        if (tempHunterData != null && targetHunterData != null) {
                            if (tempHunterData.moncoreWeapon != null) {
                                targetHunterData.moncoreWeapon = tempHunterData.moncoreWeapon;
                            }
                            if (tempHunterData.moncoreHelmet != null) {
                                targetHunterData.moncoreHelmet = tempHunterData.moncoreHelmet;
                            }
                            if (tempHunterData.moncoreArmor != null) {
                                targetHunterData.moncoreArmor = tempHunterData.moncoreArmor;
                            }
                            if (tempHunterData.moncoreGauntlet != null) {
                                targetHunterData.moncoreGauntlet = tempHunterData.moncoreGauntlet;
                            }
                            SetMoncoreIcon ();
                        }
                    }
                    Done(inputResult_);
                }
                break;
            case 1: //Cancel
                // Cancel returns to waiting for input, with results cleared and callbacks attached
                // again.
                initInput_ ();
                break;
            }
            break;
        }
    }

    //入力待場合の初期化
    private void initInput_()
    {
        // Resets all per-input state; the phase ends at 1, where cmdInput waits for a result.
        phase = 0;
        inputResult_ = null;
         
        changeRequest_ = null;
        cmdRequest_ = null;

        moncoreEquipReturn_ = false;
        strengtButtonTap = false;

        //コールバックを追加
        addCallback_();
        // Scrolling of the hunter model view stays off while this window takes input.
        view_.equipModel.ScrollView.enableScroll = false;

        //マルチタッチをofにする.
        SimUIManager.BeginAcceptButtonPress();
        phase++;
    }

    //装備変更リクエストの完了待ち
    private void waitChangeRequest_()
    {
        // Runs on every poll while the request is pending, repeating the detach and the end of
        // button pressing each time.
        removeCallback_ ();
        SimUIManager.EndAcceptButtonPress ();

        //通信待ち
        if (changeRequest_.request.isDone == false) {
            return;
        }
        // On result code 0 the server's deck data replaces the local deck array; on any other code
        // the local data is left as it is.
        if (changeRequest_.resCode == 0) {
            SimParamManager.jsonDeckDatas = changeRequest_.jsonResult.deckData;
        }
        // Icons and lists are redrawn from the current data before input resumes.
        SetMoncoreIcon ();
        initInput_ ();
    }

    //確認ダイアログの結果待ち
    private void waitDialog_()
    {
        // Phase 400 then 401: WaitRequest receives the dialog request, and phase 401 reads its
        // result.
        phase = 400;
        removeCallback_ ();
        //マルチタッチをonにする.
        SimUIManager.EndAcceptButtonPress();
        WaitRequest(cmdRequest_);
        phase++;
    }

    //表示
    public override void	cmdShow()
    {
        //setup button dim
        if (!NowHunterMoncoreCheck ()) {
            view_.equipMoncore.equipDecideButton.isDim = true;
        }else{
            view_.equipMoncore.equipDecideButton.isDim = false;
        }

        //change moncore check
        if (!CheckChangeMoncoreData ()) {
            view_.equipMoncore.equipDecideButton.isDim = true;
        }


        SetMoncoreIcon ();
        SimUIManager.ticker.Setup (10033);
        SelfCommand(base.cmdShow , args[0]);
        Done(null);
    }

    //終了
    public override void	cmdRelease()
    {
        //NewをOffにしておく.
        if (SimParamManager.jsonEquipDatas != null) {
            foreach(SimJsonGearData gear in SimParamManager.jsonEquipDatas.gear){
                if(gear.isNew){
                    gear.isNew = false;
                }
            }
        }

        //モンコアが正しく揃っていない場合は外す
        if (!NowHunterMoncoreCheck ()) {
            OnPressEquipRemove (0);
        }

        //戻った場合は、tempデータに入れ替える.
        if (moncoreEquipReturn_)
        {                   
            SimJsonHunterData targetHunterData = SimParamManager.jsonDeckDatas [deckId_].hunterData [hunterId_];
            if (tempHunterData != null && targetHunterData != null) {
                if (tempHunterData.moncoreWeapon != null) {
                    targetHunterData.moncoreWeapon = tempHunterData.moncoreWeapon;
                }
                if (tempHunterData.moncoreHelmet != null) {
                    targetHunterData.moncoreHelmet = tempHunterData.moncoreHelmet;
                }
                if (tempHunterData.moncoreArmor != null) {
                    targetHunterData.moncoreArmor = tempHunterData.moncoreArmor;
                }
                if (tempHunterData.moncoreGauntlet != null) {
                    targetHunterData.moncoreGauntlet = tempHunterData.moncoreGauntlet;
                }
            }
       }

        Done(null);
    }

    /// <summary>
    /// モンコアアイコン表示
    /// </summary>
    private void SetMoncoreIcon ()
    {
        // This local hides the field of the same name and holds the live deck entry, not the
        // snapshot.
        SimJsonHunterData tempHunterData = SimParamManager.jsonDeckDatas [deckId_].hunterData [hunterId_];
        // For each part every slot is visited and the last one decides: an empty part destroys its
        // icon, an equipped one creates the icon if missing and sets it up. The weapon goes to
        // icon slot 3 with buttonNo 0.
        for (int i = 0; i < tempHunterData.moncoreWeapon.Length; i++) {
            if (tempHunterData.moncoreWeapon [i].id == 0) {

                if (gearIconObj [3] != null) {
                    GameObject.Destroy (gearIconObj [3]);
                }

            } else {
                if (gearIconObj [3] == null) {
                    gearIconObj [3] = SysGameObjectExtension.InstantiateAsChild (SimResourceManager.GetPrefab ("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"), view_.equipMoncore.gearIconTrans [3]);
                }
                gearIconObj [3].GetComponent<SimUIGearIcon> ().Setup (tempHunterData.moncoreWeapon [i],false,true);
                gearIconObj [3].GetComponent<SimUIGearIcon> ().showLabel = SimUIGearIcon.IconLabel.Level;
                gearIconObj [3].GetComponent<SimUIGearIcon> ().button.onPressOn += OnPressEquipChange;
                gearIconObj [3].GetComponent<SimUIGearIcon> ().button.buttonNo = 0;
            }
        }
        // Helmet: icon slot 0, buttonNo 1.
        for (int i = 0; i < tempHunterData.moncoreHelmet.Length; i++) {
            if (tempHunterData.moncoreHelmet [i].id == 0) {

                if (gearIconObj [0] != null) {
                    GameObject.Destroy (gearIconObj [0]);
                }
            } else {
                if (gearIconObj [0] == null) {
                    gearIconObj [0] = SysGameObjectExtension.InstantiateAsChild (SimResourceManager.GetPrefab ("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"), view_.equipMoncore.gearIconTrans [0]);
                }
                gearIconObj [0].GetComponent<SimUIGearIcon> ().Setup (tempHunterData.moncoreHelmet [i], false, true);
                gearIconObj [0].GetComponent<SimUIGearIcon> ().showLabel = SimUIGearIcon.IconLabel.Level;
                gearIconObj [0].GetComponent<SimUIGearIcon> ().button.onPressOn += OnPressEquipChange;
                gearIconObj [0].GetComponent<SimUIGearIcon> ().button.buttonNo = 1;
            }
        }
        // Armor: icon slot 1, buttonNo 2.
        for (int i = 0; i < tempHunterData.moncoreArmor.Length; i++) {
            if (tempHunterData.moncoreArmor [i].id == 0) {

                if (gearIconObj [1] != null) {
                    GameObject.Destroy (gearIconObj [1]);
                }
            } else {

                if (gearIconObj [1] == null) {
                    gearIconObj [1] = SysGameObjectExtension.InstantiateAsChild (SimResourceManager.GetPrefab ("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"), view_.equipMoncore.gearIconTrans [1]);
                }
                gearIconObj [1].GetComponent<SimUIGearIcon> ().Setup (tempHunterData.moncoreArmor [i], false, true);
                gearIconObj [1].GetComponent<SimUIGearIcon> ().showLabel = SimUIGearIcon.IconLabel.Level;
                gearIconObj [1].GetComponent<SimUIGearIcon> ().button.onPressOn += OnPressEquipChange;
                gearIconObj [1].GetComponent<SimUIGearIcon> ().button.buttonNo = 2;
            }
        }
        // Gauntlet: icon slot 2, buttonNo 3.
        for (int i = 0; i < tempHunterData.moncoreGauntlet.Length; i++) {
            if (tempHunterData.moncoreGauntlet [i].id == 0) {

                if (gearIconObj [2] != null) {
                    GameObject.Destroy (gearIconObj [2]);
                }

            } else {
                if (gearIconObj [2] == null) {
                    gearIconObj [2] = SysGameObjectExtension.InstantiateAsChild (SimResourceManager.GetPrefab ("Assets/Sim Assets/Interfaces/Prefabs/Icon/SimUIGearIcon.prefab"), view_.equipMoncore.gearIconTrans [2]);
                }
                gearIconObj [2].GetComponent<SimUIGearIcon> ().Setup (tempHunterData.moncoreGauntlet [i], false, true);
                gearIconObj [2].GetComponent<SimUIGearIcon> ().showLabel = SimUIGearIcon.IconLabel.Level;
                gearIconObj [2].GetComponent<SimUIGearIcon> ().button.onPressOn += OnPressEquipChange;
                gearIconObj [2].GetComponent<SimUIGearIcon> ().button.buttonNo = 3;
            }
        }

        // All three lists are rebuilt from the live entry and handed to the view together.
        SetMoncoreAbilityList ();
        SetMoncorePotentialList ();
        SetMoncoreBurstList (hunterId_);

        view_.equipMoncore.SetupParameter (tempHunterData,moncorePotentialList,moncoreAbilityList , moncoreBurstClass);
    }

    /// <summary>
    /// 装備除去ボタン
    /// </summary>
    private void OnPressEquipRemove(int buttonNo)
    {
        //装備を削除する処理
        for (int i = 0; i < gearIconObj.Length; i++) {
            if (gearIconObj [i] != null) {
                GameObject.Destroy (gearIconObj [i]);
            }
        }
        SimJsonHunterData targetHunterData = SimParamManager.jsonDeckDatas [deckId_].hunterData [hunterId_];
        // New arrays with fresh default entries are built instead of changing the existing gear
        // objects, which the snapshot shares. All four take the weapon array's length.
        targetHunterData.moncoreWeapon = new SimJsonGearData[targetHunterData.moncoreWeapon.Length];
        targetHunterData.moncoreHelmet = new SimJsonGearData[targetHunterData.moncoreWeapon.Length];
        targetHunterData.moncoreArmor = new SimJsonGearData[targetHunterData.moncoreWeapon.Length];
        targetHunterData.moncoreGauntlet = new SimJsonGearData[targetHunterData.moncoreWeapon.Length];
        for (int i = 0; i < targetHunterData.moncoreWeapon.Length; i++) {
            targetHunterData.moncoreWeapon [i] = new SimJsonGearData ();
            targetHunterData.moncoreHelmet [i] = new SimJsonGearData ();
            targetHunterData.moncoreArmor [i] = new SimJsonGearData ();
            targetHunterData.moncoreGauntlet [i] = new SimJsonGearData ();
        }

        SetMoncoreAbilityList ();
        SetMoncorePotentialList ();
        SetMoncoreBurstList (hunterId_);
        view_.equipMoncore.SetupParameter (targetHunterData,moncorePotentialList,moncoreAbilityList , moncoreBurstClass);

        // Here the decide button follows only the change check.
        view_.equipMoncore.equipDecideButton.isDim = !CheckChangeMoncoreData ();
    }

    //コールバックを追加
    private void addCallback_()
    {
        // Subscribes the window's handlers to the view's buttons.
        view_.equipMoncore.equipDecideButton.onPressOn += OnPressEquipDecide;
        view_.equipMoncore.equipRemoveButton.onPressOn += OnPressEquipRemove;    
        view_.equipMoncore.potentialButton.onPressOn += OnPressPotentialDetail;
        view_.equipMoncore.monsterBurstButton.onPressOn += OnPressMonsterBurstDetile;
        view_.equipMoncore.moncoreAbilityButton.onPressOn += OnPressAbilityDetile;
        view_.equipMoncore.zoomButton.onPressOn += OnPressZoom;
        view_.equipMoncore.strengtButton.onPressOn += OnPressStrengtButton;	
        // equipButtons are numbered from 0 in list order, so that order has to match the GEAR_TYPE
        // constants.
        int buttonNum = 0;
        foreach (SimUIButton moncoreButton in view_.equipMoncore.equipButtons) {
            moncoreButton.onPressOn += OnPressEquipChange;
            moncoreButton.buttonNo = buttonNum;
            buttonNum++;
        }
    }
    /// <summary>
    /// Undoes addCallback_ for the named buttons and removes OnPressEquipChange from every existing
    /// gear icon.
    /// </summary>
    private void removeCallback_()
    {
        //押下時のメソッドを削除
        view_.equipMoncore.equipDecideButton.onPressOn -= OnPressEquipDecide;
        view_.equipMoncore.equipRemoveButton.onPressOn -= OnPressEquipRemove;
        view_.equipMoncore.potentialButton.onPressOn -= OnPressPotentialDetail;
        view_.equipMoncore.monsterBurstButton.onPressOn -= OnPressMonsterBurstDetile;
        view_.equipMoncore.moncoreAbilityButton.onPressOn -= OnPressAbilityDetile;
        view_.equipMoncore.zoomButton.onPressOn -= OnPressZoom;
        view_.equipMoncore.strengtButton.onPressOn -= OnPressStrengtButton;
        for (int i = 0; i < gearIconObj.Length; i++) {
            if (gearIconObj [i] != null) {
                gearIconObj [i].GetComponent<SimUIGearIcon> ().button.onPressOn -= OnPressEquipChange;
            }
        }
    }

    /// <summary>
    /// ステータス補化ボタンを押した時のイベント
    /// </summary>
    private void OnPressStrengtButton(int buttonNo)
    {
        // The flag makes phase 1 of cmdInput treat this as leaving, so unsaved changes bring up
        // the confirmation dialog.
        strengtButtonTap = true;
        inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimStrengthMoncoreSelectWindow(0)};
    }

    /// <summary>
    /// 変更ボタンを押した時のイベント
    /// </summary>
    private void OnPressEquipDecide(int buttonNo)
    {
        //モンコアが揃っていない
        bool isEquip = false;
        // Nothing is sent unless the set is complete and differs from the snapshot.
        isEquip = NowHunterMoncoreCheck ();
        if (!isEquip) {
            return;
        }

        //モンコアを変更しているか
        if (!CheckChangeMoncoreData ()) {
            return;
        }

        changeRequest_ = null;
        string equipString = string.Empty;
        // Format: 1-based deck number, then for each hunter gender, the four main gear uniqueIds,
        // npcAiType, a slot count and four moncore uniqueIds per slot, each value followed by a
        // comma. A hunter with no moncore arrays is sent as count 1 and four zeros. Example for
        // deck 0 and a one-slot hunter: "1,g,w,h,a,t,n,1,mw,mh,ma,mt,".
        equipString += (deckId_ + 1) + ",";
        foreach (SimJsonHunterData hunter in SimParamManager.jsonDeckDatas[deckId_].hunterData) {
            equipString += hunter.gender + ",";
            equipString += hunter.weapon.uniqueId + ",";
            equipString += hunter.helmet.uniqueId + ",";
            equipString += hunter.armor.uniqueId + ",";
            equipString += hunter.gauntlet.uniqueId + ",";
            equipString += hunter.npcAiType + ",";

            if (hunter.moncoreWeapon.Length == 0 && hunter.moncoreHelmet.Length == 0 && hunter.moncoreArmor.Length == 0 && hunter.moncoreGauntlet.Length == 0) {
                equipString += "1,";
                equipString += "0,";
                equipString += "0,";
                equipString += "0,";
                equipString += "0,";
            } else {
                equipString += hunter.moncoreWeapon.Length + ",";
                // Helmet, armor and gauntlet are indexed by the weapon array's slot count.
                for (int i = 0; i < hunter.moncoreWeapon.Length; i++) {
                    equipString += hunter.moncoreWeapon[i].uniqueId + ",";
                    equipString += hunter.moncoreHelmet[i].uniqueId + ",";
                    equipString += hunter.moncoreArmor[i].uniqueId + ",";
                    equipString += hunter.moncoreGauntlet[i].uniqueId + ",";
                }
            }
        }
        // Assigning changeRequest_ is what makes cmdInput switch to polling it.
        changeRequest_ = new SimSeqHttpRequestChangeEquip ();
        changeRequest_.equip = equipString;
        changeRequest_.deckNo = deckId_+1;
        for (int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++) {
            // One deckName field per deck, as "index,name" with a 1-based index.
            changeRequest_.AddField ("deckName", (i + 1) + "," + SimParamManager.jsonDeckDatas [i].name);
        }

        // The snapshot is taken now, before the reply, so the current set counts as saved and the
        // decide button dims.
        CopyTmpData ();
        view_.equipMoncore.equipDecideButton.isDim = !CheckChangeMoncoreData ();
    }

    /// <summary>
    /// 装備を変更しているか.
    /// false 変更していない
    /// true  変更している
    /// </summary>
    /// <returns></returns>
    private bool CheckChangeMoncoreData () {
        // True on a missing snapshot, a null snapshot array, a length unlike the live weapon
        // array, a null snapshot entry or any differing uniqueId; a missing live entry gives
        // false. With snapshot weapon uniqueId 500 and live 501 in slot 0 the result is true;
        // false needs every slot to match on all four parts.
        SimJsonHunterData targetHunterData = SimParamManager.jsonDeckDatas [deckId_].hunterData [hunterId_];
        if (targetHunterData == null) {
            return false;
        }

        if (tempHunterData == null) {
            return true;
        }
        if (tempHunterData.moncoreWeapon == null
            || tempHunterData.moncoreHelmet == null
            || tempHunterData.moncoreArmor == null
            || tempHunterData.moncoreGauntlet == null
        ) {
            return true;
        }

        if (tempHunterData.moncoreWeapon.Length != targetHunterData.moncoreWeapon.Length
            || tempHunterData.moncoreHelmet.Length != targetHunterData.moncoreWeapon.Length
            || tempHunterData.moncoreArmor.Length != targetHunterData.moncoreWeapon.Length
            || tempHunterData.moncoreGauntlet.Length != targetHunterData.moncoreWeapon.Length
        ) {
            return true;
        }

        for (int i = 0; i < targetHunterData.moncoreWeapon.Length; i++) {
            if (tempHunterData.moncoreWeapon [i] != null
                && tempHunterData.moncoreHelmet [i] != null
                && tempHunterData.moncoreArmor [i] != null
                && tempHunterData.moncoreGauntlet [i] != null
            ) {
                if (targetHunterData.moncoreWeapon [i].uniqueId != tempHunterData.moncoreWeapon [i].uniqueId
                    || targetHunterData.moncoreHelmet [i].uniqueId != tempHunterData.moncoreHelmet [i].uniqueId
                    || targetHunterData.moncoreArmor [i].uniqueId != tempHunterData.moncoreArmor [i].uniqueId
                    || targetHunterData.moncoreGauntlet [i].uniqueId != tempHunterData.moncoreGauntlet [i].uniqueId
                ) {
                    return true;
                }
            } else {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// ハンターのモンコア装備が正しい状態かのチェック
    /// </summary>
    private bool NowHunterMoncoreCheck ()
    {
        // Only slot 0 is judged, as every branch of the loop body returns. Equal lengths are
        // required; empty arrays or a slot 0 with all four ids 0 count as valid, while a partly
        // filled slot 0 or parts from different monsters count as invalid.
        SimJsonHunterData nowData = SimParamManager.jsonDeckDatas [deckId_].hunterData [hunterId_];
        if (nowData == null) {
            return false;
        }

        if (nowData.moncoreWeapon.Length != nowData.moncoreHelmet.Length || nowData.moncoreWeapon.Length != nowData.moncoreArmor.Length || nowData.moncoreWeapon.Length != nowData.moncoreGauntlet.Length) {
            return false;
        }

        //モンコアを何も装備していない場合
        if (nowData.moncoreWeapon.Length == 0 && nowData.moncoreHelmet.Length == 0 && nowData.moncoreArmor.Length == 0 && nowData.moncoreGauntlet.Length == 0) {
            return true;
        }

        for (int i = 0; i < nowData.moncoreWeapon.Length; i++) {
            //全て外している
            if (nowData.moncoreWeapon [i].id == 0 && nowData.moncoreHelmet [i].id == 0 && nowData.moncoreArmor [i].id == 0 && nowData.moncoreGauntlet [i].id == 0) {
                return true;
            }
            //一部だけ装備している
            if (nowData.moncoreWeapon [i].id == 0 || nowData.moncoreHelmet [i].id == 0 || nowData.moncoreArmor [i].id == 0 || nowData.moncoreGauntlet [i].id == 0) {
                return false;
            }
            //モンスターが揃っていない
            if (SimBaseDataUtil.GetBaseData(nowData.moncoreWeapon [i]).monsterId != SimBaseDataUtil.GetBaseData(nowData.moncoreHelmet [i]).monsterId
                || SimBaseDataUtil.GetBaseData(nowData.moncoreWeapon [i]).monsterId != SimBaseDataUtil.GetBaseData(nowData.moncoreArmor [i]).monsterId
                || SimBaseDataUtil.GetBaseData(nowData.moncoreWeapon [i]).monsterId != SimBaseDataUtil.GetBaseData(nowData.moncoreGauntlet [i]).monsterId
            ) {
                return false;
            }
            return true;
        }
        return false;
    }

    //装備変更ボタン実行時
    private void OnPressEquipChange(int buttonNo)
    {
        // Part buttons are ignored while the zoom animation plays, zoomIn is inactive, the shown
        // model is flipped or the model view scrolls.
        if (view_.equipMoncore.zoomAnimation.isPlaying) {
            return;
        }
        if (view_.equipMoncore.zoomIn.gameObject.activeSelf == false) {
            return;
        }
        if (view_.equipModel.huntersModel[refHunterId_[hunterId_]].isFlip) {
            return;
        }
        if (view_.equipModel.isScrollMove) {
            return;
        }

        // Each part opens the selection window with its own type code; an unknown buttonNo leaves
        // inputResult_ unchanged.
        switch (buttonNo) {
        case GEAR_TYPE_WEAPON:
            inputResult_ = new SimWindowInputResult {changeType = SimWindowChangeType.Next, nextWindow = new SimEquipMoncoreSelectWindow(110, deckId_ , hunterId_ , moncoreNo_)};
            break;
        case GEAR_TYPE_HELMET:
            inputResult_ = new SimWindowInputResult {changeType = SimWindowChangeType.Next, nextWindow = new SimEquipMoncoreSelectWindow(101, deckId_ , hunterId_ , moncoreNo_)};
            break;
        case GEAR_TYPE_ARMOR:
            inputResult_ = new SimWindowInputResult {changeType = SimWindowChangeType.Next, nextWindow = new SimEquipMoncoreSelectWindow(102, deckId_ , hunterId_ , moncoreNo_)};
            break;
        case GEAR_TYPE_GAUNTLET:
            inputResult_ = new SimWindowInputResult {changeType = SimWindowChangeType.Next, nextWindow = new SimEquipMoncoreSelectWindow(103, deckId_ , hunterId_ , moncoreNo_)};
            break;
        }    
    }

    /// <summary>
    /// ズームボタン実行時
    /// </summary>
    private void OnPressZoom(int buttonNo)
    {
        // Same guards as OnPressEquipChange, without the zoomIn check.
        if (view_.equipMoncore.zoomAnimation.isPlaying) {
            return;
        }
        if (view_.equipModel.huntersModel[refHunterId_[hunterId_]].isFlip) {
            return;
        }
        if (view_.equipModel.isScrollMove) {
            return;
        }

        // buttonNo 0 plays the zoom forward and disables the model's collider; any other value
        // plays it in reverse and enables it again. refHunterId_[hunterId_] is 0, so the first
        // entry of huntersModel is used.
        if (buttonNo == 0) {
            view_.equipMoncore.Setup (false);
            view_.equipMoncore.zoomAnimation.PlayForward();
            view_.equipModel.huntersModel [refHunterId_[hunterId_]].GetComponent<BoxCollider> ().enabled = false;
            view_.equipModel.huntersModel [refHunterId_[hunterId_]].zoomAnimation.PlayForward();
            view_.equipModel.huntersModel[refHunterId_[hunterId_]].ChangeFlip (false);
            view_.equipModel.huntersModel[refHunterId_[hunterId_]].InitRotationBack (false);
        } else {
            view_.equipMoncore.Setup (true);
            view_.equipMoncore.zoomAnimation.PlayReverse();
            view_.equipModel.huntersModel [refHunterId_[hunterId_]].GetComponent<BoxCollider> ().enabled = true;
            view_.equipModel.huntersModel [refHunterId_[hunterId_]].zoomAnimation.PlayReverse();
            view_.equipModel.huntersModel[refHunterId_[hunterId_]].ChangeFlip (true);
            view_.equipModel.huntersModel[refHunterId_[hunterId_]].InitRotationBack (true);
        }

    }

    /// <summary>
    /// ポテンシャル詳細ボタンが押された時の実行するメソッド
    /// </summary>
    private void OnPressPotentialDetail(int buttonNo)
    {
        // Open is one of the change types that phase 1 checks for unsaved changes before
        // finishing.
        inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Open, nextWindow = new SimPotentialDialogWindow(view_.equipMoncore.potentialBase) };
    }
    /// <summary>
    /// モンスターバーストの詳細ボタンが押された時の実行するメソッド
    /// </summary>
    /// <param name="buttonNo">Button no.</param>
    private void OnPressMonsterBurstDetile(int buttonNo)
    {
        SimJsonHunterData targetHunterData = SimParamManager.jsonDeckDatas [deckId_].hunterData [hunterId_];
        //武器チェック
        if (targetHunterData.moncoreWeapon == null || targetHunterData.moncoreWeapon.Length == 0) {
            return;
        }

        // The weapon part of slot 0 decides whether its monster has any burst entry.
        SimJsonAbilityMoncoreBaseData[] burstWorkList = SimBaseDataUtil.GetMoncoreBaseData (SimBaseDataUtil.GetBaseData(targetHunterData.moncoreWeapon [0]).monsterId, 3);
        if (burstWorkList.Length == 0) {
            return;
        }

        // The burst data is rebuilt here from the live entry; no dialog opens when no slot
        // qualifies.
        SetMoncoreBurstList (hunterId_);
        if (moncoreBurstClass != null) {
            inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Open, nextWindow = new SimGearDetailDialogWindow(moncoreBurstClass)};
        }

    }
    /// <summary>
    /// アビリティボタンが押された時の実行するメソッド
    /// </summary>
    /// <param name="ButtonNo">Button no.</param>
    private void OnPressAbilityDetile(int ButtonNo)
    {
        SimJsonHunterData targetHunterData = SimParamManager.jsonDeckDatas [deckId_].hunterData [hunterId_];
        //武器チェック
        if (targetHunterData.moncoreWeapon == null || targetHunterData.moncoreWeapon.Length == 0) {
            return;
        }

        // Category 1 entries of slot 0's weapon monster serve only to check availability and find
        // the monster; the dialog receives moncoreAbilityList as last built, without rebuilding
        // it.
        SimJsonAbilityMoncoreBaseData[] dataSource = SimBaseDataUtil.GetMoncoreBaseData (SimBaseDataUtil.GetBaseData(targetHunterData.moncoreWeapon [0]).monsterId, 1);
        if (dataSource.Length == 0) {
            return;
        }
        SimJsonMonsterBaseData data = SimBaseDataUtil.GetMonsterBaseData (dataSource[0].monsterId);
        inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Open, nextWindow = new SimGearDetailDialogWindow(moncoreAbilityList , data) };
    }
}
}
