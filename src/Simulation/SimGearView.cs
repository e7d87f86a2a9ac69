/*
 * Builds the gear submenu's scrolling list of text cells, one per SimEquipGearCellType value.
 * cmdCreate starts two asynchronous prefab loads and polls until both are done. In the same call
 * it then creates the scroll view and cells, anchors the list and resets its position. Each cell
 * index is its button number and its index into webViewID_. release_ destroys the scroll view,
 * unloads the assets and clears the created flag, so the view can be built again.
 */
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;


namespace Simulation
{
	public class SimGearView : SimPanelView
	{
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
		/// Help page ids indexed by cell index, where the last two cells share one page id. The
		/// array must cover every SimEquipGearCellType index.
		/// </summary>
		private int[] webViewID_ = {
			33,
			34,
			35,
			36,
			51,
			51,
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
				// When the view is already built, finish without loading again.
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
				for(int i = 0; i < (int)ResourceType.Num; i++){
					// Returns with phase unchanged, so the next call checks the loads again.
					if(requests_[i].isDone == false) {
						return;
					}
				}

				goScrollView_ = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();

				for(int i= 0; i < (int)SimEquipGearCellType.Num; i++){
					GameObject goCell = DRAROTEC.SysUIPanelManager.Instantiate2d(panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab);
					SimUICellText cell = goCell.GetComponent<SimUICellText>();

					cell.labelText.text = SysTextData.GetText("equip_" + ((SimEquipGearCellType)i).ToString().ToLower());
					cell.labelNonActiveText.text = SysTextData.GetText("equip_" + ((SimEquipGearCellType)i).ToString().ToLower());
					cell.isIconType = false;
					// The icon type is the cell index cast directly, so SimGearCellTextIconType
					// must follow the order of SimEquipGearCellType.
					cell.gearIconType = (SimGearCellTextIconType)i;
					cell.buttonHelp.gameObject.SetActive(true);

					// The help button is shown only when web base data exists for the cell's page
					// id.
					cell.buttonHelp.isDisplay = !(SimBaseDataUtil.GetWebBaseData(webViewID_[i]) == null);
					cell.buttonHelp.buttonNo = i;
					cell.button.buttonNo = i;

					scrollView_.AddCell(cell);
					cells_.Add(cell);
				}

				scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);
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
			}
			if(requests_ != null) {
				for(int n = 0; n < (int)ResourceType.Num; n++){
					requests_[n].UnloadAsset();
				}
				requests_ = null;
			}
			isCreated_ = false;
		}
	}
}
