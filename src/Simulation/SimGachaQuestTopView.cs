/*
 * Builds the gacha quest list screen. cmdCreate runs in two phases: it first starts asynchronous
 * loads for every prefab in ResourceNames, then, once all loads finish, instantiates the icon
 * gallery, the sort menu and the rarity tab row, and turns each quest in
 * SimParamManager.jsonGachaQuestList into one gallery item. Sort needs those widgets, so it must
 * be called after creation. It sets up the sort button and refills the gallery through a filter,
 * selector_, which keeps a quest only if it matches both the rarity tab and the sort rule. The
 * gallery calls onSetupIcon_ for each index to fill an icon from itemDatas_. Both cmdRelease and
 * OnDestroy run release_ to destroy the instantiated objects.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGachaQuestTopView : SimPanelView
	{
		/// <summary>
		/// Each member is an index into ResourceNames and requests_, and Num sizes the request
		/// array. A new prefab needs an entry here and in ResourceNames at the same position.
		/// </summary>
		private enum ResourceType
		{
			IconGallery,
			GachaQuestTab,
			MenuSubSort,
			GearQuestTab5,

			Num,
		};

		private SysResourceRequest[] requests_ = null;
		private GameObject goIconGallery_ = null;
		private GameObject goMenuSubSort_ = null;
		private SimUISortButton buttonSort_ = null;
		private SimUIIconGalleryMonster iconGallery_ = null;
		private	SimIconGalleryMonsterItemData[]	itemDatas_ = null;
		private SimUIGearQuestTab5 tabRarity_ = null;

		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimIconGalleryMonster.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimGachaQuestTab.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimGearQuestTab5.prefab",
		};

		public SimUISortButton buttonSort
		{
			get { return buttonSort_; }
		}

		public SimUIIconGalleryMonster iconGallery
		{
			get { return iconGallery_; }
		}

		public SimUIGearQuestTab5 tabRarity
		{
			get { return tabRarity_; }
		}

		/// <summary>
		/// The lambda captures this call's sortRule and selectedTab, so the filter keeps those
		/// values until the next Sort. The gallery itself always gets SimSortRule.GachaQuest as its
		/// rule. The caller's rule only reaches the sort button and selector_.
		/// </summary>
		public void Sort( SimSortRule sortRule, SimSortAttribute sortAttributes, int selectedTab, SimSortOrder sortOrder = SimSortOrder.Ascending )
		{
		    buttonSort.Setup( sortRule, sortAttributes, true, string.Empty );
			iconGallery.Setup( itemDatas_, SimSortRule.GachaQuest, sortAttributes, sortOrder, 
				( SimIconGalleryMonsterItemData itemData ) => { return selector_( itemData, sortRule, selectedTab ); } );
			// tabRarity_ is null before cmdCreate reaches phase 1 and after release_, so the tab
			// row is skipped in those states.
			if ( tabRarity_ != null )
			{
				tabRarity_.Setup( selectedTab, true );
			}
		}

		/// <summary>
		/// Returns true only when the rarity test and the sort rule test both pass. Example: tab 2
		/// with Dragon keeps an item with stored rarity 4 and classis 5, but drops one with rarity
		/// 4 and classis 1.
		/// </summary>
		private bool selector_( SimIconGalleryMonsterItemData itemData, SimSortRule sortRule, int selectedTab )
		{
			bool rarity = false;
			// A selectedTab outside 0 to 4 leaves rarity false, so every item is filtered out.
			switch( selectedTab )
			{
			case 0:	rarity = true; break; // 全て
			case 1:	rarity = itemData.baseData.rarity <= 2; break; // 1から3
			case 2:	rarity = itemData.baseData.rarity == 3 || itemData.baseData.rarity == 4; break; // 4、5
			case 3:	rarity = itemData.baseData.rarity == 5 || itemData.baseData.rarity == 6; break; // 6、7
			case 4:	rarity = itemData.baseData.rarity >= 7; break; // 8以上
			}
			if ( rarity == false )
			{
				return false;
			}
			switch( sortRule )
			{
			default:				return true; // 数字
			case SimSortRule.Beast:	return itemData.baseData.classis == 1; // 獣型
			case SimSortRule.Aquatic:	return itemData.baseData.classis == 3; // 水棲型
			case SimSortRule.Dragon:	return itemData.baseData.classis == 5; // 竜型
			case SimSortRule.GodBeast:	return itemData.baseData.classis == 4; // 神獣型
			case SimSortRule.Insect:	return itemData.baseData.classis == 2; // 昆虫型
			case SimSortRule.Genesis:	return itemData.baseData.classis == 6; // 祖竜
			case SimSortRule.NewArrival: return itemData.gachaQuestData.isNew; // 新着
			// Keeps the quest if any of its entries is still uncleared. An empty questData list
			// returns false, so that quest is dropped.
			case SimSortRule.NotClear:
				foreach( var data in itemData.gachaQuestData.questData )
				{
					if ( data.clear == false )
					{
						return true;
					}
				}
				return false; // 未クリア
			}
		}

		/// <summary>
		/// Called repeatedly. Phase 1 returns early, without advancing, until every request reports
		/// isDone.
		/// </summary>
		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0: // アイコンのロード
				requests_ = new SysResourceRequest[ (int)ResourceType.Num ];
				for( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					requests_[i] = SysResourceLoader.Load( ResourceNames[i] , SysResourceLoadType.Async, false );
				}
				++phase;
				break;
			case 1: // 生成
				for( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					if ( requests_[i].isDone == false ) { return; }
				}

				goIconGallery_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.IconGallery].prefab );
				iconGallery_ = goIconGallery_.GetComponent<SimUIIconGalleryMonster>();
				iconGallery_.Initialize( SysUIPanelManager.GetPanel( panelId ), SimUIScrollView.AnchorType.Select );
				iconGallery_.emptyType = SimEmptyMessageType.gear_quest;
				iconGallery_.onSetupIcon = onSetupIcon_;

				// Items follow the order of jsonGachaQuestList.questData, so a gallery index names
				// the same quest there. The window's tap handlers rely on this.
				var itemDatasList = new List<SimIconGalleryMonsterItemData>();
				foreach( var data in SimParamManager.jsonGachaQuestList.questData )
				{
					itemDatasList.Add( new SimIconGalleryMonsterItemData() { 
						isNew = data.isNew, 
						isShow = true, 
						baseData = SimBaseDataUtil.GetMonsterBaseData( data.monsterId ),
						gachaQuestData = data
					} );
				}
				itemDatas_ = itemDatasList.ToArray();

				goMenuSubSort_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubSort].prefab );
				buttonSort_ = goMenuSubSort_.GetComponent<SimUISortButton>();
				var goTab = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.GearQuestTab5].prefab );
				tabRarity_ = goTab.GetComponent<SimUIGearQuestTab5>();

				Done();
				break;
			}
		}

		/// <summary>
		/// num indexes itemDatas_. It is also stored as the button number that the window's click
		/// and long-tap handlers receive.
		/// </summary>
		void onSetupIcon_( int num, SimUICommonIcon icon )
		{
			icon.CreateMonsterIcon().Setup( itemDatas_[num].baseData.monsterId, false, 1, itemDatas_[num].isNew );
			icon.gachaQuestData = itemDatas_[num].gachaQuestData;
			icon.button.buttonNo = num;
			// The label depends on the sort button's current rule, so icons refreshed after a sort
			// change show the new label.
			icon.gearIcon.showLabel = SimIconUtil.GetIconLabel( buttonSort.sortRule, SimItemType.Monster );

			// Starts true and turns false on the first uncleared entry. A quest with no entries
			// therefore counts as cleared.
			var questClear = true;
			foreach( var data in itemDatas_[num].gachaQuestData.questData )
			{
				if ( data.clear == false )
				{
					questClear = false;
				}
			}

			// Stored rarity 2 or lower uses the silver marker set, the same bound as tab 1.
			if ( icon.gearIcon.monsterBaseData.rarity <= 2 )
			{
				icon.gearIcon.rewardIcon = questClear ? SimUIGearIcon.RewardIcon.RewardGetSilver : SimUIGearIcon.RewardIcon.RewardSilver;
			}
			else
			{
				icon.gearIcon.rewardIcon = questClear ? SimUIGearIcon.RewardIcon.RewardGetRainbow : SimUIGearIcon.RewardIcon.RewardRainbow;
			}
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
		/// Destroys the three instantiated roots. buttonSort_ and iconGallery_ are components on
		/// those objects, so they are only set to null. A second call does nothing because each
		/// field is checked and then cleared.
		/// </summary>
		protected void release_()
		{
			if ( goIconGallery_ != null )
			{
				UnityEngine.Object.Destroy( goIconGallery_ );
				goIconGallery_ = null;
			}
			if ( goMenuSubSort_ != null )
			{
				UnityEngine.Object.Destroy( goMenuSubSort_ );
				goMenuSubSort_ = null;
			}
			if ( tabRarity_ != null )
			{
				UnityEngine.Object.Destroy( tabRarity_.gameObject );
				tabRarity_ = null;
			}
			buttonSort_ = null;
			iconGallery_ = null;
		}
	}
}
