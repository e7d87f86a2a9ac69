/*
 * Builds a gear-selection screen and keeps its icons in step with the current gear and deck data.
 * cmdCreate runs over repeated calls: the first starts four asynchronous prefab loads, and a later
 * call, once all loads are done, builds a gallery with one icon per entry in
 * SimParamManager.jsonEquipDatas.gear, plus a tab strip, a sort button and an inventory panel.
 * Icons are tagged with the deck slot of the hunter wearing them, and are disabled when worn by
 * the hunter given to the constructor. Sort, DimGearIcons, SetLackIcons and the reset methods work
 * on the gallery, so they need cmdCreate to have finished. release_ destroys what was built and is
 * reached from both cmdRelease and OnDestroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimEquipGearSelectView : SimPanelView
	{
		/// <summary>
		/// Sentinel value: as a default argument it means "use the home user's current deck", and
		/// checkEquipHunterNo returns it when the gear sits in no slot of the deck.
		/// </summary>
		private const int DECK_ERROR_ID = 99;

		/// <summary>
		/// Each member's value indexes both requests_ and ResourceNames, so the order must match
		/// the path list; Num gives the array size, 4.
		/// </summary>
		private enum ResourceType
		{
			IconGallery,
			EquipTab,
			MenuSubSort,
			Inventory,

			Num
		}
		private SysResourceRequest[] requests_;
		private GameObject goEquipTab_;
		private GameObject goMenuSubSort_;
		private GameObject goInventory_;
		private SimUISortButton buttonSort_;
		private SimUIIconGallery iconGallery_;
		private SimJsonHunterData hunterData_;
		private SimUIEquipSimTab5 tabGear_;
		private int deckId_;

		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimIconGallery.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimEquipTab5.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/SimInventory.prefab",
		};

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimEquipGearSelectView(SimJsonHunterData hunter = null, int deckId = DECK_ERROR_ID)
		{
			// The stored deckNo is 1-based and converted to a 0-based index, e.g. deckNo 2 gives
			// deckId_ 1; passing 99 explicitly also falls back to this.
			hunterData_ = hunter;
			if (deckId == DECK_ERROR_ID) {
				deckId_ = SimParamManager.jsonHome.userParam.deckNo - 1;
			} else {
				deckId_ = deckId;
			}
		}
		/// <summary>
		/// ソートボタンを得る
		/// </summary>
		public SimUISortButton buttonSort {
			get { return buttonSort_; }
		}
		/// <summary>
		/// アイコンギャラリーを得る
		/// </summary>
		public SimUIIconGallery iconGallery {
			get { return iconGallery_; }
		}
		/// <summary>
		/// ギアタブを得る
		/// </summary>
		public SimUIEquipSimTab5 tabGear {
			get { return tabGear_; }
		}
		/// <summary>
		/// ソート
		/// </summary>
		public void Sort (SimSortRule sortRule, SimSortAttribute sortAttributes, int selectedTab, bool isActive = false)
		{
			// buttonSort_ and iconGallery_ are only assigned at the end of cmdCreate, so Sort must
			// run after creation has finished.
			buttonSort.Setup (sortRule, sortAttributes);

			// Tab 0 shows every gear, tab 110 shows every type of 110 or more, and any other tab
			// shows only that exact type; e.g. type 112 appears under both tab 110 and tab 112.
			iconGallery.Sort (sortRule, sortAttributes, selector: (icon) => {
				return (icon.gearIcon.gearBaseData.type >= 110 && selectedTab == 110) ||
					(selectedTab == icon.gearIcon.gearBaseData.type) ||
					(selectedTab == 0);
			});

			// The tab's state follows the selected tab on every sort.
			if (tabGear_ != null) {
				tabGear_.Setup(selectedTab, isActive);
			}
		}
		/// <summary>
		/// ディムをかける
		/// </summary>
		public void DimGearIcons(int type)
		{
			// Only values 0 to 3 do anything, and dimming only ever sets flags, so dims from
			// earlier calls stay in place.
			switch (type) {
			case 0: // 装備中ディム
				foreach (var icon in iconGallery_.icons) {
					if (icon.gearIcon.isEquip ||
						icon.gearIcon.gearData.favorite) {
						icon.gearIcon.button.isDim = true;
					}
				}
				break;
			case 1: // 限界突破完了ディム
				foreach (var icon in iconGallery_.icons) {
					var gear = icon.gearIcon.gearData;
					var baseData = SimBaseDataUtil.GetBaseData(icon.gearIcon.gearData);
					// Dimmed only when both the level has hit the cap for the current exceed count
					// and the exceed count has reached the gear's maximum.
					if (gear.level >= SimGearLevelUtil.getLimitLevelMax(baseData, gear.exceedLimit) &&
						gear.exceedLimit >= baseData.exceedLimitMax) {
						icon.gearIcon.button.isDim = true;
					}
				}
				break;
			case 2: // 未覚醒ディム
				foreach (var icon in iconGallery_.icons) {
					var gear = icon.gearIcon.gearData;
					// Dims gear that is already awakened, has no awakening steps, or whose base
					// purpose is not 1.
					if (gear.awake ||
						SimBaseDataUtil.GetBaseData (gear).awake.Length == 0 ||
						SimBaseDataUtil.GetBaseData (gear).purpose != 1) {
						icon.gearIcon.button.isDim = true;
					}
				}
				break;
			case 3: // チュートリアルディム
				foreach (var icon in iconGallery_.icons) {
					{
						var gear = icon.gearIcon.gearData;
						// Unlike the other cases this disables rather than dims, leaving only the
						// tutorial gear selectable.
						if ((gear.uniqueId != (SimParamManager.jsonEquipDatas.tutorialGearUniqueId))) {
							icon.gearIcon.button.isEnable = false;
						}
					}
				}
				break;
			}

		}
		/// <summary>
		/// 欠落マークをアイコンにセット
		/// </summary>
		public void SetLackIcons()
		{
			// Flags gear whose next awakening step needs more of a soul than the player holds.
			foreach (var icon in iconGallery_.icons) {
				var gear = icon.gearIcon.gearData;
				var baseData = SimBaseDataUtil.GetBaseData (icon.gearIcon.gearData);
				// Cleared first so flags from an earlier call do not survive.
				icon.gearIcon.isLack = false;
				// Skips gear with no next step, e.g. awake length 3 with awakeCount 2 gives 3 >=
				// 3, while awakeCount 1 reads awake[2].
				if (gear.awakeCount + 1 >= baseData.awake.Length) {
					continue;
				}
				var awake = baseData.awake [gear.awakeCount + 1];
				foreach (var recipeData in awake.recipe) {
					// An itemId of 0 ends the recipe; entries after it are not checked.
					if (recipeData.itemId == 0) {
						break;
					}
					if (SimItemUtil.GetEquipSoulNumber (recipeData.itemId) < recipeData.num) {
						icon.gearIcon.isLack = true;
					}
				}
			}
		}

		/// <summary>
		/// コマンドセットをオーバーライド
		/// </summary>
		public override void cmdCreate ()
		{
			// phase persists across calls, so this method is polled until Done is called.
			switch (phase) {
			case 0: {
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					requests_ [i] = SysResourceLoader.Load (ResourceNames [i], SysResourceLoadType.Async);
				}
				++phase;
				break;
			}
			case 1: {
				for (int i = 0; i < (int)ResourceType.Num; ++i) {
					if (!requests_ [i].isDone) {
						return;
					}
				}

				// アイコンギャラリーを生成
				var goIconGallery = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Center, requests_ [(int)ResourceType.IconGallery].prefab) as GameObject;
				// The gallery must be set up before icons are added, because the icon loop calls
				// AddIcon on it.
				iconGallery_ = goIconGallery.GetComponent<SimUIIconGallery> ();
				// アイコンギャラリーを初期化
				iconGallery_.Initialize (SysUIPanelManager.GetPanel (panelId), SimUIScrollView.AnchorType.WithTab);
				iconGallery_.simScrollView.SetAnchor (SysUIPanelManager.GetPanel (panelId).panel.transform, SimUIScrollView.AnchorType.Select);
				iconGallery_.emptyType = SimEmptyMessageType.gear_list;

				// *********************************************

				// アイコンを生成
				for (int i = 0; i < SimParamManager.jsonEquipDatas.gear.Length; ++i) {
					// buttonNo is the index into the gear array, which checkGearNo maps back from
					// a uniqueId.
					var icon = iconGallery_.AddIcon ();
					icon.CreateGearIcon ().Setup (SimParamManager.jsonEquipDatas.gear [i], SimParamManager.jsonEquipDatas.gear [i].isNew);
					// checkEquipHunter searches every deck but checkEquipHunterNo only deckId_, so
					// gear worn in another deck gets 99 and is only marked isEquip; slots 0 to 2
					// get a hunter label.
					if (checkEquipHunter (SimParamManager.jsonEquipDatas.gear [i]) != null) {
						int hunterI = checkEquipHunterNo (SimParamManager.jsonEquipDatas.gear [i], deckId_);
						if (hunterI < 3) {
							icon.gearIcon.SetupEquipHunter (hunterI);
						} else {
							icon.gearIcon.isEquip = true;
						}
					}
					// Gear already worn by the given hunter cannot be picked again.
					if (hunterData_ != null) {
						icon.button.isEnable = !(isEquipGearData (hunterData_, SimParamManager.jsonEquipDatas.gear [i]));
					}
					icon.button.buttonNo = i;
				}
				// *********************************************
				// 装備タブを生成
				goEquipTab_ =
					SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Top, requests_ [(int)ResourceType.EquipTab].prefab) as GameObject;
				tabGear_ = goEquipTab_.GetComponent<SimUIEquipSimTab5> ();
				// *********************************************
				// 並べ替えボタンを生成
				goMenuSubSort_ =
					SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.TopRight, requests_ [(int)ResourceType.MenuSubSort].prefab) as GameObject;
				buttonSort_ = goMenuSubSort_.GetComponent<SimUISortButton> ();
				// *********************************************
				// インベントリを生成
				goInventory_ =
					SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Bottom, requests_ [(int)ResourceType.Inventory].prefab) as GameObject;
				goInventory_.GetComponent<SimUIIventory> ().Setup ();

				// Signals that creation has finished.
				Done();
				break;
			}
			}
		}


		/// <summary>
		/// コマンドリリースをオーバーライド
		/// </summary>
		public override void cmdRelease ()
		{
			// After this the fields are null, so the release_ call in OnDestroy finds nothing left
			// to destroy.
			release_ ();
			Done();
		}


		/// <summary>
		/// 破棄する
		/// </summary>
		protected override void OnDestroy ()
		{
			release_ ();
			base.OnDestroy ();
		}
		/// <summary>
		/// 開放する
		/// </summary>
		protected void release_ ()
		{
			// The sort button and gear tab live on goMenuSubSort_ and goEquipTab_, so destroying
			// those covers them and only the references are cleared below.
			if (iconGallery_ != null) {
				GameObject.Destroy (iconGallery_.gameObject);
				iconGallery_ = null;
			}

			if (goEquipTab_ != null) {
				GameObject.Destroy (goEquipTab_);
				goEquipTab_ = null;
			}
			if (goMenuSubSort_ != null) {
				GameObject.Destroy (goMenuSubSort_);
				goMenuSubSort_ = null;
			}
			if (goInventory_ != null) {
				GameObject.Destroy (goInventory_);
				goInventory_ = null;
			}
			if (hunterData_ != null) {
				hunterData_ = null;
			}

			buttonSort_ = null;
			tabGear_ = null;
		}

		/// <summary>
		/// 装備中データかどうかを得る
		/// </summary>
		/// <param name="hunterData">ハンターデータ配列.</param>
		/// <param name="gearData">ギアデータ.</param>
		private bool isEquipGearData (SimJsonHunterData hunterData, SimJsonGearData gearData)
		{
			// Matches by uniqueId against the four equipment slots of a single hunter.
			if (hunterData.weapon.uniqueId == gearData.uniqueId) {
				return true;
			}
			if (hunterData.helmet.uniqueId == gearData.uniqueId) {
				return true;
			}
			if (hunterData.armor.uniqueId == gearData.uniqueId) {
				return true;
			}
			if (hunterData.gauntlet.uniqueId == gearData.uniqueId) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// 装備しているハンターを得る(null->未装備)
		/// </summary>
		private SimJsonHunterData checkEquipHunter (SimJsonGearData gearData)
		{
			// Returns the first match, in deck order and then hunter order across all decks.
			foreach (var deckData in SimParamManager.jsonDeckDatas) {
				foreach (var hunterData in deckData.hunterData) {
					if (hunterData.weapon.uniqueId == gearData.uniqueId) {
						return hunterData;
					}
					if (hunterData.helmet.uniqueId == gearData.uniqueId) {
						return hunterData;
					}
					if (hunterData.armor.uniqueId == gearData.uniqueId) {
						return hunterData;
					}
					if (hunterData.gauntlet.uniqueId == gearData.uniqueId) {
						return hunterData;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 装備中ハンターの何人目に装備されているか
		/// </summary>
		private int checkEquipHunterNo (SimJsonGearData gearData, int deckId = DECK_ERROR_ID)
		{
			// Returns the hunter's index within one deck, or 99 when no hunter there wears the
			// gear.
			int deckNo = SimParamManager.jsonHome.userParam.deckNo - 1;
			if (deckId != DECK_ERROR_ID) {
				deckNo = deckId;
			}
			for (int i = 0; i < SimParamManager.jsonDeckDatas [deckNo].hunterData.Length; ++i) {
				var deckData = SimParamManager.jsonDeckDatas [deckNo];
				if (deckData.hunterData [i].weapon.uniqueId == gearData.uniqueId ||
				    deckData.hunterData [i].helmet.uniqueId == gearData.uniqueId ||
				    deckData.hunterData [i].armor.uniqueId == gearData.uniqueId ||
				    deckData.hunterData [i].gauntlet.uniqueId == gearData.uniqueId) {
					return i;
				}
			}
			return DECK_ERROR_ID;
		}

		/// <summary>
		/// IconEquipDataを書き換え
		/// </summary>
		private void SetEquipName (SimUICommonIcon icon, int equipNo)
		{
			// Same labelling rule as in cmdCreate: indices below 3 get a hunter label, anything
			// else only isEquip.
			if (equipNo < 3) {
				icon.gearIcon.SetupEquipHunter (equipNo);
			} else {
				icon.gearIcon.isEquip = true;
			}
		}

		/// <summary>
		/// Clears isEquip on every icon and re-tags only gear worn in deck deckId, so gear worn in
		/// other decks ends up untagged.
		/// </summary>
		public void IconEquipDataReset (int deckId)
		{
			foreach (var icon in iconGallery_.icons) {
				//装備時のタグを消してまた付ける　ついでに歯抜けも治す
				icon.gearIcon.isEquip = false;
				foreach (var deckData in SimParamManager.jsonDeckDatas[deckId].hunterData) {
					if ((icon.gearIcon.gearData.uniqueId == deckData.weapon.uniqueId)) {
						SetEquipName (icon, checkEquipHunterNo (deckData.weapon, deckId));
					} else if ((icon.gearIcon.gearData.uniqueId == deckData.helmet.uniqueId)) {
						SetEquipName (icon, checkEquipHunterNo (deckData.helmet, deckId));
					} else if ((icon.gearIcon.gearData.uniqueId == deckData.armor.uniqueId)) {
						SetEquipName (icon, checkEquipHunterNo (deckData.armor, deckId));
					} else if ((icon.gearIcon.gearData.uniqueId == deckData.gauntlet.uniqueId)) {
						SetEquipName (icon, checkEquipHunterNo (deckData.gauntlet, deckId));
					}
				}
			}
		}

		/// <summary>
		/// 装備データを作り直し
		/// </summary>
		public void EquipDataReset ()
		{
			// Destroys all icons and rebuilds them from the current gear array; unlike
			// IconEquipDataReset it always uses deckId_.
			foreach (var icon in iconGallery_.icons) {
				//消して
				GameObject.Destroy (icon.gameObject);
			}
			//リストクリア
			iconGallery_.icons.Clear ();

			// *********************************************

			// アイコンを生成
			for (int i = 0; i < SimParamManager.jsonEquipDatas.gear.Length; ++i) {
				var icon = iconGallery_.AddIcon ();
				icon.CreateGearIcon ().Setup (SimParamManager.jsonEquipDatas.gear [i], SimParamManager.jsonEquipDatas.gear [i].isNew);
				if (checkEquipHunter (SimParamManager.jsonEquipDatas.gear [i]) != null) {
					// 装備中ハンターNoをセット
					SetEquipName (icon, checkEquipHunterNo (SimParamManager.jsonEquipDatas.gear [i], deckId_));
				}
				if (hunterData_ != null) {
					icon.button.isEnable = !(isEquipGearData (hunterData_, SimParamManager.jsonEquipDatas.gear [i]));
				}
				icon.button.buttonNo = i;
			}
			// The inventory panel is refreshed along with the icons.
			goInventory_.GetComponent<SimUIIventory> ().Setup ();
		}

		/// <summary>
		/// Returns the gear-array index for a uniqueId; when nothing matches it returns 0, the same
		/// value as the first entry.
		/// </summary>
		public int checkGearNo(long uniqueId)
		{
			int gearNo;
			//Noを検索
			for (gearNo = 0; gearNo < SimParamManager.jsonEquipDatas.gear.Length; ++gearNo) {
				if (SimParamManager.jsonEquipDatas.gear [gearNo].uniqueId == uniqueId) {
					return gearNo;
				}
			}
			return 0;
		}

	}
}
