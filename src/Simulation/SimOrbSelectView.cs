/*
 * Builds an orb selection panel whose contents depend on a view type. cmdCreate starts five asset
 * loads and maps the view type to a later phase. On that phase, once the needed loads finish, it
 * instantiates the icon gallery, tabs, sort button and either the orb list or the material
 * selector, then fills the gallery with one of several list builders. Every builder reads the
 * shared SimParamManager.jsonEquipDatas and the orbUtil_ helper, which must be set up from the
 * same data before counts are read. release_ tears the widgets down and clears isCreated_ so the
 * panel can be created again.
 */
using DRAROTEC;

namespace Simulation{
///<summary>オーブ選択ビュー</summary>
public class SimOrbSelectView : SimPanelView{
/// <summary>
/// Indexes into ResourceNames and requests_; Num is the count of loaded assets, and SelectMaterial
/// comes last so phases that skip it can wait on the indices below it only.
/// </summary>
private enum ResourceType{
IconGallery,
ScrollView,
EquipTab,
MenuSubSort,
SelectMaterial,
Num,
}

/// <summary>
/// Paths are in the same order as ResourceType; a new entry needs a matching enum member before
/// Num, or cmdCreate will load past the array or skip an asset.
/// </summary>
private string[] ResourceNames = new string[]{
	"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimIconGallery.prefab",
	"Assets/Sim Assets/Interfaces/Prefabs/Equip/Orb/SimOrbList.prefab",
	"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipTab5.prefab",
	"Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
	"Assets/Sim Assets/Interfaces/Prefabs/Equip/Evolution/SimEquipEvolutionMaterial.prefab"
};

/// <summary>生成オーブ１</summary>
const int RECIPE_LEVEL_ONE = 1;

/// <summary>
/// One load request per ResourceType, created in phase 0 and unloaded in release_.
/// </summary>
SysResourceRequest[] requests_;

/// <summary>
/// Set in phase 0 and cleared in release_; a second cmdCreate while it is set finishes at once with
/// Done.
/// </summary>
bool isCreated_ = false;

SimUIOrbList orbList_;
SimUISortButton buttonSort_;
SimUIIconGallery iconGallery_;
SimUIEquipSimTab5 tabGear_;
SimUIEvolutionSelect selectMaterial_;

/// <summary>
/// Chooses the create phase and the list builder: 1, 4, 5 and 7 go to phase 1, 0 to phase 2, 2 to
/// phase 3, 3 to phase 4 and 6 to phase 5.
/// </summary>
int viewType_;

SimOrbUtil orbUtil_;
SimJsonOrbData orbData_;
SimJsonGearData gearData_;

/// <summary>
/// Highest orb rarity the equip list leaves enabled; orbs of greater rarity are dimmed.
/// </summary>
int slotRarity_;
/// <summary>
/// Index into the evolution recipe of orbData_ that the material list filters on.
/// </summary>
int freeNum_;
SimUIEmptyMessage emptyMessage_;

/// <summary>
/// When false, the equip list dims orbs whose base data is marked extra.
/// </summary>
bool isExtra_;
	
/// <summary>
/// Starts with a blank orb whose uniqueId is 0 and no gear, so the equip list's self-exclusion
/// compares against 0.
/// </summary>
public SimOrbSelectView(int type = 1, int slotRarity = 0){
	orbData_ = new SimJsonOrbData();
	orbData_.uniqueId = 0;
  gearData_ = null;
  slotRarity_ = slotRarity;
  viewType_ = type;
}

public SimOrbSelectView(SimJsonOrbData orbData, SimJsonGearData gearData, int type = 1, int slotRarity = 0){
	gearData_ = gearData;
	orbData_ = orbData;
  slotRarity_ = slotRarity;
  viewType_ = type;
}

/// <summary>
/// Material-selection constructor; freeNum names the recipe slot, and slotRarity_ stays 0.
/// </summary>
public SimOrbSelectView(SimJsonOrbData orbData, int freeNum, int type = 1){
	orbData_ = orbData;
  freeNum_ = freeNum;
  viewType_ = type;
}

public SimUISortButton buttonSort{
	get{return buttonSort_;}
}

public SimUIIconGallery iconGallery{
	get{return iconGallery_;}
}

public SimUIOrbList orbList{
	get{return orbList_;}
}

public SimUIEquipSimTab5 tabGear{
	get{return tabGear_;}
}

public SimUIEvolutionSelect selectMaterial{
		get{return selectMaterial_;}
}

public bool isExtra{
	get{return isExtra_;}
	set{isExtra_ = value;}
}

/// <summary>
/// Captures the scroll view's local position and the panel's clip offset before sorting and writes
/// them back afterwards, so re-sorting keeps the list at the same scroll point instead of wherever
/// Sort leaves it.
/// </summary>
public void SortNoneMove(SimSortRule sortRule, SimSortOrder sortOrder, int selectedTab, bool isActive = false){
	UnityEngine.Vector3 localPosition = iconGallery_.simScrollView.scrollView.transform.localPosition;
	UnityEngine.Vector2 clipOffset = iconGallery_.simScrollView.scrollView.panel.clipOffset;
	Sort(sortRule, sortOrder, selectedTab, isActive);
	iconGallery_.simScrollView.scrollView.transform.localPosition = localPosition;
	iconGallery_.simScrollView.scrollView.panel.clipOffset = clipOffset;
}

public void Sort(SimSortRule sortRule, SimSortOrder sortOrder, int selectedTab, bool isActive = false){
	buttonSort.Setup(sortRule, SimSortAttribute.All);
	// The filter keeps an icon when the tab is 0, when its parts value is 100, when parts equals
	// the tab, or when the tab is 110 and parts is 110 or more; for tab 112 an orb with parts 112
	// or 100 stays, while one with 115 is hidden.
	iconGallery.Sort(
		sortRule,
		SimSortAttribute.All,
		sortOrder,
		icon=>	
		
		(icon.orbIcon.orbBaseData.parts >= 110 && selectedTab == 110) ||
		(icon.orbIcon.orbBaseData.parts == 100 || selectedTab == icon.orbIcon.orbBaseData.parts) || selectedTab == 0
		);

	// Only views that built the tab, which is all but the material view, update it.
	if(tabGear_ != null){
		tabGear_.SetupOrb(selectedTab, isActive);
	}
}

/// <summary>情報リセット</summary>
public void EquipDataReset(){
	// Destroys every icon and cell object before clearing both lists, then rebuilds one icon and
	// cell per owned orb; index i addresses the orb array, the cells list and the button number
	// alike, so cells[i] must exist once AddIcon has run.
	foreach(SimUICommonIcon icon in orbList_.icons){
		UnityEngine.Object.Destroy(icon.gameObject);
	}
	foreach(SimUICellOrb cell in orbList_.cells){
		UnityEngine.Object.Destroy(cell.gameObject);
	}
	orbList_.icons.Clear();
	orbList_.cells.Clear();

	for(int i = 0; i < SimParamManager.jsonEquipDatas.orb.Length; i++){
		SimUICommonIcon icon = orbList_.AddIcon();
		icon.CreateOrbIcon().Setup(SimParamManager.jsonEquipDatas.orb[i]);
		orbList_.cells[i].Setup(SimParamManager.jsonEquipDatas.orb[i], 0, OrbCellButtonType.Generate);
		orbList_.cells[i].SetupSell();
		orbList_.cells[i].cellButton.buttonNo = i;
	}
}

public void PossessionUpdate(){
  // Recomputes counts from current data, then writes the level-one possession of each recipe onto
  // the gallery icon at the same index as the recipe.
  orbUtil_.Setup(SimParamManager.jsonEquipDatas);
	for(int recipeId = 0; recipeId < SimParamManager.jsonEquipDatas.orbRecipe.Length; recipeId++){
		int id = SimParamManager.jsonEquipDatas.orbRecipe[recipeId].id;
		
		iconGallery_.icons[recipeId].orbIcon.possession = orbUtil_.GetOrbPossession(id, RECIPE_LEVEL_ONE);
	}
}

public override void cmdCreate(){
  switch(phase){
  case 0:
    // A repeated create call does nothing but signal completion.
    if(isCreated_){
      Done(null);
      return;
    }
    isCreated_ = true;
    
    orbUtil_ = new SimOrbUtil();
    orbUtil_.Setup(SimParamManager.jsonEquipDatas);
    // All five assets are requested whatever the view type, even though phases 2 to 4 never use
    // SelectMaterial.
    requests_ = new SysResourceRequest[(int)ResourceType.Num];
			for(int i = 0; i < (int)ResourceType.Num; i++){
      requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
    }
		// Any view type not listed here leaves phase at 0.
		switch(viewType_){
      case 1:
      case 4:
      case 5:
      case 7:
				phase++;
				break;
			case 0:
				phase = 2;
				break;
			case 2:
				phase = 3;
				break;
			case 3:
				phase = 4;
				break;
			case 6:
				phase = 5;
				break;
			}
    break;
  
  //inst
  case 1:
    // Polls: returns and waits for the next call until every request reports done.
    for(int i = 0; i < (int)ResourceType.Num; i++){
      if(!requests_[i].isDone)
        return;
    }
    
    iconGallery_ = SysUIPanelManager.
      Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.IconGallery].prefab).
      GetComponent<SimUIIconGallery>();
    iconGallery_.Initialize(SysUIPanelManager.GetPanel(panelId), SimUIScrollView.AnchorType.WithTab);
    iconGallery_.simScrollView.SetAnchor(SysUIPanelManager.GetPanel(panelId).panel.transform, SimUIScrollView.AnchorType.Select);
	  iconGallery_.emptyType = SimEmptyMessageType.orb_list;
	  
	  // View 7 lists searched orbs; views 1, 4 and 5 use the sell list, which filters further by
	  // view type.
	  if(viewType_ == 7){
		  SetupSearchOrbList();
	  }else{
		  SetupSellOrbList();
	  }
	  
    // Only this phase builds orbList_, which EquipDataReset and ScrollBackSet rely on.
    orbList_ = SysUIPanelManager.
      Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab).
      GetComponent<SimUIOrbList>();
    orbList_.Initialize(SysUIPanelManager.GetPanel(panelId), panelId);
    
    tabGear_ = SysUIPanelManager.
      Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EquipTab].prefab).
      GetComponent<SimUIEquipSimTab5>();

    buttonSort_ = SysUIPanelManager.
      Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubSort].prefab).
      GetComponent<SimUISortButton>();
      
    Done(null);
    break;
    
    //none
    case 2:
      // Waits only on the first four assets; SelectMaterial is not needed here.
      for(int i = 0; i < (int)ResourceType.SelectMaterial; i++){
        if(!requests_[i].isDone)
          return;
      }
      
      iconGallery_ = SysUIPanelManager.
      Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.IconGallery].prefab).
      GetComponent<SimUIIconGallery>();
      iconGallery_.Initialize(SysUIPanelManager.GetPanel(panelId), SimUIScrollView.AnchorType.WithTab);
      iconGallery_.simScrollView.SetAnchor(SysUIPanelManager.GetPanel(panelId).panel.transform, SimUIScrollView.AnchorType.Select);
	    iconGallery_.emptyType = SimEmptyMessageType.orb_list;
	    
	    // Recipe list for view type 0.
	    SetupRecipeOrbList();
	    
	    tabGear_ = SysUIPanelManager.
	      Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EquipTab].prefab).
	      GetComponent<SimUIEquipSimTab5>();
	      
	    buttonSort_ = SysUIPanelManager.
	      Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubSort].prefab).
	      GetComponent<SimUISortButton>();
      
      Done(null);
      break;
      
    //equip
    case 3:
      for(int i = 0; i < (int)ResourceType.SelectMaterial; i++){
        if(!requests_[i].isDone)
          return;
      }
      
      iconGallery_ = SysUIPanelManager.
      Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.IconGallery].prefab).
      GetComponent<SimUIIconGallery>();
      iconGallery_.Initialize(SysUIPanelManager.GetPanel(panelId), SimUIScrollView.AnchorType.WithTab);
      iconGallery_.simScrollView.SetAnchor(SysUIPanelManager.GetPanel(panelId).panel.transform, SimUIScrollView.AnchorType.Select);
	    iconGallery_.emptyType = SimEmptyMessageType.orb_list;
	    
	    // Equip list for view type 2, filtered against gearData_ and slotRarity_.
	    SetupEquipOrbList();
	    
	    tabGear_ = SysUIPanelManager.
	      Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EquipTab].prefab).
	      GetComponent<SimUIEquipSimTab5>();
	      
	    buttonSort_ = SysUIPanelManager.
	      Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubSort].prefab).
	      GetComponent<SimUISortButton>();
	      
	    Done(null);
      break;
      
      //detail
      case 4:
      for(int i = 0; i < (int)ResourceType.SelectMaterial; i++){
        if(!requests_[i].isDone)
          return;
      }
      
      iconGallery_ = SysUIPanelManager.
      Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.IconGallery].prefab).
      GetComponent<SimUIIconGallery>();
      iconGallery_.Initialize(SysUIPanelManager.GetPanel(panelId), SimUIScrollView.AnchorType.WithTab);
      iconGallery_.simScrollView.SetAnchor(SysUIPanelManager.GetPanel(panelId).panel.transform, SimUIScrollView.AnchorType.Select);
	    iconGallery_.emptyType = SimEmptyMessageType.orb_list;
	    
	    // Plain owned-orb list for view type 3.
	    SetupOrbList();
	    
	    tabGear_ = SysUIPanelManager.
	      Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.EquipTab].prefab).
	      GetComponent<SimUIEquipSimTab5>();
	      
	      
      buttonSort_ = SysUIPanelManager.
      Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubSort].prefab).
      GetComponent<SimUISortButton>();
      
      Done(null);
      break;
      
      //MATERIAL
      case 5:
      // Waits on all five assets because this phase uses the material selector.
      for(int i = 0; i < (int)ResourceType.Num; i++){
        if(!requests_[i].isDone)
          return;
      }
      
      iconGallery_ = SysUIPanelManager.
      Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.IconGallery].prefab).
      GetComponent<SimUIIconGallery>();
      iconGallery_.Initialize(SysUIPanelManager.GetPanel(panelId), SimUIScrollView.AnchorType.WithTab);
      // Anchored with SelectMaterial so the scroll area fits with the selector placed at the
      // bottom.
      iconGallery_.simScrollView.SetAnchor(SysUIPanelManager.GetPanel(panelId).panel.transform, SimUIScrollView.AnchorType.SelectMaterial);
	    iconGallery_.emptyType = SimEmptyMessageType.orb_list;
	    
	    SetupMaterialOrbList();
	    
	    selectMaterial_ = SysUIPanelManager.
	      Instantiate2d(panelId, SysUIAnchorType.Bottom, requests_[(int)ResourceType.SelectMaterial].prefab).
	      GetComponent<SimUIEvolutionSelect>();
	      
	      
      buttonSort_ = SysUIPanelManager.
      Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubSort].prefab).
      GetComponent<SimUISortButton>();
      // Created so Sort can still call Setup on it, but hidden in material selection.
      buttonSort_.button.isDisplay = false;
      
      Done(null);
      break;
      
    }
}

/// <summary>
/// Shows the empty message once when max is 0 and removes it when max is nonzero; a non-null
/// emptyMessage_ marks that one is shown, so repeated calls neither add nor remove twice.
/// </summary>
void ScrollBackSet(int max, SimEmptyMessageType type){
  if(max == 0){
    if(emptyMessage_ == null){
      emptyMessage_ = SimUIEmptyMessage.AddMessage(orbList_.simScrollView, type);
    }
  }else{
    if(emptyMessage_ != null){
      SimUIEmptyMessage.RemoveMessage(orbList_.simScrollView, emptyMessage_);
      emptyMessage_ = null;
    }
  }
}

/// <summary>idだけで複合キー作る</summary>
/// <param name="orbId">Orb identifier.</param>
/// <param name="orbLevel">Orb level.</param>
/// <param name="idList">Identifier list.</param>
bool IsMultiCheck(int orbId, int orbLevel, System.Collections.Generic.HashSet<int> idList){
  // Duplicates are detected by the combined id and level key from CreateIdCheck, so two copies of
  // one orb at one level collapse to a single icon.
  return idList.Contains(CreateIdCheck(orbId, orbLevel));
}

/// <summary>新規かどうか(生産専用)</summary>
bool IsNewCheck(int orbId){
  // True when any owned orb with this id is flagged new; the first match ends the scan.
  for(int i = 0; i < SimParamManager.jsonEquipDatas.orb.Length; i++){
    if(SimParamManager.jsonEquipDatas.orb[i].id == orbId && SimParamManager.jsonEquipDatas.orb[i].isNew){
      return true;
    }
  }
  
  return false;
}

/// <summary>作れるかどうか(生産専用)</summary>
bool isOrbCreate(SimJsonOrbRecipeData recipe, int level){
  // Returns true when any non-null material at this level needs more than SimItemUtil reports
  // owned, e.g. needing 5 with 3 owned; the result feeds showGenerateNone, so true marks the
  // recipe as not makeable.
  SimJsonOrbLevelBaseData levelBase = SimBaseDataUtil.GetOrbLevelBaseData(recipe.id, level);
  
  foreach(SimJsonRecipeData materialRecipe in levelBase.recipe){
    if(materialRecipe == null) continue;
    
    if(materialRecipe.num > SimItemUtil.GetEquipSoulNumber(materialRecipe.itemId) ){
    	return true;
    }
  }
  return false;
}

public override void cmdRelease(){
  release_();
  Done(null);
}

protected override void OnDestroy(){
  release_();
  base.OnDestroy();
}

/// <summary>
/// Shared teardown for cmdRelease and OnDestroy; each field is nulled after destruction so a second
/// call skips it, and clearing isCreated_ lets cmdCreate build again.
/// </summary>
protected void release_(){
  if(iconGallery_ != null){
    UnityEngine.Object.Destroy(iconGallery_.gameObject);
    iconGallery_ = null;
  }
  
  if(requests_ != null){
    for(int i = 0; i < (int)ResourceType.Num; i++){
      requests_[i].UnloadAsset();
    }
    requests_ = null;
  }
  
  if(orbList_ != null){
    // Lists are emptied before the list object is destroyed so they hold no references to
    // destroyed entries.
    orbList_.icons.Clear();
    orbList_.cells.Clear();
    UnityEngine.Object.Destroy(orbList_.gameObject);
    orbList_ = null;
  }
  
  if(buttonSort_ != null){
    UnityEngine.Object.Destroy(buttonSort_.gameObject);
    buttonSort_ = null;
  }
  
  if(tabGear_ != null){
    UnityEngine.Object.Destroy(tabGear_.gameObject);
    tabGear_ = null;
  }
  
  if(selectMaterial_ != null){
    UnityEngine.Object.Destroy(selectMaterial_.gameObject);
    selectMaterial_ = null;
  }

  isCreated_ = false;
}

/// <summary>
/// resetType uses the same numbers as the view type: 0 recipe, 1, 4 and 5 sell, 2 equip, 3 plain, 6
/// material and 7 search; other values leave the gallery empty.
/// </summary>
public void ListReSetUp(int resetType = 0){
	foreach(SimUICommonIcon icon in iconGallery_.icons){
		UnityEngine.Object.Destroy(icon.gameObject);
	}
	
	iconGallery_.icons.Clear();
  // Counts are refreshed before rebuilding so possession values reflect changes made since the
  // last build.
  orbUtil_.Setup(SimParamManager.jsonEquipDatas);

  switch(resetType){
    case 0: SetupRecipeOrbList();break;
    case 1: case 4: case 5: SetupSellOrbList(); break;
    case 2: SetupEquipOrbList(); break;
    case 3: SetupOrbList(); break;
	case 6: SetupMaterialOrbList(); break;
	  case 7: SetupSearchOrbList(); break;
  }
}
 
/// <summary>
/// The first orb of each id and level supplies the icon, and its array index becomes the button
/// number, so a click can be mapped back to jsonEquipDatas.orb[buttonNo].
/// </summary>
void SetupOrbList(){
	
	System.Collections.Generic.HashSet<int> privIdList = new System.Collections.Generic.HashSet<int>();
	
	for(int i = 0; i < SimParamManager.jsonEquipDatas.orb.Length; i++){
		int id = SimParamManager.jsonEquipDatas.orb[i].id;
    int level = SimParamManager.jsonEquipDatas.orb[i].level;

    if(IsMultiCheck(id, level, privIdList)){
      continue;
    }
    privIdList.Add(CreateIdCheck(id, level));

		SimUICommonIcon icon = iconGallery_.AddIcon();
		icon.CreateOrbIcon().Setup(SimParamManager.jsonEquipDatas.orb[i]);

		icon.orbIcon.isNew = SimParamManager.jsonEquipDatas.orb[i].isNew;
		icon.orbIcon.possession = orbUtil_.GetOrbPossession(id, SimParamManager.jsonEquipDatas.orb[i].level);
		icon.orbIcon.showPossession = true;
		icon.orbIcon.showLack = false;
		
		icon.button.buttonNo = i;
	}
}

/// <summary>
/// Two passes: recipes with a nonzero num first, then those with num 0, so available recipes come
/// ahead; both set uniqueId and buttonNo to the recipe index, letting a click map back to
/// orbRecipe[i].
/// </summary>
void SetupRecipeOrbList(){
  System.Collections.Generic.HashSet<int> privIdList = new System.Collections.Generic.HashSet<int>();
  //ある物
  for(int i = 0; i < SimParamManager.jsonEquipDatas.orbRecipe.Length; i++){
    if(SimParamManager.jsonEquipDatas.orbRecipe[i].num == 0) continue;
    int id = SimParamManager.jsonEquipDatas.orbRecipe[i].id;
    int level = RECIPE_LEVEL_ONE; 
    
    SimUICommonIcon icon = iconGallery_.AddIcon();
    SimJsonOrbData orbData = new SimJsonOrbData(){
      id = id,
      isNew = SimParamManager.jsonEquipDatas.orbRecipe[i].isNew,
      level = level,
      uniqueId = i
      };

    privIdList.Add(CreateIdCheck(id, level));

    icon.CreateOrbIcon().Setup(orbData);
    icon.orbIcon.possession = orbUtil_.GetOrbPossession(id, orbData.level);
    icon.orbIcon.showPossession = true;
    // Marks the recipe when its materials fall short at level one.
    icon.orbIcon.showGenerateNone = isOrbCreate(SimParamManager.jsonEquipDatas.orbRecipe[i], RECIPE_LEVEL_ONE);
    icon.orbIcon.button.isDim = false;
    
    icon.button.buttonNo = i;
  }
  
  //ない物
  for(int i = 0; i < SimParamManager.jsonEquipDatas.orbRecipe.Length; i++){
    // Second pass: recipes with num 0, shown dimmed with the recipe-none marker and a black level.
    if(SimParamManager.jsonEquipDatas.orbRecipe[i].num > 0) continue;
		int id = SimParamManager.jsonEquipDatas.orbRecipe[i].id;
		int level = RECIPE_LEVEL_ONE; 

    SimUICommonIcon icon = iconGallery_.AddIcon();
		SimJsonOrbData orbData = new SimJsonOrbData(){
			id = id,
			isNew = false,
			level = level,
      uniqueId = i
    };
		
    icon.CreateOrbIcon().Setup(orbData);
    icon.orbIcon.possession = orbUtil_.GetOrbPossession(orbData.id, orbData.level);
    icon.orbIcon.showPossession = true;
    icon.orbIcon.showRecipeNone = true;
    icon.orbIcon.button.isDim = true;
    icon.orbIcon.SetLevelColorBlack();
    icon.button.buttonNo = i;
  }
}

void SetupEquipOrbList(){
	System.Collections.Generic.HashSet<int> privIdList = new System.Collections.Generic.HashSet<int>();
	
	for(int i = 0; i < SimParamManager.jsonEquipDatas.orb.Length; i++){
		//装備中
    if(orbData_.uniqueId == SimParamManager.jsonEquipDatas.orb[i].uniqueId){
      continue;
    }
		bool isEquip = false;
		//エンハンサーも含めて装備している場合もある
		foreach(SimJsonGearData jsonGearData in SimParamManager.jsonEquipDatas.gear){
			if(orbUtil_.isEquipTryOrb(jsonGearData, SimParamManager.jsonEquipDatas.orb[i].uniqueId)){
				isEquip = true;
				break;
			}
		}
    if(isEquip){
      continue;
    }
			
		int id = SimParamManager.jsonEquipDatas.orb[i].id;
		int level = SimParamManager.jsonEquipDatas.orb[i].level;

    // Deduplication happens after the equip filters, so an unequipped copy can still represent an
    // id and level whose first copy is equipped.
    if(IsMultiCheck(id, level, privIdList)){
      continue;
    }
    privIdList.Add(CreateIdCheck(id, level));

		SimUICommonIcon icon = iconGallery_.AddIcon();
		// Possession counts only unequipped copies, taking gearData_ into account.
		int possession = orbUtil_.GetNoneEquipPossession(id, SimParamManager.jsonEquipDatas.orb[i].level, gearData_);
		icon.CreateOrbIcon().Setup(SimParamManager.jsonEquipDatas.orb[i]);
		icon.orbIcon.isNew = SimParamManager.jsonEquipDatas.orb[i].isNew;
		icon.orbIcon.possession = possession;
		icon.orbIcon.showPossession = !false;
		icon.orbIcon.button.buttonNo = i;
		icon.orbIcon.showLack = false;


		//装備オーブのランクチェック
		if(slotRarity_ < SimBaseDataUtil.GetBaseData(SimParamManager.jsonEquipDatas.orb[i]).rarity){
			icon.orbIcon.SetLevelColorBlack();
			icon.orbIcon.button.isDim = true;
			icon.orbIcon.showLack = true;
		}
		//ギア種類チェック


		if(SimBaseDataUtil.GetBaseData(gearData_).type > 110 && SimBaseDataUtil.GetBaseData(SimParamManager.jsonEquipDatas.orb[i]).parts > 110){
			if(SimBaseDataUtil.GetBaseData(SimParamManager.jsonEquipDatas.orb[i]).parts != SimBaseDataUtil.GetBaseData(gearData_).type){
				icon.orbIcon.SetLevelColorBlack();
				icon.orbIcon.button.isDim = true;
				icon.orbIcon.showLack = true;
			}
		}

		//所持オーブがない場合	
		if(possession == 0 || !isExtra_ && SimBaseDataUtil.GetBaseData(SimParamManager.jsonEquipDatas.orb[i]).isExtra){
			icon.orbIcon.SetLevelColorBlack();
			icon.orbIcon.button.isDim = true;
			icon.orbIcon.showLack = true;
		}
	}
}

/// <summary>
/// Sell list with view-specific filters; the duplicate key is added only after an orb passes every
/// filter, so a later copy with the same id and level can still appear when an earlier one was
/// filtered out.
/// </summary>
void SetupSellOrbList(){
	System.Collections.Generic.HashSet<int> privIdList = new System.Collections.Generic.HashSet<int>();
	for(int i = 0; i < SimParamManager.jsonEquipDatas.orb.Length; i++){
		int id = SimParamManager.jsonEquipDatas.orb[i].id;
		int level = SimParamManager.jsonEquipDatas.orb[i].level;
    if(IsMultiCheck(id,level, privIdList)){
      continue;
    }
    // View 4 drops orbs whose level has reached the length of their base data's level table.
    if(viewType_ == 4 && level >= SimBaseDataUtil.GetBaseData(SimParamManager.jsonEquipDatas.orb[i]).level.Length ){
    	continue;
    }
		if(viewType_ == 5 && !EvolutionSelectCheck(SimParamManager.jsonEquipDatas.orb[i])){
			continue;
		}
		//入手済みであるか
		int possession = orbUtil_.GetNoneEquipPossession(id, SimParamManager.jsonEquipDatas.orb[i].level);
		
		// Views 4 and 5 need at least one unequipped copy; view 7 keeps only orbs with none.
		if(viewType_ == 4 && possession == 0) continue;
		if(viewType_ == 5 && possession == 0) continue;
		if(viewType_ == 7 && possession > 0) continue;
    privIdList.Add(CreateIdCheck(id,level));
		SimUICommonIcon icon = iconGallery_.AddIcon();
		icon.CreateOrbIcon().Setup(SimParamManager.jsonEquipDatas.orb[i]);
		icon.orbIcon.isNew = SimParamManager.jsonEquipDatas.orb[i].isNew;
		icon.orbIcon.possession = possession;
		icon.orbIcon.showPossession = !false;
		icon.orbIcon.showLack = false;
		icon.orbIcon.button.buttonNo = i;
		// Orbs with no unequipped copy stay listed but dimmed.
		if(possession == 0){
			icon.orbIcon.SetLevelColorBlack();
			icon.orbIcon.button.isDim = true;
		}
			
	}
}

/// <summary>
/// True only when base data has an evolution with a nonzero orbId and the orb's level meets
/// needLevel; needLevel 5 with level 4 gives false.
/// </summary>
bool EvolutionSelectCheck (SimJsonOrbData orbData){
	SimJsonOrbBaseData baseData = SimBaseDataUtil.GetBaseData(orbData);
	
			
	if(baseData.evolution == null) return false;
	if(baseData.evolution.orbId == 0 || baseData.evolution.needLevel > orbData.level) return false;
	
	return true;
}

void SetupMaterialOrbList(){
		// Uses recipe slot freeNum_ of the chosen orb's evolution; every owned orb is listed
		// separately, without deduplication, so each copy can be picked as its own material.
		SimJsonRecipeData evoRecipe = SimBaseDataUtil.GetBaseData(orbData_).evolution.recipe[freeNum_];

    
		for(int i = 0; i < SimParamManager.jsonEquipDatas.orb.Length; i++){
			SimJsonOrbData materialOrbData = SimParamManager.jsonEquipDatas.orb[i];
			
			//自身であったら
			if(orbData_.uniqueId == materialOrbData.uniqueId) continue;
			//足りなかったら
			if(evoRecipe.itemId != materialOrbData.id ||
					evoRecipe.level > materialOrbData.level) continue;
			//装備済みなら
			if(orbUtil_.CheckEquipOrb(materialOrbData.uniqueId) != null) continue;
			

			
			SimUICommonIcon icon = iconGallery_.AddIcon();
			icon.CreateOrbIcon().Setup(SimParamManager.jsonEquipDatas.orb[i]);
			
			icon.orbIcon.isNew = SimParamManager.jsonEquipDatas.orb[i].isNew;
			icon.orbIcon.showLack = false;
			icon.orbIcon.selection = 0;
			
			// selection becomes the 1-based position of this exact object in the evolution
			// window's chosen materials, compared by reference; 0 means not chosen, and a later
			// match overrides an earlier one.
			for(int count = 0; count < SimOrbEvolutionWindow.orbEvoParam.material[freeNum_].materialOrb.Length; count++){
				if(materialOrbData == SimOrbEvolutionWindow.orbEvoParam.material[freeNum_].materialOrb[count]){
					icon.orbIcon.selection = count + 1;
				}
			}
			
			icon.button.buttonNo = i;
		}
}

void SetupSearchOrbList(){
	System.Collections.Generic.HashSet<int> privIdList = new System.Collections.Generic.HashSet<int>();
	// foreach gives no index, so count tracks the orb array position used as the button number.
	int count=-1;
	
	foreach (SimJsonOrbData orbData in SimParamManager.jsonEquipDatas.orb) {
		
	count++;
	int id = orbData.id;
	int level = orbData.level;
		if(IsMultiCheck(id,level, privIdList)){
			continue;
		}

		// View 7 hides orbs with no equipped copy, yet the icon shows total possession.
		int equipPossession = orbUtil_.GetEquipPossession(id, orbData.level);
		int possession = orbUtil_.GetOrbPossession(id, orbData.level);
		if(viewType_ == 7 && equipPossession == 0) continue;
		privIdList.Add(CreateIdCheck(id,level));
		SimUICommonIcon icon = iconGallery_.AddIcon();
		icon.CreateOrbIcon().Setup(orbData);
		icon.orbIcon.isNew = orbData.isNew;
		icon.orbIcon.possession = possession;
		icon.orbIcon.showPossession = true;
		icon.orbIcon.showLack = false;
		icon.orbIcon.button.buttonNo = count;
	}
}

/// <summary>
/// Packs level above the id: id 1234 at level 3 gives 300001234. Keys stay distinct while ids are
/// below 100000000 and levels are 21 or less, where the product still fits in int.
/// </summary>
public int CreateIdCheck (int orbId, int orbLevel){
	return orbId + orbLevel * 100000000;
}
};
}//namespace
