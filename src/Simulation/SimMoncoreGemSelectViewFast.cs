/*
 * Builds and filters the gem selection list. cmdCreate loads three prefabs and instantiates the
 * icon gallery, the gem tab and the sort button. Each Sort call stores the gem array in gemList_,
 * refreshes the sort button and hands the gallery a visibility predicate. The gallery calls
 * onSetupIcon_ with an index into gemList_ to fill each icon, so Sort must set gemList_ before
 * icons are built. cmdShow matches the gallery's scroll panel depth to the owning panel, and
 * release_ destroys all three instances.
 */
using UnityEngine;

namespace Simulation {
	/// <summary>
	/// 逆引きの一覧View
	/// </summary>
	public class SimMoncoreGemSelectViewFast : SimPanelView {
		/// <summary>
		/// 読み込みリソースタイプ
		/// </summary>
		private enum ResourceType {
			IconGallery,
			GemTab,
			MenuSubSort,

			Num,
		}

		private DRAROTEC.SysResourceRequest[] requests_;
		private SimUISortButton buttonSort_;
		private SimUIIconGalleryGem iconGallery_;
		private SimUIGemSimTab3 tabGem_;
		private SimJsonGemData[] gemList_;


		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimIconGalleryGem.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Gem/SimTab3_Gem.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
		};


		public SimUISortButton buttonSort {
			get {
				return this.buttonSort_;
			}
		}

		public SimUIIconGalleryGem iconGallery {
			get {
				return this.iconGallery_;
			}
		}

		public SimUIGemSimTab3 tabGem {
			get {
				return this.tabGem_;
			}
		}

		/// <summary>
		/// データのソート
		/// </summary>
		public void Sort(SimSortRule sortRule,SimSortAttribute sortAttributes,SimSortOrder sortOrder,int selectedTab, bool isActive = false, SimJsonGearData originGearData = null) {
			// Uses the gem array held by SimParamManager, the same array the window's click
			// handlers index.
			Sort(SimParamManager.jsonEquipDatas.gem, sortRule, sortAttributes, sortOrder, selectedTab, isActive, originGearData);
		}

		/// <summary>
		/// Saves the scroll view's position and clip offset and restores them after sorting, so the
		/// list refreshes without jumping back to its start.
		/// </summary>
		public void SortNoneMove(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder, int selectedTab, bool isActive = false, SimJsonGearData originGearData = null) {
			Vector3 localPosition = iconGallery_.simScrollView.scrollView.transform.localPosition;
			Vector2 clipOffset = iconGallery_.simScrollView.scrollView.panel.clipOffset;
			Sort(SimParamManager.jsonEquipDatas.gem, sortRule, sortAttributes, sortOrder, selectedTab, isActive, originGearData);
			iconGallery_.simScrollView.scrollView.transform.localPosition = localPosition;
			iconGallery_.simScrollView.scrollView.panel.clipOffset = clipOffset;
		}

		public void Sort(SimJsonGemData[] gemList,SimSortRule sortRule,SimSortAttribute sortAttributes,SimSortOrder sortOrder,int selectedTab, bool isActive = false, SimJsonGearData originGearData = null) {
			gemList_ = gemList;
			buttonSort.Setup(sortRule, sortAttributes, false, string.Empty);
			SimJsonMonsterBaseData monsterBaseData = null;
			// Without an origin gear, monsterBaseData stays null and the element checks below are
			// skipped.
			if (originGearData != null) {
				monsterBaseData = SimMonsterUtil.GetMonsterBaseData(originGearData.id);
			}
			iconGallery.Setup(gemList_,sortRule, sortAttributes,sortOrder, (SimJsonGemData gemData) => {
				const int ELEMENT_IDEAL_MAX = 6;
				const int ELEMENT_SPECIFIC = 7;
				int type = SimBaseDataUtil.GetBaseData(gemData).type;
				bool isVisible = true;
				if (monsterBaseData != null) {
					// Types below 6 must match the monster's property. For example, property 3
					// hides a type 2 gem, while types 6 and 7 pass this check.
					if ((monsterBaseData.property != type) && (type < ELEMENT_IDEAL_MAX)) {
						isVisible = false;
					}
					// Type 7 gems stay visible only when their monsterId equals the origin
					// monster's.
					if ((monsterBaseData.monsterId != SimBaseDataUtil.GetBaseData(gemData).monsterId) && (type == ELEMENT_SPECIFIC)) {
						isVisible = false;
					}
				}

				// タブ
				const int TAB_ATTRIBUTE = 1;
				const int TAB_SPECIFIC = 2;
				// Tab 1 hides type 7 gems, tab 2 shows only type 7 gems, and any other tab value
				// adds no filter.
				if (selectedTab == TAB_ATTRIBUTE) {
					if (type == ELEMENT_SPECIFIC) {
						isVisible = false;
					}
				} else if (selectedTab == TAB_SPECIFIC) {
					if (type != ELEMENT_SPECIFIC) {
						isVisible = false;
					}
				}

				if (SimParamManager.strengthParameter != null) {
					int select = 0;
					// Counts the material slots already holding a gem with this id. For example,
					// num 2 with two matching slots leaves 0 and hides the gem.
					for (int i = 0; i < SimParamManager.strengthParameter.materialGem.Length; i++) {
						if (SimParamManager.strengthParameter.materialGem[i] != null) {
							if (gemData.id == SimParamManager.strengthParameter.materialGem[i].id) {
								select++;
							}
						}
					}
					if (gemData.num - select <= 0) {
						isVisible = false;
					}
				}
				return isVisible;
			});

			if (tabGem_ != null) {
				tabGem_.Setup(selectedTab, isActive);
			}
		}

		/// <summary>
		/// リソースの作成処理
		/// </summary>
		public override void cmdCreate() {
			switch (phase) {
				case 0:
					//--
					// リソースのロード開始
					requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
					for (int i = 0; i < (int)ResourceType.Num; i++) {
						requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i]);
					}
					phase++;
					break;
				case 1:
					//--
					// すべてのリソースがロードされるのを待つ
					for (int i = 0; i < (int)ResourceType.Num; i++) {
						if (requests_[i].isDone == false) {
							return;
						}
					}
					//--
					// インスタンス化
					iconGallery_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId,DRAROTEC.SysUIAnchorType.Center,requests_[(int)ResourceType.IconGallery].prefab).GetComponent<SimUIIconGalleryGem>();
					iconGallery_.Initialize(DRAROTEC.SysUIPanelManager.GetPanel(panelId), SimUIScrollView.AnchorType.Select);
					iconGallery_.emptyType = SimEmptyMessageType.gem_list;
					iconGallery_.onSetupIcon = onSetupIcon_;
					tabGem_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Top, requests_[(int)ResourceType.GemTab].prefab).GetComponent<SimUIGemSimTab3>();
					buttonSort_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.TopRight, requests_[(int)ResourceType.MenuSubSort].prefab).GetComponent<SimUISortButton>();

					//--
					// 終了
					Done();
					break;
			}
		}

		public override void cmdShow() {
			switch (phase) {
				case 0:
					SelfCommand(base.cmdShow, args );
					phase++;
					break;
				case 1:
					// Phase 1 runs after the base show command finishes. It copies the owning
					// panel's depth onto the gallery's scroll panel so both draw at the same
					// depth.
					iconGallery.simScrollView.scrollView.panel.depth = DRAROTEC.SysUIPanelManager.GetPanel(panelId).panel.depth;
					Done();
					break;
			}
		}

		public override void cmdRelease() {
			release_();
			Done();
		}

		protected override void OnDestroy() {
			release_();
			base.OnDestroy();
		}

		protected void release_() {
			if (buttonSort_ != null) {
				GameObject.Destroy(buttonSort_.gameObject);
				buttonSort_ = null;
			}
			if (iconGallery_ != null) {
				GameObject.Destroy(iconGallery_.gameObject);
				iconGallery_ = null;
			}
			if (tabGem_ != null) {
				GameObject.Destroy(tabGem_.gameObject);
				tabGem_ = null;
			}
		}

		private void onSetupIcon_(int num, SimUICommonIcon icon) {
			var gemIcon = icon.CreateGemIcon();
			gemIcon.Setup(gemList_[num], true);
			gemIcon.isNew = gemList_[num].isNew;
			// The button number is the gemList_ index, so a click handler can find the same gem
			// again.
			icon.button.buttonNo = num;
		}
	}
}
