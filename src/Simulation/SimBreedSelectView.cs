// モンスター育成選択画面

using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{

public class SimBreedSelectView : SimPanelView
{
    // パブリックメンバ

    public Action<int, SimUICommonIcon> onSetupIcon;

    // 読み込むリソースの列挙

    enum ResourceType
    {
        /// <summary>
        /// Values index ResourceNames and requests_, so this order must match the path order there;
        /// Num sizes the request array.
        /// </summary>
        IconGallery = 0, // アイコン表示
        GachaQuestTab    , // クエストなどで使われるタブ
        MenuSubSort      , // ボタン
        GearQuestTab5    , // ランクのタブ
        Num              ,
    }

    // メンバ変数

    SysResourceRequest[] requests_; // 読み込みリクエスト

    GameObject goIconGallery_; // ギャラリー表示
    GameObject goMenuSubSort_; // 並び替えボタン

    SimUISortButton buttonSort_; // 並び替えボタン
    SimUIIconGalleryBreed iconGallery_;   // ギャラリー表示
    /// <summary>
    /// One entry per breed monster whose start time has passed, built in cmdCreate; onSetupIcon_
    /// indexes it by gallery position.
    /// </summary>
    SimIconGalleryBreedData[] itemDatas_; // 育成モンスター

    SimUIGearQuestTab5 tabRarity_;

    /// <summary>
    /// Indexed by ResourceType, with one path for each enum value before Num.
    /// </summary>
    string[] ResourceNames =
        {
            "Assets/Sim Assets/Interfaces/Prefabs/Icon/SimIconGalleryBreed.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimGachaQuestTab.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
            "Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimGearQuestTab5.prefab"
        };

    // 公開プロパティ

    public SimUISortButton buttonSort
    {
        get
        {
            return buttonSort_;
        }
    }
    public SimUIIconGalleryBreed iconGallery
    {
        get
        {
            return iconGallery_;
        }
    }

    public SimUIGearQuestTab5 tabRarity
    {
        get
        {
            return tabRarity_;
        }
    }

    // 初期表示

    public void Sort(SimSortRule sortRule, SimSortAttribute sortAttributes, int selectedTab, SimSortOrder sortOrder = SimSortOrder.Ascending)
    {
        // The gallery is set up with the GachaQuest rule, while the caller's rule only drives
        // selector_, which filters each item by tab and then by rule.
        buttonSort.Setup(sortRule, sortAttributes, true, string.Empty);

        iconGallery.Setup(itemDatas_, SimSortRule.GachaQuest, sortAttributes, sortOrder,
            itemData => 
            {
                return selector_(itemData, sortRule, selectedTab);
            } );

        if (tabRarity_ != null)
        {
            tabRarity_.Setup(selectedTab ,true);
        }
        
    }

    // 選別
    bool selector_(SimIconGalleryBreedData itemData, SimSortRule sortRule, int selectedTab)
    {
        // The tab filter uses half-open rarity ranges: tab 1 takes 1 and 2, tab 2 takes 3 and 4,
        // tab 3 takes 5 and 6, tab 4 only 7, so a rarity 3 monster shows under tab 2, not tab 1.
        // Tab 0 takes everything, and any other tab takes nothing.
        var ret = false;

        switch (selectedTab)
        {
            case 0: // 全 
                ret = true;
                break;
            case 1: // ★の1～3
                if (itemData.baseData.rarity >= 1 && itemData.baseData.rarity < 3)
                {
                    ret = true;
                }
                break;
            case 2: // ★の3～5
                if (itemData.baseData.rarity >= 3 && itemData.baseData.rarity < 5)
                {
                    ret = true;
                }
                break;
            case 3: // ★の5～7
                if (itemData.baseData.rarity >= 5 && itemData.baseData.rarity < 7)
                {
                    ret = true;
                }
                break;
            case 4: // ★の7
                if (itemData.baseData.rarity == 7)
                {
                    ret = true;
                }
                break;
        }

        if (!ret)
        {
            return false;
        }
        // Rule filter after the tab check: Numerical and any unlisted rule keep the item, the type
        // rules compare baseData.classis with a fixed value, and NewArrival needs owned breed data
        // with isNew set.
        switch (sortRule)
        {
        case SimSortRule.Numerical:
        default:
            return true;
        case SimSortRule.Beast: // 獣 
            return itemData.baseData.classis == 1;
        case SimSortRule.Aquatic: // 水生 
            return itemData.baseData.classis == 3;
        case SimSortRule.Dragon: // 竜 
            return itemData.baseData.classis == 5;
        case SimSortRule.GodBeast: // 神獣 
            return itemData.baseData.classis == 4;
        case SimSortRule.Insect: // 昆虫 
            return itemData.baseData.classis == 2;
        case SimSortRule.Genesis:
            return itemData.baseData.classis == 6;
        case SimSortRule.NewArrival: // 入手済み限定
            if (itemData.breedData == null)
            {
                return false;
            }
            return itemData.breedData.isNew;
        }
    }

    // 生成

    public override void cmdCreate()
    {
        switch (phase)
        {
        case 0: // リソース読み込み
            // Phase 0 starts one asynchronous load per resource; phase 1 returns early until every
            // request reports isDone, and only then builds objects.
            requests_ = new SysResourceRequest[(int)ResourceType.Num];
            for (var i = 0; i < (int)ResourceType.Num; i++)
            {
                requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
            }
            phase++;
            break;
        case 1: // リソース読み込み待ち
            for (var i = 0; i < (int)ResourceType.Num; i++)
            {
                if (requests_[i].isDone == false)
                {
                    return;
                }
            }
            // アイコンギャラリー表示
            goIconGallery_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.IconGallery].prefab);
            iconGallery_ = goIconGallery_.GetComponent<SimUIIconGalleryBreed>();
            iconGallery_.Initialize(SysUIPanelManager.GetPanel(panelId), SimUIScrollView.AnchorType.Select);
            iconGallery_.emptyType = SimEmptyMessageType.breed_list;
            iconGallery_.onSetupIcon = onSetupIcon_;
            var items = new List<SimIconGalleryBreedData>();
            // Monsters with no breed base data or whose start time has not passed are skipped.
            // Each remaining one is matched to the player's breed data by id, first match wins;
            // unmatched ones stay in the list with null breedData and isShow false.
            foreach (var baseData in SimParamManager.jsonGameBaseData.breedMonsterBaseData)
            {
                var item = new SimIconGalleryBreedData
                    {
                        isNew = false,
                        isShow = false,
                        baseData = SimBaseDataUtil.GetMonsterBaseData(baseData.monsterId),
                        breedData = null
                    };

                if (!isMonsterStartTime(item.baseData.monsterId))
                {
                    continue;
                }

                foreach (var breed in SimParamManager.jsonBreedMonsterDatas.breedData)
                {
                    if (baseData.monsterId != breed.id)
                    {
                        continue;
                    }

                    item.isNew = breed.isNew;
                    item.isShow = true;
                    item.breedData = breed;
                    break;
                }
                items.Add(item);
            }
            itemDatas_ = items.ToArray();

            goMenuSubSort_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubSort].prefab);
            buttonSort_ = goMenuSubSort_.GetComponent<SimUISortButton>();

            tabRarity_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.GearQuestTab5].prefab).GetComponent<SimUIGearQuestTab5>();

            Done(null);
            break;
        }
    }


    // 開始日をすぎているモンスターか判定
    bool isMonsterStartTime(int monsterId)
    {
        // Returns false when there is no breed base data; the start time must be strictly earlier
        // than the client time, so a monster starting exactly now is still left out.
        var baseData = SimBaseDataUtil.GetBreedMonsterBaseData(monsterId);

        if(baseData == null)
        {
            return false;
        }

        var clientTime = SysTime.clientTime;

        var StartTime = SimBaseDataUtil.GetBreedMonsterBaseData(monsterId).startTime;

        if(StartTime >= clientTime)
        {
            return false;
        }

        return true;
    }

    // アイコンのセットアップ
    void onSetupIcon_(int num, SimUICommonIcon icon)
    {
        // Owned monsters get an icon from their breed data; unowned ones show their egg and have
        // the button disabled so they cannot be picked.
        if (itemDatas_[num].breedData != null)
        {
            icon.CreateMonsterIcon().Setup(itemDatas_[num].breedData);
        }
        else
        {
            var eggId = SimItemUtil.GetBreedEggId(itemDatas_[num].baseData.monsterId);
            icon.CreateMonsterIcon().Setup(eggId ,false ,1 ,itemDatas_[num].isNew);
            icon.button.isEnable = false;
        }

        icon.breedData = itemDatas_[num].breedData;
        // buttonNo is the gallery index, which click handlers use to find the item again.
        icon.button.buttonNo = num;
        icon.gearIcon.showLabel = SimUIGearIcon.IconLabel.MonsterLevel;
        icon.gearIcon.labelGeneral = string.Empty;

        // The exploring label applies only to owned monsters; labelGeneral was cleared above so a
        // reused icon loses an earlier label.
        if (icon.breedData == null)
        {
            return;
        }

        if (icon.breedData.isExplore)
        {
            icon.gearIcon.labelGeneral = SysTextData.GetText("icon_explore_now");
        }
    }

    // 解放
    
    public override void cmdRelease()
    {
        release_();
        Done(null);
    }
    
    protected override void OnDestroy()
    {
        release_();
        base.OnDestroy();
    }
    
    protected void release_()
    {
        // Called from both cmdRelease and OnDestroy; each reference is nulled after destroying, so
        // a second call skips objects already destroyed.
        if (goIconGallery_ != null)
        {
            GameObject.Destroy(goIconGallery_);
            goIconGallery_ = null;
        }
        
        if (goMenuSubSort_ != null)
        {
            GameObject.Destroy(goMenuSubSort_);
            goMenuSubSort_ = null;
        }
        
        if (tabRarity_ != null)
        {
            GameObject.Destroy(tabRarity_.gameObject);
            tabRarity_ = null;
        }
        
        // buttonSort_ and iconGallery_ are components on the objects destroyed above, so only
        // their references are cleared.
        buttonSort_ = null;
        iconGallery_ = null;
    }
}

} // namespace Simulation
