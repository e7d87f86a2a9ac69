/*
 * Builds the equip menu's scrolling list of text cells, one per SimEquipCellType value, for the
 * window that drives it. cmdCreate is called repeatedly as a phase machine: it starts two
 * asynchronous prefab loads, waits until both finish, and instantiates the scroll view and cells;
 * later phases anchor the list and reset its position before calling Done. Each cell's index is
 * also its button number and its index into webViewID_, which the window uses to route clicks and
 * help pages. Badge updates arrive through SimParamManager.onBadgeData from creation until
 * release_ unsubscribes, and release_ also unloads the assets so creation can run again.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimEquipView : SimPanelView
	{
		/// <summary>
		/// Indexes both requests_ and ResourceNames, so the two must stay in the same order; Num is
		/// the number of resources.
		/// </summary>
		private enum ResourceType
		{
			ScrollView,
			Cell,
			Num,
		}
		private DRAROTEC.SysResourceRequest[]		requests_;
		private bool							isCreated_;

		private UnityEngine.GameObject			goScrollView_;
		private SimUIScrollView					scrollView_;

		/// <summary>
		/// Asset paths in ResourceType order: the scroll view prefab first, then the cell prefab.
		/// </summary>
		private string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab",
		};

		private List<SimUICellText> cells_ = new List<SimUICellText>();
		public List<SimUICellText> cells {
			get { return cells_; }
		}

		public SimUIScrollView	scrollView {
			get { return scrollView_; }
		}

		/// <summary>
		/// Help page ids indexed by cell index, which is also the help button number, so this needs
		/// an entry for every SimEquipCellType index used in cmdCreate.
		/// </summary>
		private int[] webViewID_ = {
			31,
			32,
			50,
			49,
			37,
			38,
			39,
			0,
		};
		public int[] webViewID {
			get { return webViewID_; }
		}

		/**
		 * 生成コマンド.
		 */
		public override void
		cmdCreate()
		{
			switch(phase) {
			case 0 :
				// A second create call on a view that is already built finishes at once, without
				// loading or instantiating again; release_ clears the flag.
				if(isCreated_){
					Done();
					return;
				} else {
					isCreated_ = true;
				}

				requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for(int i = 0; i < (int)ResourceType.Num; i++){
					requests_[i] = DRAROTEC.SysResourceLoader.Load(ResourceNames[i], DRAROTEC.SysResourceLoadType.Async);
				}
				phase++;
				break;
			case 1 :
				// Returning without advancing phase makes the next call poll the requests again
				// until every load is done.
				for(int i = 0; i < (int)ResourceType.Num; i++){
					if(requests_[i].isDone == false) {
						return;
					}
				}

				goScrollView_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();

				for(int i= 0; i < (int)SimEquipCellType.Num; i++){
					GameObject goCell = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab);
					SimUICellText cell = goCell.GetComponent<SimUICellText>();

					// The text key comes from the lowercased enum name; for example, Gear_Equip
					// gives equip_gear_equip. The active and inactive labels share this key.
					cell.labelText.text = SysTextData.GetText("equip_" + ((SimEquipCellType)i).ToString().ToLower());
					cell.labelNonActiveText.text = SysTextData.GetText("equip_" + ((SimEquipCellType)i).ToString().ToLower());
					// Every cell but Monster_Dictionary takes an equip icon whose enum value matches
					// the cell index; Monster_Dictionary shows the book icon.
					if(i != (int)SimEquipCellType.Monster_Dictionary) {
						cell.isIconType = false;
						cell.equipIconType = (SimEquipCellTextIconType)i;
					}else{
						cell.isIconType = true;
						cell.iconType = SimCellTextIconType.Book;
					}
					// Only Gear_Strengs and Monster_Breed get an info line. For Monster_Breed, a
					// non-empty breedMergeMsg wins, and skillGetMsg is used only when
					// breedMergeMsg is empty.
					if(i == (int)SimEquipCellType.Gear_Strengs && !string.IsNullOrEmpty(SimParamManager.jsonEquipDatas.gearMergeMsg)) {
						cell.labelInfoText = SimParamManager.jsonEquipDatas.gearMergeMsg;
					}else if(i == (int)SimEquipCellType.Monster_Breed && !string.IsNullOrEmpty(SimParamManager.jsonEquipDatas.breedMergeMsg)) {
						cell.labelInfoText = SimParamManager.jsonEquipDatas.breedMergeMsg;
					}else if(i == (int)SimEquipCellType.Monster_Breed && !string.IsNullOrEmpty(SimParamManager.jsonEquipDatas.skillGetMsg)) {
						cell.labelInfoText = SimParamManager.jsonEquipDatas.skillGetMsg;
					}
					cell.buttonHelp.gameObject.SetActive(true);

					// The help button is shown only when web base data exists for this cell's page
					// id.
					cell.buttonHelp.isDisplay = !(SimBaseDataUtil.GetWebBaseData(webViewID_[i]) == null);
					// Both buttons carry the cell index so the window's click handlers can tell
					// the cells apart.
					cell.buttonHelp.buttonNo = i;
					cell.button.buttonNo = i;

					scrollView_.AddCell(cell);
					cells_.Add(cell);
				}

				// Subscribed only after every cell exists, because OnBadgeData indexes cells_; the
				// immediate call applies the badge data already held.
				SimParamManager.onBadgeData += OnBadgeData;
				OnBadgeData(SimParamManager.jsonBadgeData);

				phase++;
				break;
			case 2 :
				scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);
				phase++;
				break;
			case 3 :
				scrollView_.ResetPosition(true);
				Done();
				break;
			}
		}

		/**
		 * 表示コマンド.
		 */
		public override void
		cmdShow()
		{
			// Reapplies the current badge data on every show, not only when the event fires.
			OnBadgeData(SimParamManager.jsonBadgeData);

			SelfCommand(base.cmdShow, args);
			Done();
		}

		/**
		 * 解放コマンド.
		 */
		public override void
		cmdRelease()
		{
			release_();
			Done();
		}

		/**
		 * オブジェクト破棄.
		 */
		protected override void
		OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		/// <summary>
		/// Called from both cmdRelease and OnDestroy; the null checks let the second call skip the
		/// work already done.
		/// </summary>
		protected void
		release_()
		{
			if(goScrollView_ != null) {
				Destroy(goScrollView_);
				goScrollView_ = null;
				// Undoes the subscription made in cmdCreate, so OnBadgeData is no longer called
				// once the cells are cleared.
				SimParamManager.onBadgeData -= OnBadgeData;
				cells_.Clear();
			}
			if(requests_ != null) {
				for(int n = 0; n < (int)ResourceType.Num; n++){
					requests_[n].UnloadAsset();
				}
				requests_ = null;
			}
			// Reset so the next cmdCreate loads and builds everything again.
			isCreated_ = false;
		}

		/**
		 * The handler of badge data.
		 * 
		 * @param  badgeData
		 */
		private void
		OnBadgeData(SimJsonBadgeData badgeData)
		{
			// Null data leaves the badge as it is.
			if(badgeData == null) {
				return;
			}

			// Only the Monster_Dictionary cell shows a badge, driven by newMonster. This relies on
			// cells_ having been filled by cmdCreate.
			cells_[(int)SimEquipCellType.Monster_Dictionary].batch = badgeData.newMonster;
		}
	}
}
