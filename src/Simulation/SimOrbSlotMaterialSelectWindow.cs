/*
 * Lists the player's gear that can serve as material for an orb slot operation on one gear, lets
 * the user toggle picks into the shared SimOrbSlotWindow.orbSlotParam, and shows a combined
 * success rate. The constructor builds the candidate list and per-item rates, OnInitialize creates
 * the view, and cmdCreate wires icon setup, sorts and refreshes. cmdInput is a phase state machine
 * that hooks callbacks, then polls for an OK or back, a sort dialog, or a confirmation dialog. The
 * selection is kept packed from index 0 in materialGear, with trailing nulls, and selectCount
 * counts each gear as exceedLimit+1. isStrength_ switches between a cap of 10 with slot-level
 * rates and a cap of 5 with orbSlotExRate.
 */
using System.Linq;

namespace Simulation
{
public class SimOrbSlotMaterialSelectWindow : SimWindowBase
{
	SimJsonGearData			gearData_;
	SimJsonGearBaseData		gearBaseData_;
	SimJsonOrbSlotLevelupBaseData orbSlotLevelupData_;
	SimEquipGearSelectViewFast	view_;
	SimWindowInputResult	inputResult_;
	SimSeqSortDialog		sortDialog_;
	DRAROTEC.SysCommandRequest			cmdDialogRequest_;
	SimSortInfo				sortInfo_;
	SimSeqHttpRequestGetEquipData equipData_;				

	/// <summary>
	/// Index into gearData_.orb; values below 4 read normalSlotRate, any other value reads
	/// extraSlotRate.
	/// </summary>
	int						orbNumber_;
	bool 					isStrength_;
	/// <summary>
	/// Set by Refresh once selectCount reaches the cap; onSetupIcon_ then dims every unselected
	/// icon.
	/// </summary>
	bool 					isDimAll_;
	/// <summary>
	/// gearList_ and successRate_ are parallel arrays built once in the constructor.
	/// </summary>
	SimJsonGearData[] 		gearList_;
	float[] successRate_; 

	public SimOrbSlotMaterialSelectWindow(SimJsonGearData gearData,bool isStrength,int orbNumber)
	{
		gearData_ = gearData;
		isStrength_ = isStrength;
		orbNumber_ = orbNumber;
		gearBaseData_ = SimBaseDataUtil.GetBaseData(gearData_);
		orbSlotLevelupData_ = SimBaseDataUtil.GetOrbSlotLevelupBase(gearBaseData_.orbSlotLevelupId);

		// Must run after the base data lookups above, because the filters and GetSuccessRate read
		// gearBaseData_ and orbSlotLevelupData_.
		InitGearList();
	}

	/// <summary>
	/// True only when the material's monsterId is listed in strBase.sameMonsterOrbIds, both types
	/// are equal and gearId is nonzero; an empty id list gives false.
	/// </summary>
	bool IsSameMonsterId(SimJsonGearBaseData strBase,SimJsonGearBaseData materialBase,int gearId)
	{
		foreach(int id in strBase.sameMonsterOrbIds)
		{
			if( materialBase.monsterId == id &&
				strBase.type == materialBase.type &&
				gearId != 0)
			{
				return true;
			}
		}
		return false;
	}

	void InitGearList()
	{
		System.Collections.Generic.List<SimJsonGearData> list = new System.Collections.Generic.List<SimJsonGearData>();

		// In this branch a candidate must match the target's type and share its monsterId, either
		// directly or through sameMonsterOrbIds.
		if( isStrength_ == false )
		{
			foreach(SimJsonGearData data in SimParamManager.jsonEquipDatas.gear)
			{
				if(gearData_.uniqueId == data.uniqueId){
					continue;
				}
				if(IsSameMonsterId(gearBaseData_,SimBaseDataUtil.GetBaseData(data),data.id) ||
					gearBaseData_.monsterId == SimBaseDataUtil.GetBaseData(data).monsterId){
					if(gearBaseData_.type == SimBaseDataUtil.GetBaseData(data).type){
						list.Add(data);
					}
				}
			}
		}
		else
		{
			// The target gear itself is skipped; the rest are kept when orbSlotStrRate is nonzero
			// and classis matches the target.
			foreach(SimJsonGearData data in SimParamManager.jsonEquipDatas.gear)
			{
				if (gearData_.uniqueId == data.uniqueId) {
					continue;
				}
				if(SimBaseDataUtil.GetBaseData(data).orbSlotStrRate == 0 && isStrength_){
					continue;
				}
				if(SimBaseDataUtil.GetBaseData(data).orbSlotExRate == 0 && !isStrength_){
					continue;
				}
				if( SimBaseDataUtil.GetBaseData(data).classis == gearBaseData_.classis ){
					list.Add(data);
				}
			}
		}

		gearList_ = list.ToArray();
		successRate_ = gearList_.Select(p => GetSuccessRate(p)).ToArray();
	}

	public override SimViewBase OnInitialize()
	{
		sortInfo_ = SimSortMemorize.Load(SimSortOccasion.OrbSlotMaterialSelect);
		sortInfo_.sortAttributes = SimSortAttribute.All;
		menuTitle = DRAROTEC.SysTextData.GetText( "equip_material_select_title" );
		view_ = new SimEquipGearSelectViewFast(null,99,SimEquipGearSelectViewParam.OrbSlotMaterial );
		return view_;
	}

	public override void cmdCreate()
	{
		switch( phase ) {
		case 0:
			// Phase 1 touches iconGallery and the panel, so it may only run after the view's own
			// create command has finished.
			WaitCommand( view_, view_.cmdCreate );
			phase++;
			break;

		case 1:
			view_.iconGallery.simScrollView.SetAnchor( DRAROTEC.SysUIPanelManager.GetPanel(view_.panelId).panel.transform, SimUIScrollView.AnchorType.SelectMaterial );
			// The callback is set before Sort and Refresh so every icon drawn gets its selection
			// number, rate and dim state.
			view_.onSetupIcon = onSetupIcon_;
			view_.iconGallery.SetSuccessRate(successRate_);
			view_.Sort( gearList_, sortInfo_, false, null, null);
			Refresh();

			view_.iventory.numberLabel.text = gearList_.Length.ToString() + "/" + SimParamManager.jsonHome.userParam.gearMax.ToString();
			Done(null);
			break;
		}
	}

	public override void cmdInput()
	{
		switch( phase ) {
		// Case 0 hooks callbacks each time it is entered, so every path back to it unhooks first
		// to avoid double subscription.
		case 0:
			phase = 0;
			inputResult_ = null;
			sortDialog_ = null;
			cmdDialogRequest_ = null;
			Refresh();
			addCallback_();
			SimUIManager.BeginAcceptButtonPress();
			phase++;
			break;

		// Polled each frame: a pending sort dialog wins, then a pending yes/no request, then the
		// UI input result.
		case 1:
			if( sortDialog_ != null ) {
				goto case 200;
			}

			if( cmdDialogRequest_ != null ) {
				goto case 100;
			}


			if( inputResult_ == null)
			{
				inputResult_ = SimUIManager.inputResult;
				if( inputResult_ == null ) {
					return;
				}

				// Back runs the same checks as OK; OnPressOK may clear inputResult_ or raise a
				// dialog.
				if( inputResult_.changeType == SimWindowChangeType.Back)
				{
					OnPressOK(0);
					
					if( cmdDialogRequest_ != null ) {
						goto case 100;
					}
				}
									
				// A null here means OnPressOK rejected an over-cap selection, so input restarts at
				// phase 1 with fresh callbacks.
				if( inputResult_ == null) {
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					goto case 0;
				}
			}
			
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			Done(inputResult_);
			break;

		case 100:
			phase = 100;
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			WaitRequest( cmdDialogRequest_ );
			phase++;
			break;

		case 101:
							
			phase = 101;
			// Result 2 finishes with Back and result 1 returns to input; any other value leaves
			// phase at 101, so it is checked again on the next call.
			int res = (int)cmdDialogRequest_.result;
			if( res == 2 )
			{
				inputResult_ = new SimWindowInputResult
					{
						changeType = SimWindowChangeType.Back,
					};
				goto case 102;
			}
			if( res == 1 )
			{
				goto case 0;
			}
			break;

		case 102:
			phase = 102;
			Done(inputResult_);
			break;

		case 200:
			phase = 200;
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			WaitSequence( sortDialog_ );
			phase++;
			break;

		case 201:
			// A non-null sort dialog result ends this window with that result; null goes back to
			// accepting input.
			inputResult_ = lastRequest.result as SimWindowInputResult;
			DestroySortDialog();
			if( inputResult_ != null ) {
				Done( inputResult_ );
			}
			else {
				goto case 0;
			}
			break;
		}
	}


	public override void cmdShow()
	{
		// args[0] carries the change type; on Back the favorite gear is pruned from the selection
		// before the base show runs.
		SimWindowChangeType changeType = (SimWindowChangeType)args[0];
		if(changeType == SimWindowChangeType.Back){
			BackSceneFavorite();
		}

		SimUIManager.ticker.Setup( 10121 );
		SelfCommand( base.cmdShow, args [0] );
		Done(null);
	}
	void onSetupIcon_(int num,SimUICommonIcon icon)
	{
		icon.gearIcon.selection = 0;
		// selection is the 1-based slot in materialGear, matched by reference; 0 means not
		// selected.
		for( int i = 0; i < SimOrbSlotWindow.orbSlotParam.materialGear.Length; i++ ) {
			if( gearList_[num] == SimOrbSlotWindow.orbSlotParam.materialGear[i] ) {
				icon.gearIcon.selection = i+1;
			}
		}
		SetOrbRate(icon);
	
		// At the cap only selected icons stay clickable; otherwise favorite gear and gear equipped
		// by a hunter are dimmed.
		if( isDimAll_ == true ) {
			icon.button.isDim = (icon.gearIcon.selection == 0);
		}
		else {
			icon.button.isDim = ((icon.gearIcon.isFavorite == true) || (view_.checkEquipHunter(gearList_[num]) != null));
		}
	}

	void SetOrbRate(SimUICommonIcon icon)
	{
		if(isStrength_){
			// slotLevel 1 maps to index 0 of the rate tables.
			int index = gearData_.orb[orbNumber_].slotLevel - 1;

			float monsterIdSame =1f;
			if(gearBaseData_.monsterId==SimBaseDataUtil.GetBaseData(icon.gearIcon.gearData).monsterId){
				// The 1.5 bonus needs the same monsterId plus either the same type or both types
				// at 110 or above.
				if (gearBaseData_.type == SimBaseDataUtil.GetBaseData(icon.gearIcon.gearData).type||
					(gearBaseData_.type>=110 &&SimBaseDataUtil.GetBaseData(icon.gearIcon.gearData).type>=110)) {
					monsterIdSame = 1.5f;
				}
			}
			if (orbNumber_ < 4) {
				icon.gearIcon.targetRate = orbSlotLevelupData_.normalSlotRate[ index ];
			}
			else {
				icon.gearIcon.targetRate = orbSlotLevelupData_.extraSlotRate[ index ];
			}

			icon.gearIcon.rateType = SimUIGearIcon.RateType.OrbSlotStr;
			icon.gearIcon.targetBonus = monsterIdSame;

		}else{
			icon.gearIcon.targetRate = 100;
			icon.gearIcon.rateType = SimUIGearIcon.RateType.OrbSlotEx;
		}
		icon.gearIcon.showLabel = SimUIGearIcon.IconLabel.Level
			| SimUIGearIcon.IconLabel.ExceedLimit
				| SimUIGearIcon.IconLabel.Percent;
	}

	float GetSuccessRate(SimJsonGearData materialData)
	{
		SimJsonGearBaseData materialBaseData = SimBaseDataUtil.GetBaseData(materialData);

		float successRate=0;
		if (isStrength_) {
			int index = gearData_.orb [orbNumber_].slotLevel - 1;
			float monsterIdSame =1f;

			float normalSlotRate=0;
			if(gearBaseData_.monsterId==materialBaseData.monsterId){
				if (gearBaseData_.type == materialBaseData.type ||
					(gearBaseData_.type>=110 &&materialBaseData.type>=110))
				{
					monsterIdSame = 1.5f;
				}
			}
			if (orbNumber_ < 4) {
				normalSlotRate = orbSlotLevelupData_.normalSlotRate[ index ];
			}
			else {
				normalSlotRate = orbSlotLevelupData_.extraSlotRate[ index ];
			}
			// For example, orbSlotStrRate 20, slot rate 50, exceedLimit 1 and a bonus of 1.5 give
			// 20 * 0.5 * 2 * 1.5 = 30.
			successRate = (materialBaseData.orbSlotStrRate * (normalSlotRate*0.01f)
				* ((materialData.exceedLimit+1)) * monsterIdSame);
		} else {
			// For example, orbSlotExRate 30 with exceedLimit 2 gives 30 * 3 = 90; either result is
			// capped at 100 below.
			successRate = (float)materialBaseData.orbSlotExRate * (float)(materialData.exceedLimit + 1);
		}
		if( successRate > 100 ) {
			successRate = 100;
		}
		return successRate;
	}

	void addCallback_()
	{
		view_.buttonSort.button.onPressOn += OnPressSortButton;
		view_.iconGallery.onClickWithoutDim += OnPressIcon;
		view_.iconGallery.onLongTap += OnLongPressIcon;
		view_.orbMaterial.ResetButton.onPressOn += OnPressReset;
		view_.orbMaterial.OkButton.onPressOn += OnPressOK;
	}

	/// <summary>
	/// Mirrors addCallback_ handler for handler; both must stay in step.
	/// </summary>
	void removeCallback_()
	{
		view_.buttonSort.button.onPressOn -= OnPressSortButton;
		view_.iconGallery.onClickWithoutDim -= OnPressIcon;
		view_.iconGallery.onLongTap -= OnLongPressIcon;
		view_.orbMaterial.ResetButton.onPressOn -= OnPressReset;
		view_.orbMaterial.OkButton.onPressOn -= OnPressOK;
	}

	void OnPressSortButton( int buttonNo )
	{
		CreateSortDialog();
	}

	void CreateSortDialog()
	{
		// Only one sort dialog at a time; cmdInput case 1 notices sortDialog_ on its next poll.
		if( sortDialog_ != null ) {
			return;
		}

		sortDialog_ = new SimSeqSortDialog( sortInfo_, SimSortDialogType.GearSlot, view_.iconGalleryNum );

		sortDialog_.OnSortInfoChange += onSortInfoChange_;
		view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
	}

	void DestroySortDialog()
	{
		if( sortDialog_ == null ) {
			return;
		}

		// Both subscriptions are removed so the closed dialog no longer receives gallery count
		// changes.
		sortDialog_.OnSortInfoChange -= onSortInfoChange_;
		view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;

		sortDialog_ = null;
	}

	void onSortInfoChange_(SimSortInfo sortInfo)
	{
		sortInfo_ = sortInfo;
		// Re-sorts the list live while the sort dialog is open.
		view_.Sort( gearList_, sortInfo_, false, null, null);
		view_.iventory.numberLabel.text = gearList_.Length.ToString() + "/" + SimParamManager.jsonHome.userParam.gearMax.ToString();
	}

	void OnPressIcon( int buttonNo )
	{
		// Toggles the gear in or out of the selection; the returned slot number is not used here.
		MaterialGearCheck( gearList_[buttonNo] );
		Refresh();
	}

	void OnLongPressIcon( int buttonNo )
	{
		// Only stores the result; cmdInput case 1 picks it up on its next poll and finishes with
		// Next. The weapon id comes from the first hunter of the first deck.
		inputResult_ = new SimWindowInputResult
		{
			changeType = SimWindowChangeType.Next,
			nextWindow = new SimGearDetailWindow(gearList_[buttonNo],SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id, SimParamManager.jsonPlayerData.hunter.gender, gearList_[buttonNo].uniqueId, false, -1)
				{ enableSkillMatch = true }
		};
	}

	void OnPressReset(int buttonNo)
	{
		SimOrbSlotWindow.SimOrbSlotParame parame = SimOrbSlotWindow.orbSlotParam;
		// Starts over with a fresh 10-slot array and a zero count.
		parame.materialGear = new SimJsonGearData[10];
		parame.selectCount = 0;
		Refresh();
	}

	void OnPressOK(int buttonNo)
	{
		inputResult_ = SimWindowInputResult.Back;

		SimOrbSlotWindow.SimOrbSlotParame parame = SimOrbSlotWindow.orbSlotParam;
		string dialogStrKey = string.Empty;
		// The checks use a strict greater-than, so exactly reaching the cap passes. The count can
		// still overshoot it, since MaterialGearCheck tests the cap only before adding: at 9, a
		// gear with exceedLimit 2 makes 12.
		if(parame.selectCount > 10 && isStrength_){
			SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("equip_dialog_ten_over"),DRAROTEC.SysUIPanelId.Dialog);
			inputResult_ = null;
			return;
		}
		if(parame.selectCount > 5 && !isStrength_){
			SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("equip_dialog_five_over"),DRAROTEC.SysUIPanelId.Dialog);
			inputResult_ = null;
			return;
		}
		// Scans the packed list up to the first null. A level above 1 sets a key and keeps
		// scanning; exceedLimit above 0 sets a key and stops.
		for(int i=0;i<parame.materialGear.Length;i++){
			if(parame.materialGear[i] == null){
				break;
			}
			if(parame.materialGear[i].level>1){
				dialogStrKey = "equip_evolution_dialog_text02";
			}
			if(parame.materialGear[i].exceedLimit > 0){
				if(isStrength_){
					dialogStrKey = "equip_dialog_select_strength";
				}else{
					dialogStrKey = "equip_dialog_select_strength";
				}
				break;
			}
		}
		// With no key set, the window returns directly; otherwise a yes/no dialog is raised and
		// cmdInput waits on it from case 100.
		if(dialogStrKey == string.Empty){
			inputResult_ = SimWindowInputResult.Back;
			return;
		}
		cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo( DRAROTEC.SysTextData.GetText(dialogStrKey), DRAROTEC.SysUIPanelId.Dialog ).request;
	}

	int MaterialGearCheck(SimJsonGearData gearData)
	{
		SimOrbSlotWindow.SimOrbSlotParame parame = SimOrbSlotWindow.orbSlotParam;

		int selectMax = 5;
		if(isStrength_){
			selectMax = 10;
		}

		// Because the list is packed, the first null is the append point; a match found earlier is
		// removed instead and the later entries shift left.
		for(int i=0;i<parame.materialGear.Length;i++){
			if(parame.materialGear[i] == null){
				// Returns the 1-based slot on add and 0 on removal, on reaching the cap, or when
				// all slots are full with no match.
				if(parame.selectCount >= selectMax){
					return 0;
				}
				parame.materialGear[i] = gearData;
				parame.selectCount += gearData.exceedLimit + 1;
				return i+1;
			}
			if(parame.materialGear[i] == gearData){
				parame.selectCount -= gearData.exceedLimit + 1;
				parame.materialGear[i] = null;
				MaterialGearNumberDown(i+1);
				MaterialGearAdjust(i);
				return 0;
			}
		}
		return 0;
	}

	void MaterialGearNumberDown(int startNo)
	{
	}

	void MaterialGearAdjust(int startNo)
	{
		SimOrbSlotWindow.SimOrbSlotParame parame = SimOrbSlotWindow.orbSlotParam;
		// Shifts the entries after startNo left by one and clears the last slot, so later icons'
		// selection numbers drop by one.
		for(int i=startNo;i<parame.materialGear.Length-1;i++){
			parame.materialGear[i] = parame.materialGear[i+1];
		}
		int num = parame.materialGear.Length-1;
		parame.materialGear[num] = null;
	}

	void Refresh()
	{
		SimOrbSlotWindow.SimOrbSlotParame parame = SimOrbSlotWindow.orbSlotParam;
		SimUIOrbSlotStrengthMaterial material = view_.orbMaterial;

		int selectMax = 5;
		if(isStrength_){
			selectMax = 10;
		}
		// Selection display and dim state are recomputed from the shared param on every call.
		isDimAll_ = (parame.selectCount >= selectMax );

		material.baseNumberLabel.text = "/" + selectMax.ToString();
		SelectNumberUpdate();
		view_.iconGallery.Refresh();
	}

	public void SelectNumberUpdate()
	{
		SimOrbSlotWindow.SimOrbSlotParame parame = SimOrbSlotWindow.orbSlotParam;
		SimUIOrbSlotStrengthMaterial material = view_.orbMaterial;

		int selectMax = 5;
		if(isStrength_){
			selectMax = 10;
		}

		// The count turns red when it is over the cap, such as 12 of 10.
		if(parame.selectCount > selectMax){
			material.selectNumber.color = UnityEngine.Color.red;
		}else{
			material.selectNumber.color = UnityEngine.Color.white;
		}
		if(parame.selectCount>0){
			material.ResetButton.isEnable = true;
		}else{
			material.ResetButton.isEnable = false;
		}

		material.OkButton.isEnable = true;
		material.selectNumber.text = parame.selectCount.ToString();

		SelectSuccessUpdate();
	}

	public void SelectSuccessUpdate()
	{
		SimOrbSlotWindow.SimOrbSlotParame parame = SimOrbSlotWindow.orbSlotParam;
		SimUIOrbSlotStrengthMaterial material = view_.orbMaterial;

		float allSuccess = 0; 
		// Sums per-gear rates and clamps to 100; for example 30 + 45 + 40 gives "100.0%".
		for(int i=0;i<parame.materialGear.Length;i++){
			if(parame.materialGear[i]==null){
				continue;
			}
			allSuccess+= GetSuccessRate( parame.materialGear[i] );
		}
		if( allSuccess > 100 ) {
			allSuccess = 100;
		}
		material.successLabel.text = allSuccess.ToString("#0.0") +"%";
	}
	void BackSceneFavorite()
	{	
		SimOrbSlotWindow.SimOrbSlotParame parame = SimOrbSlotWindow.orbSlotParam;
		for(int i=0;i<parame.materialGear.Length;i++){
			if(parame.materialGear[i]==null){
				break;
			}
			if(parame.materialGear[i].favorite){
				parame.selectCount -= (parame.materialGear[i].exceedLimit+1);
				parame.materialGear[i] = null;
				MaterialGearNumberDown(i+1);
				MaterialGearAdjust(i);
				// The index is stepped back because MaterialGearAdjust moved the next entry into
				// this slot, and that entry must be checked too.
				i--;
			}
		}
	}
}
}
