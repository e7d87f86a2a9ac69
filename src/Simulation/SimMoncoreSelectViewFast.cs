/*
 * Builds a selection panel that lists gear in an icon gallery. Only items whose base data has
 * moncore base data for their monster are listed, and tab selection filters them further.
 * cmdCreate starts async loads for every prefab in ResourceNames, polls until all finish, then
 * instantiates the gallery, tab, sort button and inventory. Depending on selectViewParam_, it also
 * adds one or two extra panels. Sort refills the gallery and notifies OnIconGalleryNumChange. The
 * icon callbacks search SimParamManager.jsonDeckDatas to mark equipped or dimmed gear. release_
 * destroys everything that was instantiated and is called from both cmdRelease and OnDestroy.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation {
public class SimMoncoreSelectViewFast : SimPanelView
{
	/// <summary>
	/// The value 99 acts as a sentinel. As a deck id it means the user's current deck, and
	/// checkEquipHunterNo returns it when no hunter matches.
	/// </summary>
	public const int DECK_ERROR_ID = 99;
	/// <summary>
	/// Optional hook that runs after the built-in icon setup, for both new and reset icons, so it
	/// can override that state.
	/// </summary>
	public System.Action<int, SimUICommonIcon> onSetupIcon;


	/// <summary>
	/// The default deckId of 99 selects the current deck. deckNo is one-based, so for example a
	/// deckNo of 2 becomes index 1.
	/// </summary>
	public SimMoncoreSelectViewFast(SimJsonHunterData hunter = null, int deckId = 99, SimMoncoreSelectViewParam selectViewParam = SimMoncoreSelectViewParam.None)
	{
		hunterData_ = hunter;
		selectViewParam_ = selectViewParam;
		if (deckId == 99) {
			deckId_ = SimParamManager.jsonHome.userParam.deckNo - 1;
		} else {
			deckId_ = deckId;
		}
	}


	public SimUISortButton buttonSort
	{
		get { return(buttonSort_); }
	}


	public SimUIIconGalleryGear iconGallery
	{
		get { return(iconGallery_); }
	}


	public SimUIEquipSimTab5 tabGear
	{
		get { return(tabGear_); }
	}
	

	public SimUIEquipStrengthMaterial strengthMaterial
	{
		get{ return(strengthMaterial_); }
	}


	public SimUIEvolutionSelect selectMaterial
	{
		get{ return(selectMaterial_); }
	}

	public SimUIDeliveryParam deliveryParam
	{
		get{ return(deliveryParam_); }
	}
	
	public SimUIOrbSlotStrengthMaterial orbMaterial
	{
		get{ return(orbMaterial_); }
	}


	public SimUIIventory iventory
	{
		get{ return(iventory_); }
	}

	/// <summary>
	/// The empty lambda lets Sort invoke the event without a null check when nobody has subscribed.
	/// </summary>
	public event System.Action<SimUIIconGalleryNum> OnIconGalleryNumChange = ((SimUIIconGalleryNum p) => {});

	public SimUIMonsterSkillGet skillGet
	{
		get{ return(skillGet_); }
	}

	public SimUIIconGalleryNum iconGalleryNum
	{
		get { return(iconGalleryNum_); } 
	}

	// ソートした後に一番上にスクロールさせるのを防止する処理(NoneMove)
	public void SortNoneMove(SimJsonGearData[] gearList, SimSortInfo sortInfo, bool isActive = false, SimJsonGearData selectedGearData = null, System.Func<SimUIIconGalleryFast<SimJsonGearData>, int, int, int> customSort = null) {

 		// Both values that define the scroll position are captured before Sort rebuilds the
 		// gallery and are restored afterwards.
 		Vector3 pos = iconGallery_.simScrollView.scrollView.transform.localPosition;
		Vector2 drag = iconGallery_.simScrollView.scrollView.panel.clipOffset;

		Sort(gearList, sortInfo, isActive, selectedGearData, customSort);

		iconGallery_.simScrollView.scrollView.transform.localPosition = pos;
		iconGallery_.simScrollView.scrollView.panel.clipOffset = drag;
	}
	
	public SimUIIconGalleryNum Sort(SimJsonGearData[] gearList, SimSortInfo sortInfo, bool isActive = false, SimJsonGearData selectedGearData = null, System.Func<SimUIIconGalleryFast<SimJsonGearData>, int, int, int> customSort = null)
	{
		gearList_ = gearList;

		// The search categories are replaced on every call by the single entry 305, so earlier
		// categories do not carry over.
		sortInfo.abilitySearchCategory.Clear();
		sortInfo.abilitySearchCategory.Add(305);
		
		sortInfo.sortAttributes = SimSortAttribute.All;
		
		// The gallery always receives rule None and descending order for all attributes, whatever
		// sortInfo holds. The sort button is set up but then hidden.
		SimSortAttribute attribute = SimSortAttribute.All;
		SimSortOrder order = SimSortOrder.Decending;
		SimSortRule rule = SimSortRule.None;
		
		buttonSort.Setup(sortInfo);
		buttonSort_.gameObject.SetActive(false);
		
		iconGalleryNum_ = iconGallery_.Setup(gearList_, rule, attribute, order,
		                                     gearData =>
		{
			// Items without moncore base data are dropped. Tab 0 shows everything, a tab equal to
			// the item type matches, and tab 110 also includes any type above 110. For example, on
			// tab 110 a type 112 item is shown and a type 105 item is hidden.
			if (SimBaseDataUtil.GetMoncoreBaseData(SimBaseDataUtil.GetBaseData(gearData).monsterId).Length > 0)
			{
				if (sortInfo.selectedTab == 0) return(true);
				else if (sortInfo.selectedTab == SimBaseDataUtil.GetBaseData(gearData).type) return(true);
				else if(sortInfo.selectedTab == 110 && SimBaseDataUtil.GetBaseData(gearData).type > 110) return true;
				else return(false);
			}
			
			return(false);
		});
		
		if (tabGear_ != null)
		{
			tabGear_.Setup(sortInfo.selectedTab, isActive);
		}
		
		// The inventory is set up again after each refill of the gallery.
		goInventory_.GetComponent<SimUIIventory>().Setup();

		OnIconGalleryNumChange(iconGalleryNum_);

		return iconGalleryNum_;
	}

	public override void cmdCreate()
	{
		switch(phase)
		{
		case 0:
		{
			// One async request is made per ResourceType entry, indexed in ResourceNames order.
			// All of them load, even those this mode never instantiates.
			requests_ = new 
				SysResourceRequest[(int)ResourceType.Num];
			
			for(int ii=0 ; ii<(int)ResourceType.Num ; ii++)
			{
				requests_[ii] = SysResourceLoader.Load(
					ResourceNames[ii], SysResourceLoadType.Async);
			}
			
			phase++;
			break;
		}
		case 1:
		{
			for(int ii=0 ; ii<(int)ResourceType.Num ; ii++)
			{
				// Returning without advancing the phase means this phase is polled again until
				// every request is done.
				if(requests_[ii].isDone == false) return;
			}
			iconGallery_ = SysUIPanelManager.Instantiate2d(
				panelId, SysUIAnchorType.Center, 
				requests_[(int)ResourceType.IconGallery].prefab).GetComponent<SimUIIconGalleryGear>();
			
			iconGallery_.Initialize(
				SysUIPanelManager.GetPanel(panelId), 
				SimUIScrollView.AnchorType.Select);
			
			iconGallery_.emptyType = SimEmptyMessageType.gear_list;
			// The icon callbacks are attached right after Initialize, before Sort first calls
			// Setup on the gallery.
			iconGallery_.onSetupIcon = onSetupIcon_;
			iconGallery_.onResetIcon = onResetIcon_;
			
			goEquipTab_ = SysUIPanelManager.Instantiate2d(
				panelId, SysUIAnchorType.Top, 
				requests_[(int)ResourceType.EquipTab].prefab);
			tabGear_ = goEquipTab_.GetComponent<SimUIEquipSimTab5>();
			
			goMenuSubSort_ = SysUIPanelManager.Instantiate2d(
				panelId, SysUIAnchorType.TopRight, 
				requests_[(int)ResourceType.MenuSubSort].prefab);
			buttonSort_ = goMenuSubSort_.GetComponent<SimUISortButton>();
			
			goInventory_ = SysUIPanelManager.Instantiate2d(
				panelId, SysUIAnchorType.Bottom, 
				requests_[(int)ResourceType.Inventory].prefab);
			iventory_ = goInventory_.GetComponent<SimUIIventory>();
			iventory_.Setup();
			
			// This mode, like the other modes that add a bottom-anchored panel, moves the
			// inventory to local y 150.
			if(selectViewParam_ == SimMoncoreSelectViewParam.StrengthMaterial ||
			   selectViewParam_ == SimMoncoreSelectViewParam.MonsterStrengthMaterial)
			{
				goInventory_.transform.SetLocalPositionY(150);
				strengthMaterial_ = SysUIPanelManager.Instantiate2d(
					panelId, SysUIAnchorType.Bottom, 
					requests_[(int)ResourceType.StrengthMaterial].prefab).GetComponent<SimUIEquipStrengthMaterial>();
				strengthMaterial_.Setup();
			}

			// MonsterStrengthMaterial also passes the previous check, so it gets both the strength
			// material panel and this top panel.
			if(selectViewParam_ == SimMoncoreSelectViewParam.MonsterStrengthMaterial)
			{
				skillGet_ = SysUIPanelManager.Instantiate2d(
					panelId, SysUIAnchorType.Top, 
					requests_[(int)ResourceType.SkillGet].prefab).GetComponent<SimUIMonsterSkillGet>();
			}

			if(selectViewParam_ == SimMoncoreSelectViewParam.EvolutionMaterial)
			{
				goInventory_.transform.SetLocalPositionY(150);
				selectMaterial_ = SysUIPanelManager.Instantiate2d(
					panelId, SysUIAnchorType.Bottom, 
					requests_[(int)ResourceType.SelectMaterial].prefab).GetComponent<SimUIEvolutionSelect>();
				// Evolution selection hides both the sort button and the tab bar.
				buttonSort_.gameObject.SetActive(false);
				tabGear_.gameObject.SetActive(false);
			}

			if(selectViewParam_ == SimMoncoreSelectViewParam.Delivery)
			{
				goInventory_.transform.SetLocalPositionY(150);
				deliveryParam_ = SysUIPanelManager.Instantiate2d(
					panelId, SysUIAnchorType.Bottom, 
					requests_[(int)ResourceType.DeliveryParam].prefab).GetComponent<SimUIDeliveryParam>();
				deliveryParam_.Setup();
			}
			
			if(selectViewParam_ == SimMoncoreSelectViewParam.OrbSlotMaterial)
			{
				goInventory_.transform.SetLocalPositionY(150);
				orbMaterial_ = SysUIPanelManager.Instantiate2d(
					panelId, SysUIAnchorType.Bottom, 
					requests_[(int)ResourceType.OrbMaterial_].prefab).GetComponent<SimUIOrbSlotStrengthMaterial>();
				tabGear_.gameObject.SetActive(false);
			}
			
			Done();
			break;
		}
		}
	}
	
	public override void cmdShow()
	{
		switch(phase)
		{
		case 0:
			SelfCommand(base.cmdShow, args);
			phase++;
			break;
		case 1:
			// After the base show finishes, the scroll view panel gets the same depth as this
			// view's panel.
			iconGallery.simScrollView.scrollView.panel.depth = SysUIPanelManager.GetPanel(panelId).panel.depth;
			Done();
			break;
		}
	}
	
	
	public override void cmdRelease()
	{
		release_();
		Done();
	}
	

	protected override void OnDestroy()
	{
		// Because every field is null-checked and cleared, calling this after cmdRelease has
		// already run does nothing more.
		release_();
		
		base.OnDestroy();
	}
	

	protected void release_()
	{
		if(iconGallery_ != null)
		{
			GameObject.Destroy(iconGallery_.gameObject);
			iconGallery_ = null;
		}
		if(goEquipTab_ != null)
		{
			GameObject.Destroy(goEquipTab_);
			goEquipTab_ = null;
		}
		if(goMenuSubSort_ != null)
		{
			GameObject.Destroy(goMenuSubSort_);
			goMenuSubSort_ = null;
		}
		if(goInventory_ != null)
		{
			GameObject.Destroy(goInventory_);
			goInventory_ = null;
		}
		if(strengthMaterial_ != null)
		{
			GameObject.Destroy(strengthMaterial_.gameObject);
			strengthMaterial_ = null;
		}
		if(selectMaterial_ != null)
		{
			GameObject.Destroy(selectMaterial_.gameObject);
			selectMaterial_ = null;
		}
		if(deliveryParam_ != null)
		{
			GameObject.Destroy(deliveryParam_.gameObject);
			deliveryParam_ = null;
		}
		if(orbMaterial_ != null)
		{
			GameObject.Destroy(orbMaterial_.gameObject);
			orbMaterial_ = null;
		}
		if(skillGet_ != null)
		{
			GameObject.Destroy(skillGet_.gameObject);
			skillGet_ = null;
		}
		if(hunterData_ != null)
		{
			hunterData_ = null;
		}
		// These are components on objects destroyed above, so only the references are cleared
		// here.
		buttonSort_ = null;
		tabGear_ = null;
		iventory_ = null;
	}
	

	/// <summary>
	/// Checks only the four regular equip slots of the given hunter. It is used to dim icons for
	/// gear that hunter is wearing.
	/// </summary>
	private bool isEquipGearData(SimJsonHunterData hunterData, SimJsonGearData gearData)
	{
		if(hunterData.weapon.uniqueId == gearData.uniqueId) return(true);
		if(hunterData.helmet.uniqueId == gearData.uniqueId) return(true);
		if(hunterData.armor.uniqueId == gearData.uniqueId) return(true);
		if(hunterData.gauntlet.uniqueId == gearData.uniqueId) return(true);
		return(false);
	}


	/// <summary>
	/// Walks every deck and hunter and returns the first hunter wearing the gear in a regular slot,
	/// or null if none does.
	/// </summary>
	public SimJsonHunterData checkEquipHunter(SimJsonGearData gearData)
	{
		SimJsonDeckData[] deckDatas = SimParamManager.jsonDeckDatas;
		for(int d = 0; d < deckDatas.Length; ++d)
		{
			SimJsonDeckData deckData = deckDatas[d];
			for(int h = 0; h < deckData.hunterData.Length; ++h)
			{
				if(deckData.hunterData[h].weapon.uniqueId == gearData.uniqueId) return(deckData.hunterData[h]);
				if(deckData.hunterData[h].helmet.uniqueId == gearData.uniqueId) return(deckData.hunterData[h]);
				if(deckData.hunterData[h].armor.uniqueId == gearData.uniqueId) return(deckData.hunterData[h]);
				if(deckData.hunterData[h].gauntlet.uniqueId == gearData.uniqueId) return(deckData.hunterData[h]);
			}
		}
		return(null);
	}


	/// <summary>
	/// Same search as checkEquipHunter, but over the four moncore lists of each hunter.
	/// </summary>
	public SimJsonHunterData checkMoncoreEquipHunter(SimJsonGearData gearData)
	{
		SimJsonDeckData[] deckDatas = SimParamManager.jsonDeckDatas;
		for(int d = 0; d < deckDatas.Length; ++d)
		{
			SimJsonDeckData deckData = deckDatas[d];
			for(int h = 0; h < deckData.hunterData.Length; ++h)
			{
				foreach (var item in deckData.hunterData[h].moncoreArmor) {
					if(item.uniqueId == gearData.uniqueId) return(deckData.hunterData[h]);
				}
				foreach (var item in deckData.hunterData[h].moncoreGauntlet) {
					if(item.uniqueId == gearData.uniqueId) return(deckData.hunterData[h]);
				}
				foreach (var item in deckData.hunterData[h].moncoreHelmet) {
					if(item.uniqueId == gearData.uniqueId) return(deckData.hunterData[h]);
				}
				foreach (var item in deckData.hunterData[h].moncoreWeapon) {
					if(item.uniqueId == gearData.uniqueId) return(deckData.hunterData[h]);
				}
			}
		}
		return(null);
	}


	/// <summary>
	/// Returns the hunter's index within one deck, or 99 if no hunter there wears the gear. A
	/// deckId of 99 selects the current deck.
	/// </summary>
	private int checkEquipHunterNo(SimJsonGearData gearData, int deckId = 99)
	{
		int d = SimParamManager.jsonHome.userParam.deckNo - 1;
		if (deckId != 99) {
			d = deckId;
		}
		for(int h = 0; h < SimParamManager.jsonDeckDatas[d].hunterData.Length; ++h)
		{
			SimJsonDeckData deckData = SimParamManager.jsonDeckDatas[d];
			if(deckData.hunterData[h].weapon.uniqueId == gearData.uniqueId) return(h);
			if(deckData.hunterData[h].helmet.uniqueId == gearData.uniqueId) return(h);
			if(deckData.hunterData[h].armor.uniqueId == gearData.uniqueId) return(h);
			if(deckData.hunterData[h].gauntlet.uniqueId == gearData.uniqueId) return(h);
		}
		return(99);
	}

	
	private void onSetupIcon_(int num, SimUICommonIcon icon)
	{
		SimUIGearIcon gearIcon = icon.CreateGearIcon();
		gearIcon.Setup(gearList_[num], gearList_[num].isNew, true);
		onSetupIconCore_(num, icon, gearIcon);

		// The moncore mark is applied only when an icon is first created. onResetIcon_ does not
		// reapply it.
		if (checkMoncoreEquipHunter (gearList_[num]) != null) {
			icon.gearIcon.SetupEquipMoncore ();
		}
	}


	private void onResetIcon_(int num, SimUICommonIcon icon)
	{
		onSetupIconCore_(num, icon, icon.gearIcon);
	}


	private void onSetupIconCore_(int num, SimUICommonIcon icon, SimUIGearIcon gearIcon)
	{
		gearIcon.showLabel = SimIconUtil.GetIconLabel(buttonSort.sortRule,SimItemType.Gear);
		icon.gearIcon.isOrb = true;
		icon.gearIcon.isFavorite = gearList_[num].favorite;
		if(checkEquipHunter(gearList_[num]) != null)
		{
			// Gear worn in another deck passes checkEquipHunter but gets 99 here, so it receives
			// the generic isEquip flag instead of a per-hunter marker.
			int hunterNo = checkEquipHunterNo(gearList_[num],deckId_);
			if(hunterNo < 3)
			{
				icon.gearIcon.SetupEquipHunter(hunterNo);
			}
			else
			{
				icon.gearIcon.isEquip = true;
			}
		}
		if(hunterData_ != null)
		{
			icon.button.isDim = isEquipGearData(hunterData_, gearList_[num]);
		}
		if (onSetupIcon != null) {
			onSetupIcon(num, icon);
		}
		// The button number is the index into gearList_, which is how a press maps back to an
		// item.
		icon.button.buttonNo = num;
	}
	

	/// <summary>
	/// The order must match ResourceNames, because members index both requests_ and that array. Num
	/// is the count.
	/// </summary>
	private enum ResourceType
	{
		IconGallery,
		EquipTab,
		MenuSubSort,
		Inventory,
		StrengthMaterial,
		SelectMaterial,
		DeliveryParam,
		OrbMaterial_,
		SkillGet,
		Num,
	}
	
	
	private string[] ResourceNames = {
		"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimIconGalleryGear.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipTab5.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimInventory.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEquipStrengthenMaterial.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Equip/Evolution/SimEquipEvolutionMaterial.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Equip/Delivery/SimEquipDeliveryMaterial.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Equip/OrbSlot/SimOrbSlotStrengthenMaterial.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMonsterSkillGet.prefab",
	};

		
	
	private SysResourceRequest[] requests_;
	private GameObject goEquipTab_;
	private GameObject goMenuSubSort_;
	/// <summary>
	/// Starts empty and is replaced on each Sort call.
	/// </summary>
	private SimJsonGearData[] gearList_ = new SimJsonGearData[0];
	private GameObject goInventory_;
	private SimUISortButton buttonSort_;
	private SimUIIconGalleryGear iconGallery_;
	private SimJsonHunterData hunterData_;
	private SimUIEquipSimTab5 tabGear_;
	private int	 deckId_;

	private SimMoncoreSelectViewParam selectViewParam_;
	private SimUIEquipStrengthMaterial strengthMaterial_;
	private SimUIEvolutionSelect selectMaterial_;
	private SimUIDeliveryParam deliveryParam_;
	private SimUIOrbSlotStrengthMaterial orbMaterial_;
	private SimUIIventory iventory_;

	private SimUIIconGalleryNum iconGalleryNum_;

	private SimUIMonsterSkillGet skillGet_;
}
}
