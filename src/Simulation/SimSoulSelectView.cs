/*
 * Builds a soul-selection screen using the same polled two-phase creation as the gear screen. The
 * first cmdCreate call starts three asynchronous prefab loads. A later call, once every load is
 * done, builds a gallery with one icon per entry in SimParamManager.jsonEquipDatas.soul, plus a
 * soul tab and a sort button. Sort filters icons by the selected tab, EquipDataReset rebuilds them
 * from the current soul data, and release_ destroys the created objects from either cmdRelease or
 * OnDestroy.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimSoulSelectView : SimPanelView
	{
		/// <summary>
		/// Member values index both requests_ and ResourceNames, so the order must match; Num gives
		/// the array size, 3.
		/// </summary>
		private enum ResourceType
		{
			IconGallery,
			SoulTab,
			MenuSubSort,

			Num
		}
		private SysResourceRequest[] requests_;
		private SimUISortButton buttonSort_;
		private SimUIIconGallery iconGallery_;
		private SimUISoulSimTab3 tabSoul_;

		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Icon/SimIconGallery.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Soul/SimTab3_Soul.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/GachaQuest/SimMenuSubSort.prefab",
			};

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimSoulSelectView()
		{
		}
		/// <summary>
		/// ソートボタンを取得
		/// </summary>
		public SimUISortButton buttonSort {
			get { return buttonSort_; }
		}
		/// <summary>
		/// アイコンギャラリーを取得
		/// </summary>
		public SimUIIconGallery iconGallery {
			get { return iconGallery_; }
		}
		/// <summary>
		/// ソウルタブを取得
		/// </summary>
		public SimUISoulSimTab3 tabSoul {
			get { return tabSoul_; }
		}
		/// <summary>
		/// ソート
		/// </summary>
		public void Sort (SimSortRule sortRule, SimSortAttribute sortAttributes, int selectedTab, bool isActive = false)
		{
			// The sort button gets only the rule here, not the attributes.
			buttonSort.Setup (sortRule);

			// Tab 0 shows every soul and any other tab only that exact type; there is no grouped
			// range as on the gear screen.
			iconGallery.Sort (sortRule, sortAttributes, selector: (icon) => {
				return (selectedTab == icon.soulIcon.soulBaseData.type) ||
						(selectedTab == 0);
			});

			if (tabSoul_ != null) {
				tabSoul_.Setup (selectedTab, isActive);
			}
		}
		/// <summary>
		/// コマンドセットをオーバーライド
		/// </summary>
		public override void cmdCreate ()
		{
			// Polled until Done; phase 1 returns early while any load is still pending.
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
					// The gallery must exist before icons are added to it.
					iconGallery_ = goIconGallery.GetComponent<SimUIIconGallery> ();
					// アイコンギャラリーを初期化
					iconGallery_.Initialize (SysUIPanelManager.GetPanel (panelId), SimUIScrollView.AnchorType.WithTab);
					iconGallery_.simScrollView.SetAnchor (SysUIPanelManager.GetPanel (panelId).panel.transform, SimUIScrollView.AnchorType.Select);
					iconGallery_.emptyType = SimEmptyMessageType.soul_list;

					// *********************************************

					// アイコンを生成
					for (int i = 0; i < SimParamManager.jsonEquipDatas.soul.Length; ++i) {
						var icon = iconGallery_.AddIcon ();
						icon.CreateSoulIcon ().Setup (SimParamManager.jsonEquipDatas.soul [i]);
						// The new mark is set after Setup, straight from the soul data.
						icon.soulIcon.isNew = SimParamManager.jsonEquipDatas.soul [i].isNew;
						// buttonNo is the index into the soul array.
						icon.button.buttonNo = i;
					}

					// *********************************************

					// ソウルタブを生成
					var goEquipTab = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Top, requests_ [(int)ResourceType.SoulTab].prefab) as GameObject;
					// Only the component is kept; release_ reaches its object through
					// tabSoul_.gameObject.
					tabSoul_ = goEquipTab.GetComponent<SimUISoulSimTab3> ();

					// *********************************************

					// 並べ替えボタンを生成
					var goMenuSubSort = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.TopRight, requests_ [(int)ResourceType.MenuSubSort].prefab) as GameObject;
					buttonSort_ = goMenuSubSort.GetComponent<SimUISortButton> ();

					Done ();
					break;
				}
			}
		}


		/// <summary>
		/// コマンドリリースをオーバーライド
		/// </summary>
		public override void cmdRelease ()
		{
			// Clears the fields so that the later OnDestroy call has nothing left to destroy.
			release_ ();
			Done ();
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
			// Only component references are held, so each object is destroyed through its
			// gameObject.
			if (buttonSort_ != null) {
				GameObject.Destroy (buttonSort_.gameObject);
				buttonSort_ = null;
			}

			if (iconGallery_ != null) {
				GameObject.Destroy (iconGallery_.gameObject);
				iconGallery_ = null;
			}

			if (tabSoul_ != null) {
				GameObject.Destroy (tabSoul_.gameObject);
				tabSoul_ = null;
			}
		}

		/// <summary>
		/// 装備中データかどうかを得る
		/// </summary>
		/// <param name="hunterData">ハンターデータ配列.</param>
		/// <param name="gearData">ギアデータ.</param>
		private bool isEquipGearData (SimJsonHunterData hunterData, SimJsonGearData gearData)
		{
			// True when the gear's uniqueId matches any of the hunter's four equipment slots.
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
		/// 装備データを作り直し
		/// </summary>
		public void EquipDataReset ()
		{
			// Destroys every icon and refills the gallery from the current soul array, numbering
			// buttons by index as cmdCreate does.
			foreach (var icon in iconGallery_.icons) {
				//消して
				GameObject.Destroy (icon.gameObject);
			}
			//リストクリア
			iconGallery_.icons.Clear ();

			// *********************************************

			// アイコンを生成
			for (int i = 0; i < SimParamManager.jsonEquipDatas.soul.Length; ++i) {
				var icon = iconGallery_.AddIcon ();
				icon.CreateSoulIcon ().Setup (SimParamManager.jsonEquipDatas.soul [i]);
				icon.soulIcon.isNew = SimParamManager.jsonEquipDatas.soul [i].isNew;
				icon.button.buttonNo = i;
			}
		}

	}
}
