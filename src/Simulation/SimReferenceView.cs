/*
 * Builds the monster dictionary grid. cmdCreate turns the monster list into icon data and loads
 * three prefabs asynchronously. When all three are done, it creates the icon gallery, sort button
 * and inventory counter on the panel. UpdateIconData joins the base monster table with the
 * player's list: owned entries are shown, the rest are locked, and owned entries are counted. Sort
 * applies the rule and a filter by selectGenum to the gallery. release_ runs from both cmdRelease
 * and OnDestroy, unloading the assets and destroying the objects.
 */
using System.Collections.Generic;
using System.Linq;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimReferenceView : SimPanelView
	{
		/// <summary>
		/// Num is the count used to size requests_, and the order of the members must match
		/// ResourceNames.
		/// </summary>
		private enum ResourceType
		{
			IconGallery,
			Sort,
			Inventory,
			Num
		}
		/// <summary>
		/// The filter value that Sort treats as "new arrivals"; the window maps
		/// SimSortRule.NewArrival to it through monster_new_arrival.
		/// </summary>
		private const int MONSTER_NEW_ARRIVAL = 12;

		private string[] ResourceNames = new string[]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimIconGalleryMonster.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimInventory.prefab"
		};
		private SysResourceRequest[] requests_;
		private GameObject goIconGallary_;
		private GameObject goScrollView_;
		private GameObject goInventory_;
		private SimUISortButton buttonSort_;
		private SimUIIconGalleryMonster iconGallery_;
		private SimIconGalleryMonsterItemData[] iconDatas_ = new SimIconGalleryMonsterItemData[0];
		private int numShowItem_;
		private SimUIIventory iventory_;
		public SimUISortButton buttonSort { get { return buttonSort_; } }
		public SimUIIconGalleryMonster iconGallery { get { return iconGallery_; } }
		public SimUIIventory monsterIventory { get { return iventory_; } }
		public int monster_new_arrival { get { return MONSTER_NEW_ARRIVAL; } }

		/// <summary>
		/// buttonNo is an index into iconDatas_, assigned in onSetupIcon_.
		/// </summary>
		public int GetMonsterId(int buttonNo)
		{
			return iconDatas_[buttonNo].baseData.monsterId;
		}

		public void Sort(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder, int selectGenum, bool isActive = false)
		{
			buttonSort.Setup(sortRule, sortAttributes, true, string.Empty);
			// The new-arrival filter always sorts numerically, whatever rule is passed in.
			if (selectGenum == MONSTER_NEW_ARRIVAL)
				sortRule = SimSortRule.Numerical;
			iconGallery_.Setup(iconDatas_, sortRule, sortAttributes, sortOrder, ((itemData) =>
			{
				var t = true;
				if (itemData.baseData.classis < 0 || selectGenum != 0)
				{
					if (selectGenum != itemData.baseData.classis)
						return selectGenum == MONSTER_NEW_ARRIVAL && itemData.isNew == t;
				}
				return true;
			}));
			// Passes the owned count together with the total; cmdCreate set up the counter with
			// the total alone.
			iventory_.SetupMonpedia(numShowItem_, iconDatas_.Length);
		}

		private void onSetupIcon_(int num, SimUICommonIcon icon)
		{
			// Locked entries get a second argument of true. Their buttons are disabled without
			// dimming, so they show but ignore clicks.
			icon.CreateMonsterIcon().Setup(iconDatas_[num].baseData.monsterId, !(iconDatas_[num].isShow), 1, iconDatas_[num].isNew);
			// アイコンタイプ表記
			icon.gearIcon.showLabel = SimIconUtil.GetIconLabel(buttonSort.sortRule, SimItemType.Monster);
			if (!iconDatas_[num].isShow)
			{
				icon.button.isEnable = false;
				icon.button.isDim = false;
			}
			// The icon's index in iconDatas_, later read back by GetMonsterId.
			icon.button.buttonNo = num;
		}



		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					// args[0] must be the SimJsonMonsterList passed by the window.
					UpdateIconData((SimJsonMonsterList)args[0]);
					requests_ = new SysResourceRequest[(int)ResourceType.Num];
					for (int i = 0; i < (int)ResourceType.Num; i++)
					{
						requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
					}
					phase++;
					break;
				case 1:
					for (int i = 0; i < (int)ResourceType.Num; i++)
					{
						// Returns until every load is done, so instantiation only happens once all
						// three prefabs are loaded.
						if (!requests_[i].isDone) return;
					}
					goIconGallary_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.IconGallery].prefab);
					iconGallery_ = goIconGallary_.GetComponent<SimUIIconGalleryMonster>();
					iconGallery_.Initialize(SysUIPanelManager.GetPanel(panelId), SimUIScrollView.AnchorType.MonReference);
					iconGallery_.onSetupIcon += onSetupIcon_;
					buttonSort_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.Sort].prefab).GetComponent<SimUISortButton>();
					goInventory_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Bottom, requests_[(int)ResourceType.Inventory].prefab);
					iventory_ = goInventory_.GetComponent<SimUIIventory>();
					iventory_.SetupMonpedia(iconDatas_.Length);
					Done();
					break;
			}
		}

		public override void cmdShow()
		{
			SelfCommand(base.cmdShow, args);
			Done();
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

		protected void release_()
		{
			if (requests_ != null)
			{
				for (int i = 0; i < (int)ResourceType.Num; i++)
				{
					requests_[i].UnloadAsset();
				}
				// Setting the array to null means a second release_ call does not unload the
				// assets again.
				requests_ = null;
			}
			if (goIconGallary_ != null)
				GameObject.Destroy(goIconGallary_);
			if (goScrollView_ != null)
			{
				GameObject.Destroy(goScrollView_);
				goScrollView_ = null;
			}
			if (goInventory_ != null)
			{
				GameObject.Destroy(goInventory_);
				iventory_ = null;
			}
			if (buttonSort_ != null)
			{
				GameObject.Destroy(buttonSort_.gameObject);
				buttonSort_ = null;
			}
			iconGallery_ = null;
			iconDatas_ = null;
			iventory_ = null;
		}

		public void UpdateIconData(SimJsonMonsterList monsterList)
		{
			List<SimIconGalleryMonsterItemData> iconDatas = new List<SimIconGalleryMonsterItemData>();
			numShowItem_ = 0;
			for (int i = 0; i < SimParamManager.jsonGameBaseData.monster.Length; i++)
			{
				SimJsonMonsterBaseData monBaseData = SimParamManager.jsonGameBaseData.monster[i];
				// Entries with listNo 0 are left out. For example, 10 listed monsters of which 4
				// are in the player's list give 10 icons and numShowItem_ 4.
				if (monBaseData.listNo != 0)
				{
					SimJsonMonsterpediaItemData monPedia = monsterList.monsters.Find(p => p.monsterId == monBaseData.monsterId);
					iconDatas.Add(new SimIconGalleryMonsterItemData
					{
						isShow = (monPedia != null),
						isNew = (monPedia != null) && (monPedia.isNew),
						baseData = monBaseData,
					});
					if (monPedia != null)
						numShowItem_++;
				}
			}
			iconDatas_ = iconDatas.ToArray();
		}
	}
}
