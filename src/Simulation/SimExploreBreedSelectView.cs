/*
 * Builds the breed-selection panel for an exploration. It loads five prefabs asynchronously, then
 * places a breed icon gallery, a sort button, a five-tab rarity bar and a slot/percent list, and
 * turns the monster list passed to cmdCreate into gallery item data. cmdCreate must finish before
 * Sort, since Sort uses the components it creates. Sort gives the gallery a predicate built from
 * selector_, which filters first by rarity tab and then by genus or new-arrival rule. Gallery icon
 * callbacks index into itemDatas_ and pass through onSetupIconCore_, which sets button
 * availability and then calls the public onSetupIcon hook set by the owner.
 */
using System;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
    public class SimExploreBreedSelectView : SimPanelView
    {
        /// <summary>
        /// Optional hook called for each icon after this view applies its own state; the index is
        /// the icon's position in itemDatas_.
        /// </summary>
        public Action<int, SimUICommonIcon> onSetupIcon;
        /// <summary>
        /// Order matches ResourceNames, and Num is the count (5) that sizes the request array, so a
        /// new entry needs a path at the same position.
        /// </summary>
        private enum ResourceType
        {
            IconGallery,
            GachaQuestTab,
            MenuSubSort,
            GearQuestTab5,
            SimExploreMonsterPercent,
            Num,
        }
        private string[] ResourceNames = new string[]
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimIconGalleryBreed.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimGachaQuestTab.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimGearQuestTab5.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/Explore/SimExploreMonsterPercent.prefab",
        };
        /// <summary>
        /// One async load per ResourceType, indexed by the enum value.
        /// </summary>
        private SysResourceRequest[] requests_;
        private GameObject goIconGallery_;
        private GameObject goMenuSubSort_;
        private SimUISortButton buttonSort_;
        private SimUIIconGalleryBreed iconGallery_;
        /// <summary>
        /// Holds only monsters that passed the start-time check in cmdCreate, in list order;
        /// gallery callback indices point into this array.
        /// </summary>
        private SimIconGalleryBreedData[] itemDatas_;
        private SimUIGearQuestTab5 tabRarity_;
        private SimJsonExploreMonsterList monsterList_;
        private SimUIExplorePercent percentList_;

        public SimUISortButton buttonSort { get { return buttonSort_; } }
        public SimUIIconGalleryBreed iconGallery { get { return iconGallery_; } }
        public SimUIGearQuestTab5 tabRarity { get { return tabRarity_; } }
        public SimUIExplorePercent percentList { get { return percentList_; } }

        /// <summary>
        /// The gallery's own sort key is fixed to GachaQuest, so sortRule acts only through the
        /// filter; for example Dragon hides every non-dragon entry. Each call rebuilds the gallery
        /// and refreshes the percent list from the shared explore slots.
        /// </summary>
        public void Sort(SimSortRule sortRule, SimSortAttribute sortAttributes, int selectedTab, SimSortOrder sortOrder = SimSortOrder.Decending)
        {
            buttonSort.Setup(sortRule, sortAttributes, true);
            iconGallery.Setup(itemDatas_, SimSortRule.GachaQuest, sortAttributes, sortOrder, itemData =>
            {
                return selector_(itemData, sortRule, selectedTab);
            });
            if (tabRarity_ != null)
            {
                tabRarity_.Setup(selectedTab, true);
            }
            percentList_.Setup(SimParamManager.jsonExploreData, monsterList_.monsters);
        }

        /// <summary>
        /// Filters in two stages: the rarity tab must match first, then the sort rule's genus or
        /// new-arrival check. For example, tab 2 with rarity 3 passes stage one, and under Dragon
        /// it is kept only if classis equals the dragon genus. A tab outside 0..4 leaves result1
        /// false and hides every entry.
        /// </summary>
        private bool selector_(SimIconGalleryBreedData itemData, SimSortRule sortRule,int selectedTab)
        {
            bool result1 = false;

            switch (selectedTab)
            {
                case 0:
                    //すべて
                    result1 = true;
                    break;
                case 1:
                    //N,R
                    result1 = itemData.baseData.rarity <= 2;
                    break;
                case 2:
                    //SR
                    result1 = itemData.baseData.rarity == 3;
                    break;
                case 3:
                    //SSR
                    result1 = itemData.baseData.rarity == 4;
                    break;
                case 4:
                    //UR
                    result1 = itemData.baseData.rarity >= 5;
                    break;
            }
            if (!result1) { return false; }

            switch (sortRule)
            {
                // Numerical and any rule not listed here apply no genus filter.
                case SimSortRule.Numerical:
                default:
                    return true;
                case SimSortRule.Beast:
                    return itemData.baseData.classis == GameDef.MONSTER_GENUS_BIRD_BEAST;
                case SimSortRule.Aquatic:
                    return itemData.baseData.classis == GameDef.MONSTER_GENUS_AQUATIC;
                case SimSortRule.Dragon:
                    return itemData.baseData.classis == GameDef.MONSTER_GENUS_DRAGON;
                case SimSortRule.GodBeast:
                    return itemData.baseData.classis == GameDef.MONSTER_GENUS_DIVINE_BEAST;
                case SimSortRule.Insect:
                    return itemData.baseData.classis == GameDef.MONSTER_GENUS_INSECT;                
                case SimSortRule.Genesis:
                    return itemData.baseData.classis == GameDef.MONSTER_GENUS_GENESIS;
                // Entries with no breed record never count as new.
                case SimSortRule.NewArrival:
                    if (itemData.breedData == null)
                    {
                        return false;
                    }
                    else
                    {
                        return itemData.breedData.isNew;
                    }
            }
        }

		/// <summary>
		/// Phase 0 reads the monster list from the first argument and starts all loads. Phase 1
		/// returns on each pass until every request is done, then builds the UI. The caller must
		/// supply the list, since phase 1 iterates monsterList_.monsters.
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
                    if(args.Length >= 1)
                    {
                        monsterList_ = (SimJsonExploreMonsterList)args[0];
                    }
					requests_ = new SysResourceRequest[(int)ResourceType.Num];
					for (int i = 0; i < (int)ResourceType.Num; i++)
					{
						requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async, false);
					}
					++phase;
					break;
				case 1:
					for (int i = 0; i < (int)ResourceType.Num; i++)
					{
						if (!requests_[i].isDone)
						{
							return;
						}
					}
					//スロット一覧
					goIconGallery_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.IconGallery].prefab);
					iconGallery_ = goIconGallery_.GetComponent<SimUIIconGalleryBreed>();
					iconGallery_.Initialize(SysUIPanelManager.GetPanel(panelId), SimUIScrollView.AnchorType.SelectSell);
					iconGallery_.emptyType = SimEmptyMessageType.breed_list;
					iconGallery_.onSetupIcon = onSetupIcon_;
                    iconGallery_.onResetIcon = onResetIcon_;
                    var list = new System.Collections.Generic.List<SimIconGalleryBreedData>();
                    // Monsters whose breed base data is missing or whose start time has not passed
                    // are dropped, so itemDatas_ can be shorter than the server list.
                    foreach (var monster in monsterList_.monsters)
                    {
                        SimIconGalleryBreedData setupData = new SimIconGalleryBreedData
                        {
                            isNew = false,
                            isShow = false,
                            baseData = SimBaseDataUtil.GetMonsterBaseData(monster.id),
                            breedData = monster,
                        };
                        if (!isMonsterStartTime(setupData.baseData.monsterId))
                        {
                            continue;
                        }
                        setupData.isNew = monster.isNew;
                        setupData.isShow = true;
                        setupData.breedData = monster;
                        list.Add(setupData);
                    }
                    itemDatas_ = list.ToArray();
					//ソートボタン
					goMenuSubSort_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubSort].prefab);
					buttonSort_ = goMenuSubSort_.GetComponent<SimUISortButton>();
					//タブ（レアリティ）
					tabRarity_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.GearQuestTab5].prefab).GetComponent<SimUIGearQuestTab5>();
                    //数量
                    percentList_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Bottom, requests_[(int)ResourceType.SimExploreMonsterPercent].prefab)
                        .GetComponent<SimUIExplorePercent>();

                    Done();
					break;
			}
		}
        /// <summary>
        /// True only when breed base data exists and the client clock is strictly past its
        /// startTime; a time equal to startTime still counts as not started.
        /// </summary>
        private bool isMonsterStartTime(int monsterId)
        {
            SimJsonBreedMonsterBaseData baseData = SimBaseDataUtil.GetBreedMonsterBaseData(monsterId);
            if (baseData == null)
            {
                return false;
            }

            if(SysTime.clientTime <= SimBaseDataUtil.GetBreedMonsterBaseData(monsterId).startTime)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// An entry with breed data gets a full monster icon; otherwise an egg icon is built from
        /// the monster id. onSetupIconCore_ runs last, so the button state it sets is the one that
        /// stays.
        /// </summary>
        private void onSetupIcon_(int num, SimUICommonIcon icon)
        {
            if(itemDatas_[num].breedData != null)
            {
                icon.CreateMonsterIcon().Setup(itemDatas_[num].breedData);
            }
            else
            {
                int assetId = SimItemUtil.GetBreedEggId(itemDatas_[num].baseData.monsterId);
                icon.CreateMonsterIcon().Setup(assetId, false, (int)SimDefine.AddAttrType.SMALLSIZE, itemDatas_[num].isNew);
                icon.button.isEnable = false;
            }
            icon.breedData = itemDatas_[num].breedData;
            icon.button.buttonNo = num;
            icon.gearIcon.showLabel = SimUIGearIcon.IconLabel.MonsterLevel;
            onSetupIconCore_(num, icon);
        }
        /// <summary>
        /// Reused icons keep their built image; only availability and the hook's state are
        /// reapplied.
        /// </summary>
        private void onResetIcon_(int num, SimUICommonIcon icon)
        {
            onSetupIconCore_(num, icon);
        }
        private void onSetupIconCore_(int num, SimUICommonIcon icon)
        {
            // A monster that is already exploring, is assigned as GvG main, or has a position
            // other than -1 cannot be pressed.
            icon.button.isEnable = !(icon.gearIcon.breedData.isExplore || icon.gearIcon.breedData.isGvgMain || (icon.gearIcon.breedData.position != -1));
            if (onSetupIcon != null)
            {
                onSetupIcon(num, icon);
            }
            // Reassigned after the hook so the button index stays equal to num whatever the hook
            // does.
            icon.button.buttonNo = num;
        }
        public override void cmdRelease()
        {
            release_();
            Done();
        }
        protected override void OnDestroy()
        {
            release_();
            base.OnDestroy();
        }
        /// <summary>
        /// Nulling each reference means the second call, from OnDestroy after cmdRelease, destroys
        /// nothing a second time.
        /// </summary>
        protected void release_()
        {
            if (goIconGallery_ != null) { GameObject.Destroy(goIconGallery_); goIconGallery_ = null; }
            if (goMenuSubSort_ != null) { GameObject.Destroy(goMenuSubSort_); goMenuSubSort_ = null; }
            if (tabRarity_ != null) { GameObject.Destroy(tabRarity_.gameObject); tabRarity_ = null; }
            if (percentList_ != null) { GameObject.Destroy(percentList_.gameObject); percentList_ = null; }
            buttonSort_ = null;
            iconGallery_ = null;
        }
	}
}
