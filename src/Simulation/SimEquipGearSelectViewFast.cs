/*
 * Builds a gear selection panel: it loads nine UI prefabs, places them in its panel, fills an icon
 * gallery from a gear array and marks each icon by where that gear is equipped. cmdCreate runs in
 * two phases: it starts every asynchronous load, then, once all are done, creates the gallery, tab
 * bar, sort button, inventory and any extra widgets the mode in selectViewParam_ asks for. Sort
 * relies on those widgets, so it can only run after creation. It stores the array in gearList_,
 * which the icon callbacks then read by gallery position. Equip state comes from SimParamManager
 * deck data. cmdRelease and OnDestroy both tear down through release_.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Simulation
{
    public class SimEquipGearSelectViewFast : SimPanelView
    {
        /// <summary>
        /// Sentinel for "no deck given" or "not found". The constructor and the lookup helpers read
        /// it as "use the current deck", and the lookups return it on a miss, which is why
        /// onSetupIconCore_ tests their results with &lt; 3.
        /// </summary>
        public const int DECK_ERROR_ID = 99;
        /// <summary>
        /// Optional hook, run last in onSetupIconCore_ with the gallery index and icon, after this
        /// view has set its own flags on the icon.
        /// </summary>
        public Action<int, SimUICommonIcon> onSetupIcon = null;

        /// <summary>
        /// Starts as an empty lambda, so Sort can raise it without a null check. It is raised once
        /// per Sort with the new gallery count object.
        /// </summary>
        public event Action<SimUIIconGalleryNum> OnIconGalleryNumChange = ( SimUIIconGalleryNum p ) => { };

        /// <summary>
        /// Each value indexes both ResourceNames and requests_, so this order must match the order
        /// of the paths. Num is the count used to size and loop over them.
        /// </summary>
        private enum ResourceType
        {
            IconGallery = 0,
            EquipTab = 1,
            MenuSubSort = 2,
            Inventory = 3,
            StrengthMaterial = 4,
            SelectMaterial = 5, // 進化素材選択画面
            DeliveryParam = 6,
            OrbMaterial_ = 7,
            SkillGet = 8,
            Num = 9,
        }

        /// <summary>
        /// One asynchronous load request per ResourceType. They are created in phase 0 of cmdCreate
        /// and polled in phase 1.
        /// </summary>
        private DRAROTEC.SysResourceRequest[] requests_;

        private GameObject goEquipTab_ = null;
        private GameObject goMenuSubSort_ = null;
        private GameObject goInventory_ = null;
        private SimUISortButton buttonSort_ = null;
        public SimUISortButton buttonSort { get { return buttonSort_; } }
        private SimUIIconGalleryGear iconGallery_ = null;
        public SimUIIconGalleryGear iconGallery { get { return iconGallery_; } }

        private SimJsonHunterData hunterData_ = null;

        private SimUIEquipSimTab5 tabGear_ = null;
        public SimUIEquipSimTab5 tabGear { get { return tabGear_; } }
        private int deckId_;
        private SimEquipGearSelectViewParam selectViewParam_;
        private SimUIEquipStrengthMaterial strengthMaterial_ = null;
        public SimUIEquipStrengthMaterial strengthMaterial { get { return strengthMaterial_; } }
        private SimUIEvolutionSelect selectMaterial_ = null; // 進化素材選択画面
        public SimUIEvolutionSelect selectMaterial { get { return selectMaterial_; } }
        private SimUIDeliveryParam deliveryParam_ = null;
        public SimUIDeliveryParam deliveryParam { get { return deliveryParam_; } }
        private SimUIOrbSlotStrengthMaterial orbMaterial_ = null;
        public SimUIOrbSlotStrengthMaterial orbMaterial { get { return orbMaterial_; } }

        private SimUIIventory iventory_ = null;
        public SimUIIventory iventory { get { return iventory_; } }

        /// <summary>
        /// Prefab paths indexed by ResourceType. All of them are loaded in every mode, including
        /// those that only some modes instantiate.
        /// </summary>
        private string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimIconGalleryGear.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipTab5.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/SimInventory.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Strength/SimEquipStrengthenMaterial.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Evolution/SimEquipEvolutionMaterial.prefab", // 進化素材選択画面
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/Delivery/SimEquipDeliveryMaterial.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Equip/OrbSlot/SimOrbSlotStrengthenMaterial.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Guild/Breed/SimMonsterSkillGet.prefab",
        };

        /// <summary>
        /// Array most recently passed to Sort. The icon callbacks index it by gallery position, so
        /// it must be the same array the gallery was set up with. It is empty until the first Sort.
        /// </summary>
        private SimJsonGearData[] gearList_ = new SimJsonGearData[ 0 ];

        private SimUIIconGalleryNum iconGalleryNum_ = null;
        public SimUIIconGalleryNum iconGalleryNum { get { return iconGalleryNum_; } }

        private SimUIMonsterSkillGet skillGet_ = null;
        public SimUIMonsterSkillGet skillGet { get { return skillGet_; } }

        #region Constructor

        /// <summary>
        /// A deckId equal to DECK_ERROR_ID selects the user's current deck, stored as deckNo - 1
        /// because deckId_ is used as an index into jsonDeckDatas; for example, deckNo 2 gives
        /// index 1. hunter may be null, but Moncore mode in Sort reads its core arrays.
        /// </summary>
        public SimEquipGearSelectViewFast(SimJsonHunterData hunter = null, int deckId = SimEquipGearSelectViewFast.DECK_ERROR_ID, SimEquipGearSelectViewParam selectViewParam = SimEquipGearSelectViewParam.None)
        {
            hunterData_ = hunter;
            selectViewParam_ = selectViewParam;

            if (deckId == DECK_ERROR_ID)
            {
                deckId_ = SimParamManager.jsonHome.userParam.deckNo - 1;
            }
            else
            {
                deckId_ = deckId;
            }
        }

        #endregion

        /// <summary>
        /// ソートはしない(カーソルが動かない)
        /// </summary>
        public void SortNoneMove(SimJsonGearData[] gearList, SimSortInfo sortInfo, bool isActive = false, SimJsonGearData selectedGearData = null, Func<SimUIIconGalleryFast<SimJsonGearData>, int, int, int> customSort = null)
        {
            // Saves the scroll view's position and clip offset before Sort sets the gallery up
            // again, then writes them back afterwards, so the visible area stays where it was.
            var scrollViewPos  = iconGallery_.simScrollView.scrollView.transform.localPosition;
            var scrollViewClip = iconGallery_.simScrollView.scrollView.panel.clipOffset;

            Sort( gearList, sortInfo, isActive, selectedGearData, customSort );

            iconGallery_.simScrollView.scrollView.transform.localPosition = scrollViewPos;
            iconGallery_.simScrollView.scrollView.panel.clipOffset        = scrollViewClip;
        }

        /// <summary>
        /// Refills the gallery and tab bar for the given list and sort settings, then stores,
        /// broadcasts and returns the gallery count object. It uses buttonSort_, iconGallery_ and
        /// goInventory_, which only exist once cmdCreate has finished.
        /// </summary>
        public SimUIIconGalleryNum Sort(SimJsonGearData[] gearList, SimSortInfo sortInfo, bool isActive = false, SimJsonGearData selectedGearData = null, Func<SimUIIconGalleryFast<SimJsonGearData>, int, int, int> customSort = null)
        {
	        // Stored first, so that later icon callbacks index the new array.
	        this.gearList_ = gearList;
	        
	        buttonSort.Setup( sortInfo, false ); // In / Ex / 武器 / 防具
	        
	        // ギャラリー(中央のボタン達 → さらにページングしていく)
	        if (this.selectViewParam_ != SimEquipGearSelectViewParam.Moncore)
	        {
	            iconGalleryNum_ = iconGallery_.Setup(this.gearList_, sortInfo, selectedGearData, customSort);
	        }
	        else
	        {
	            //モンコアのとき
	            sortInfo.abilitySearchCategory.Clear();
	            // This changes the caller's sortInfo object itself, so the fixed search category
	            // and the All attributes stay on it after the call returns.
	            sortInfo.abilitySearchCategory.Add(305);
	            sortInfo.sortAttributes = SimSortAttribute.All;
	            
	            var sortAttributes  = SimSortAttribute.All;
	            var sortOrders      = SimSortOrder.Decending;
	            var sortRules       = SimSortRule.None;
	            // Scans the hunter's four core arrays in the order armor, helmet, gauntlet,
	            // weapon. A slot counts as filled when its uniqueId is not 0. equipMoncoreCount
	            // counts filled slots. equipType ends as the type of the last filled slot, and any
	            // weapon core sets it to 110. equipMoncoreId keeps the monster id of the first
	            // filled slot.
	            int equipMoncoreCount = 0;
	            int equipMoncoreId    = 0;
	            
	            int equipType = 0;
	            for (int idx = 0; idx < hunterData_.moncoreArmor.Length; ++idx)
	            {
	                if (hunterData_.moncoreArmor[ idx ].uniqueId != 0)
	                {
	                    equipMoncoreCount++;
	                    equipType = SimBaseDataUtil.GetBaseData(hunterData_.moncoreArmor[idx]).type;
	                    if ( equipMoncoreId == 0 )
	                    {
	                        equipMoncoreId = SimBaseDataUtil.GetBaseData( hunterData_.moncoreArmor[ idx ] ).monsterId;
	                    }
	                }
	            }
	            
	            for (int idx = 0; idx < hunterData_.moncoreHelmet.Length; ++idx)
	            {
	                if (hunterData_.moncoreHelmet[ idx ].uniqueId != 0)
	                {
	                    equipMoncoreCount++;
	                    equipType = SimBaseDataUtil.GetBaseData(hunterData_.moncoreHelmet[idx]).type;
	                    if ( equipMoncoreId == 0 )
	                    {
	                        equipMoncoreId = SimBaseDataUtil.GetBaseData( hunterData_.moncoreHelmet[ idx ] ).monsterId;
	                    }
	                }
	            }
	            
	            for (int idx = 0; idx < hunterData_.moncoreGauntlet.Length; ++idx)
	            {
	                if (hunterData_.moncoreGauntlet[ idx ].uniqueId != 0)
	                {
	                    equipMoncoreCount++;
	                    equipType = SimBaseDataUtil.GetBaseData(hunterData_.moncoreGauntlet[idx]).type;
	                    if ( equipMoncoreId == 0 )
	                    {
	                        equipMoncoreId = SimBaseDataUtil.GetBaseData( hunterData_.moncoreGauntlet[ idx ] ).monsterId;
	                    }
	                }
	            }
	            
	            for (int idx = 0; idx < hunterData_.moncoreWeapon.Length; ++idx)
	            {
	                if (hunterData_.moncoreWeapon[ idx ].uniqueId != 0)
	                {
	                    equipMoncoreCount++;
	                    equipType = 110;
	                    if ( equipMoncoreId == 0 )
	                    {
	                        equipMoncoreId = SimBaseDataUtil.GetBaseData( hunterData_.moncoreWeapon[ idx ] ).monsterId;
	                    }
	                }
	            }
	
	            // Keeps only gear whose monster has core base data, then applies the rules in
	            // order. With exactly one core equipped, gear of that core's type on the matching
	            // tab passes even from another monster. When that one core is a weapon and the tab
	            // is 110, any type above 110 passes. Otherwise, once any core is equipped, gear
	            // from a different monster fails. Gear that gets past those rules passes on tab 0,
	            // on the tab equal to its type, or on tab 110 when its type is above 110. Example:
	            // two cores of monster 7, tab 0: monster 7 gear passes, monster 8 gear fails.
	            iconGalleryNum_ = iconGallery_.Setup( gearList_, sortRules, sortAttributes, sortOrders,
	                ( SimJsonGearData gearData ) => {
	                var baseData = SimBaseDataUtil.GetBaseData(gearData);
	                var coreData = SimBaseDataUtil.GetMoncoreBaseData(baseData.monsterId);
	                if (coreData.Length > 0){
	                    if (equipMoncoreCount == 1 && equipType == baseData.type && sortInfo.selectedTab == baseData.type){
	                        return true;
	                    }else if(equipMoncoreCount == 1 && equipType == 110 && sortInfo.selectedTab == 110 && baseData.type > 110){
	                        return true;
	                    }else if ( equipMoncoreCount > 0 && equipMoncoreId != baseData.monsterId ){
	                        return false;
	                    }else if (sortInfo.selectedTab == 0){
	                        return true;
	                    }else if(sortInfo.selectedTab == baseData.type){
	                        return true;
	                    }else if (sortInfo.selectedTab == 110 && baseData.type > 110){
	                        return true;
	                    }
	                }
	                return false; } );
	        }
	
	        if (tabGear_ != null)
	        {
	            tabGear_.Setup(sortInfo.selectedTab, isActive); // 防具/頭/腕/胴
	            
	            // In Moncore mode the tab highlight is redone by hand. selectedTab 110, 101, 102
	            // and 103 map to tab buttons 1 to 4, and any other value maps to 0. That button is
	            // set Active and every other button Dark, replacing what Setup chose.
	            if (this.selectViewParam_ == SimEquipGearSelectViewParam.Moncore)
	            {
	                var tabIdx = 0;
	                switch(sortInfo.selectedTab)
	                {
	                case 110 : tabIdx = 1; break;
	                case 101 : tabIdx = 2; break;
	                case 102 : tabIdx = 3; break;
	                case 103 : tabIdx = 4; break;
	                default  : tabIdx = 0; break;
	                }
	                for (int n = 0; n < tabGear_.tabButton.Length; n++)
	                {
	                    if ( n != tabIdx )
	                    {
	                        tabGear_.tabButton[ n ].Setup( SimEquipTabType.Dark );
	                    }
	                    else
	                    {
	                        tabGear_.tabButton[ n ].Setup( SimEquipTabType.Active );
	                    }
	                }
	            }

            }

	        // The inventory widget is set up again on every Sort.
	        goInventory_.GetComponent<SimUIIventory>().Setup();

            OnIconGalleryNumChange(iconGalleryNum_);

            return iconGalleryNum_;
        }

        /// <summary>
        /// Keeps its progress in phase between calls. Phase 1 returns without calling Done while
        /// any load is pending, so it depends on being called again.
        /// </summary>
        public override void cmdCreate()
        {
            switch (phase)
            {
                case 0:
                    // Phase 0 starts every load at once and advances; nothing is instantiated yet.
                    requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];

                    for (int i = 0; i < (int)ResourceType.Num; i++)
                    {
                        requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async);
                    }

                    ++phase;
                    break;

                case 1:
                    // Returns early until every request reports isDone, so the instantiation below
                    // sees all prefabs together.
                    for (int i = 0; i < (int)ResourceType.Num; i++)
                    {
                        if (requests_[i].isDone == false)
                        {
                            return;
                        }
                    }

                    // The gallery is wired to this view's icon callbacks, which read gearList_ and
                    // the deck state whenever an icon is built or reset.
                    iconGallery_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.IconGallery].prefab).GetComponent<SimUIIconGalleryGear>();
                    iconGallery_.Initialize(DRAROTEC.SysUIPanelManager.GetPanel(panelId), SimUIScrollView.AnchorType.Select);
                    iconGallery_.emptyType = SimEmptyMessageType.gear_list;
                    iconGallery_.onSetupIcon = onSetupIcon_;
                    iconGallery_.onResetIcon = onResetIcon_;
                    
                    goEquipTab_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.EquipTab].prefab);
                    tabGear_ = goEquipTab_.GetComponent<SimUIEquipSimTab5>();

                    goMenuSubSort_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubSort].prefab);
                    buttonSort_ = goMenuSubSort_.GetComponent<SimUISortButton>();

                    // The inventory sits at the bottom anchor. The material, delivery and orb
                    // modes below lift it to local y 150 and place their own widget at the same
                    // bottom anchor.
                    goInventory_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Bottom, requests_[(int)ResourceType.Inventory].prefab);
                    iventory_ = goInventory_.GetComponent<SimUIIventory>();
                    iventory_.Setup();

                    // MonsterStrengthMaterial passes this test and the next one, so it gets both
                    // the strengthen material widget and the skill widget at the top anchor.
                    if (this.selectViewParam_ == SimEquipGearSelectViewParam.StrengthMaterial ||
                        this.selectViewParam_ == SimEquipGearSelectViewParam.MonsterStrengthMaterial)
                    {
                        //強化素材のとき
                        goInventory_.transform.SetLocalPositionY(150f);
                        strengthMaterial_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Bottom, requests_[(int)ResourceType.StrengthMaterial].prefab).GetComponent<SimUIEquipStrengthMaterial>();
                        strengthMaterial_.Setup();
                    }
                    if (this.selectViewParam_ == SimEquipGearSelectViewParam.MonsterStrengthMaterial)
                    {
                        //強化素材のとき
                        skillGet_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.SkillGet].prefab).GetComponent<SimUIMonsterSkillGet>();
                    }

                    // Evolution material mode hides both the sort button and the tab bar. Sort
                    // still sets them up, but they stay inactive.
                    if (this.selectViewParam_ == SimEquipGearSelectViewParam.EvolutionMaterial)
                    {
                        goInventory_.transform.SetLocalPositionY(150f);
                        selectMaterial_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Bottom, requests_[(int)ResourceType.SelectMaterial].prefab).GetComponent<SimUIEvolutionSelect>();
                        buttonSort_.gameObject.SetActive(false);
                        tabGear_.gameObject.SetActive(false);
                    }

                    if ( this.selectViewParam_ == SimEquipGearSelectViewParam.Delivery )
                    {
                        goInventory_.transform.SetLocalPositionY( 150f );
                        deliveryParam_ = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, DRAROTEC.SysUIAnchorType.Bottom, requests_[ (int)ResourceType.DeliveryParam ].prefab ).GetComponent<SimUIDeliveryParam>();
                        deliveryParam_.Setup();
                    }

                    if (this.selectViewParam_ == SimEquipGearSelectViewParam.OrbSlotMaterial)
                    {
                        goInventory_.transform.SetLocalPositionY(150f);
                        orbMaterial_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Bottom, requests_[(int)ResourceType.OrbMaterial_].prefab).GetComponent<SimUIOrbSlotStrengthMaterial>();
                        tabGear_.gameObject.SetActive(false);
                    }

                    if (this.selectViewParam_ == SimEquipGearSelectViewParam.Moncore)
                    {
                        //モンコアのとき
                        buttonSort_.gameObject.SetActive(false);
                    }
                    // Reached only after every load has finished and all widgets for the mode
                    // exist.
                    Done( null );
                    break;
            }
        }

        /// <summary>
        /// Phase 0 runs the base show as a sub-command. Phase 1 then copies the panel's depth onto
        /// the gallery's scroll panel so the two use the same depth.
        /// </summary>
        public override void cmdShow()
        {
            switch (phase)
            {
                case 0:
                    SelfCommand(base.cmdShow, args);
                    ++phase;
                    break;

                case 1:
                    iconGallery.simScrollView.scrollView.panel.depth = DRAROTEC.SysUIPanelManager.GetPanel(panelId).panel.depth;
                    Done(null);
                    break;
            }
        }

        public override void cmdRelease()
        {
            release_();
            Done( null );
        }

        /// <summary>
        /// Releasing here too means the widgets are destroyed even if cmdRelease never ran.
        /// release_ nulls each field it destroys, so a second run finds nothing left to do.
        /// </summary>
        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }

        /// <summary>
        /// Destroys the widget objects made in cmdCreate and clears every reference, including
        /// hunterData_. Sort cannot be used after this without creating the widgets again.
        /// </summary>
        protected void release_ ()
        {
            if (iconGallery_ != null)
            {
                UnityEngine.Object.Destroy(iconGallery_.gameObject);
                iconGallery_ = null;
            }

            if (goEquipTab_ != null)
            {
                UnityEngine.Object.Destroy(goEquipTab_);
                goEquipTab_ = null;
            }

            if (goMenuSubSort_ != null)
            {
                UnityEngine.Object.Destroy(goMenuSubSort_);
                goMenuSubSort_ = null;
            }

            if (goInventory_ != null)
            {
                UnityEngine.Object.Destroy(goInventory_);
                goInventory_ = null;
            }
            if (strengthMaterial_ != null)
            {
                UnityEngine.Object.Destroy(strengthMaterial_.gameObject);
                strengthMaterial_ = null;
            }

            if (selectMaterial_ != null)
            {
                UnityEngine.Object.Destroy(selectMaterial_.gameObject);
                selectMaterial_ = null;
            }

            if (deliveryParam_ != null)
            {
                UnityEngine.Object.Destroy(deliveryParam_.gameObject);
                deliveryParam_ = null;
            }

            if(orbMaterial_ != null)
            {
                UnityEngine.Object.Destroy(orbMaterial_.gameObject);
                orbMaterial_ = null;
            }

            if(goInventory_ != null)
            {
                UnityEngine.Object.Destroy(goInventory_.gameObject);
                goInventory_ = null;
            }

            if(skillGet_ != null)
            {
                UnityEngine.Object.Destroy(skillGet_.gameObject);
                skillGet_ = null;
            }

            if (hunterData_ != null)
            {
                hunterData_ = null;
            }

            // These three are components on objects destroyed above, so only the references need
            // clearing.
            buttonSort_ = null;
            tabGear_ = null;
            iventory_ = null;
        }

        /// <summary>
        /// 装備ギアであるか
        /// </summary>
        private bool isEquipGearData(SimJsonHunterData hunterData, SimJsonGearData gearData)
        {
            // True when the gear's uniqueId matches any of the hunter's four main slots. Core
            // slots are not checked.
            if(hunterData.weapon.uniqueId == gearData.uniqueId)
            {
                return true;
            }
            if (hunterData.helmet.uniqueId == gearData.uniqueId)
            {
                return true;
            }
            if (hunterData.armor.uniqueId == gearData.uniqueId)
            {
                return true;
            }
            if (hunterData.gauntlet.uniqueId == gearData.uniqueId)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 装備しているか確認
        /// </summary>
        public SimJsonHunterData checkEquipHunter (SimJsonGearData gearData)
        {
            // Searches every hunter in every deck, main slots first and then the core arrays, and
            // returns the first hunter holding the gear, or null. Because it scans all decks, gear
            // held only in another deck still counts as equipped.
            foreach (var deck in SimParamManager.jsonDeckDatas)
            {
                foreach (var hunter in deck.hunterData)
                {
                    if (hunter.weapon.uniqueId == gearData.uniqueId)
                    {
                        return hunter;
                    }
                    if (hunter.helmet.uniqueId == gearData.uniqueId)
                    {
                        return hunter;
                    }
                    if (hunter.armor.uniqueId == gearData.uniqueId)
                    {
                        return hunter;
                    }
                    if (hunter.gauntlet.uniqueId == gearData.uniqueId)
                    {
                        return hunter;
                    }
                    foreach (var moncore in hunter.moncoreArmor)
                    {
                        if (moncore.uniqueId == gearData.uniqueId)
                        {
                            return hunter;
                        }
                    }
                    foreach (var moncore in hunter.moncoreGauntlet)
                    {
                        if (moncore.uniqueId == gearData.uniqueId)
                        {
                            return hunter;
                        }
                    }
                    foreach (var moncore in hunter.moncoreHelmet)
                    {
                        if (moncore.uniqueId == gearData.uniqueId)
                        {
                            return hunter;
                        }
                    }
                    foreach (var moncore in hunter.moncoreWeapon)
                    {
                        if (moncore.uniqueId == gearData.uniqueId)
                        {
                            return hunter;
                        }
                    }
                }
            }
           
            return null;
        }

        /// <summary>
        /// Returns the index of the first hunter in one deck whose main slots hold the gear, or
        /// DECK_ERROR_ID if none does. Passing DECK_ERROR_ID as deckId means the user's current
        /// deck. Core slots are ignored.
        /// </summary>
        private int checkEquipHunterNo(SimJsonGearData gearData, int deckId = SimEquipGearSelectViewFast.DECK_ERROR_ID)
        {
            var deckNo = SimParamManager.jsonHome.userParam.deckNo - 1;
            if (deckId != DECK_ERROR_ID)
            {
                deckNo = deckId;
            }

            for (int n = 0; n < SimParamManager.jsonDeckDatas[deckNo].hunterData.Length; n++)
            {
                var deck = SimParamManager.jsonDeckDatas[deckNo];

                if (deck.hunterData[n].weapon.uniqueId == gearData.uniqueId ||
                    deck.hunterData[n].helmet.uniqueId == gearData.uniqueId ||
                    deck.hunterData[n].armor.uniqueId == gearData.uniqueId ||
                    deck.hunterData[n].gauntlet.uniqueId == gearData.uniqueId)
                {
                    return n;
                }
            }
            return DECK_ERROR_ID;
        }

        /// <summary>
        /// Same lookup as checkEquipHunterNo, but over the four core arrays only. It returns the
        /// hunter index within that deck, or DECK_ERROR_ID.
        /// </summary>
        private int checkEquipMoncore(SimJsonGearData gearData, int deckId = SimEquipGearSelectViewFast.DECK_ERROR_ID)
        {
            var deckNo = SimParamManager.jsonHome.userParam.deckNo - 1;
            if (deckId != DECK_ERROR_ID)
            {
                deckNo = deckId;
            }

            for (int n = 0; n < SimParamManager.jsonDeckDatas[deckNo].hunterData.Length; n++)
            {
                var deck = SimParamManager.jsonDeckDatas[deckNo];

                foreach(var moncore in deck.hunterData[n].moncoreArmor)
                {
                    if (moncore.uniqueId == gearData.uniqueId)
                    {
                        return n;
                    }
                }
                foreach(var moncore in deck.hunterData[n].moncoreGauntlet)
                {
                    if (moncore.uniqueId == gearData.uniqueId)
                    {
                        return n;
                    }
                }
                foreach(var moncore in deck.hunterData[n].moncoreHelmet)
                {
                    if (moncore.uniqueId == gearData.uniqueId)
                    {
                        return n;
                    }
                }
                foreach(var moncore in deck.hunterData[n].moncoreWeapon)
                {
                    if (moncore.uniqueId == gearData.uniqueId)
                    {
                        return n;
                    }
                }
            }
            return DECK_ERROR_ID;
        }

        /// <summary>
        /// Creates a fresh gear icon for gallery slot num. Moncore mode passes true as the third
        /// Setup argument and every other mode passes false; both paths then go through the shared
        /// marking step.
        /// </summary>
        private void onSetupIcon_(int num, SimUICommonIcon icon)
        {
            var gearIcon = icon.CreateGearIcon();

            // モンコアか別の表示の調整
            if (this.selectViewParam_ == SimEquipGearSelectViewParam.Moncore) // モンコア作成のとき
            {
                gearIcon.Setup(gearList_[num], gearList_[num].isNew, true);
            }
            else
            {
                gearIcon.Setup(gearList_[num], gearList_[num].isNew, false);
            }
            onSetupIconCore_(num, icon, gearIcon);
        }

        /// <summary>
        /// Keeps the icon's existing gear icon and only reapplies the marking step.
        /// </summary>
        private void onResetIcon_(int num, SimUICommonIcon icon)
        {
            onSetupIconCore_(num, icon, icon.gearIcon);
        }

        private void onSetupIconCore_(int num, SimUICommonIcon icon, SimUIGearIcon gearIcon)
        {
            gearIcon.showLabel = SimIconUtil.GetIconLabel(buttonSort.sortRule, SimItemType.Gear);
            icon.gearIcon.isOrb = true;
            icon.gearIcon.isFavorite = this.gearList_[num].favorite;

            // ハンター装備していた時の表示
            // 装備中フラグを立てる
            var equipMoncoreNum = checkEquipMoncore(this.gearList_[num], deckId_);
            if(checkEquipHunter(this.gearList_[num]) != null)
            {
                var equipHunterNum = checkEquipHunterNo(this.gearList_[num], deckId_);
                if (equipHunterNum < 3)
                {//ハンター装備
                    icon.gearIcon.SetupEquipHunter(equipHunterNum);
                }
                else if (equipMoncoreNum < 3)
                {//モンコア装備
                    icon.gearIcon.SetupEquipMoncore();
                    if(this.selectViewParam_ != SimEquipGearSelectViewParam.EquipMoncoreView)
                    {
                        icon.button.isDim = true;
                    }
                }
                else
                {//その他装備
                    icon.gearIcon.isEquip = true;
                }
            }

            // When the gear is not a core in this deck and a hunter was given, the button is
            // dimmed exactly when the gear sits in that hunter's main slots. Moncore mode also
            // dims gear worn in a main slot by any hunter of this deck.
            if (equipMoncoreNum >= 3 && hunterData_ != null)
            {
                var equipHunterNum = checkEquipHunterNo(this.gearList_[num], deckId_);
                icon.button.isDim = isEquipGearData( hunterData_, this.gearList_[ num ] );
                if (this.selectViewParam_ == SimEquipGearSelectViewParam.Moncore && equipHunterNum < 3)
                {
                    icon.button.isDim = true;
                }
            }

            // The external hook runs after all flags are set. buttonNo ties the button back to its
            // gearList_ index.
            if ( onSetupIcon != null ) { onSetupIcon( num, icon ); }
            icon.button.buttonNo = num;
        }
    }
}
