/*
 * Builds the PvP reward dialog and fills its scroll list with reward cells from one of three
 * reward lists. cmdCreate starts async loads for the window and cell prefabs, waits until both are
 * done, instantiates the dialog on the Dialog panel and shows the badge list on tab 0. The owning
 * window fills the three data properties before cmdCreate runs. It later calls cmdTabChange with a
 * tab index to swap the list. release_ unloads the prefabs and destroys the dialog, whether called
 * from cmdRelease or OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	public class SimPvPRewardDialogView : SimPanelView {

		/// <summary>
		/// Each entry indexes both ResourceNames and requests_, so the order must match
		/// ResourceNames; Num is the count.
		/// </summary>
		enum ResourceType {
			SimPvPRewardWindow,
			SimGvgRewardCell,
			Num,
		}

		private SysResourceRequest[] requests_;

		private string[] ResourceNames = new string[]{
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/SimPvPRewardTabWindow.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/RewardDialog/SimGvgRewardCell.prefab",
		};

		private GameObject goRewardDialog_;
		private SimUIGvgBonusDialogWindow rewardDialog_;
		private SimUIScrollView scrollView_;
		/// <summary>
		/// Cells built for the list currently shown; cleared before each rebuild.
		/// </summary>
		private List<SimUIGvgRewardCell> cellList_ = new List<SimUIGvgRewardCell>();

		// データ
		private SimJsonPvPRewardData[] badgeRewardData_;
		private SimJsonPvPRewardData[] rivalRewardData_;
		private SimJsonPvPRewardData[] allRewardData_;

		// ダイアログ
		public SimUIGvgBonusDialogWindow rewardDialog { get { return rewardDialog_; } }

		// リスト用データ
		public SimJsonPvPRewardData[] badgeRewardData {
			get {
				return badgeRewardData_;
			}
			set {
				badgeRewardData_ = value;
			}
		}
		public SimJsonPvPRewardData[] rivalRewardData {
			get {
				return rivalRewardData_;
			}
			set {
				rivalRewardData_ = value;
			}
		}
		public SimJsonPvPRewardData[] allRewardData {
			get {
				return allRewardData_;
			}
			set {
				allRewardData_ = value;
			}
		}
		
		/// <summary>
		/// 生成時に呼ばれます。
		/// </summary>
		public override void cmdCreate() {
			switch( phase ) {
			case 0:
				//--> 非同期読み込み開始
				requests_ = new SysResourceRequest[(int)ResourceType.Num];
				for( int i = 0; i < (int)ResourceType.Num; ++i ) {
					requests_[i] = SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async );
				}
				++phase;
				break;
				
			case 1:
				for( int i = 0; i < (int)ResourceType.Num; ++i ) {
					// Returns without advancing until every load has finished, so this phase runs
					// again on the next tick.
					if( !requests_[i].isDone ) {
						return;
					}
				}

				goRewardDialog_ = SysUIPanelManager.Instantiate2d( SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimPvPRewardWindow].prefab);
				rewardDialog_ = goRewardDialog_.GetComponent<SimUIGvgBonusDialogWindow>();

				scrollView_ = rewardDialog_.scrollView;
				// Moves both the scroll view and its inner scroll object onto the layer named
				// Dialog.
				scrollView_.overrideBounds = true;
				scrollView_.gameObject.layer = LayerMask.NameToLayer( "Dialog" );
				scrollView_.scrollView.gameObject.layer = LayerMask.NameToLayer( "Dialog" );
									
				++phase;
				break;
				
			case 2:
				// Tab 0 with the badge list is the starting state. cmdTabChange later uses the
				// same tab numbers.
				cmdScrollView();

				rewardDialog_.ChangeTab(0);
				rewardDialog_.labelDetail.text = SysTextData.GetText("pvp_badge_detail");
				++phase;
				break;

			case 3:	
				Done();
				break;
			}
		}
		
		/// <summary>
		/// 自分が作ったオブジェクト等の削除を行います。
		/// </summary>
		public override void cmdRelease() {
			release_();
			Done();
		}

		protected override void OnDestroy(){
			release_();
			
			base.OnDestroy();
		}
		
		protected void release_() {
			// requests_ and cellList_ are set to null after use, so when release_ runs again from
			// the other path it skips them.
			if( requests_ != null ) {
				for( int i = 0; i < (int)ResourceType.Num; ++i ) {
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}

			if( goRewardDialog_ != null ) {
				Destroy( goRewardDialog_ );
				rewardDialog_ = null;
			}

			if (cellList_ != null) {
				cellList_.Clear();
				cellList_ = null;
			}

		}

		/// <summary>
		/// タブにより切り替わるスクリーン
		/// </summary>
		public void cmdTabChange() {
			int tabNum = 0;

			switch (phase) {
				case 0:

					// args[0] must be a boxed int. Tabs 0, 1 and 2 show the badge, rival and all
					// lists; any other value switches the tab without changing the list or the
					// detail text.
					tabNum = (int)args[0];
					rewardDialog_.ChangeTab(tabNum);

					switch (tabNum) {
						case 0:
							setScrollView(badgeRewardData_);
							rewardDialog_.labelDetail.text = SysTextData.GetText("pvp_badge_detail");
							break;
						case 1:
							setScrollView(rivalRewardData_);
							rewardDialog_.labelDetail.text = SysTextData.GetText("pvp_rival_detail");
							break;
						case 2:
							setScrollView(allRewardData_);
							rewardDialog_.labelDetail.text = SysTextData.GetText("pvp_all_detail");
							break;
						default:
							break;
					}


					++phase;
					break;
				
				case 1:
					Done();
					break;
			}



		}

		/// <summary>
		/// セルを並べる
		/// </summary>
		public void cmdScrollView() {
			// 一度消してから、再度追加
			scrollView_.ClearCells();
			// Old cells are removed from both the scroll view and the list before rebuilding, so
			// cell indices start again at 0.
			cellList_.Clear();

			int num = 0;
			foreach (SimJsonPvPRewardData jsonRewardData in badgeRewardData_) {
				cellList_.Add(requests_[(int)ResourceType.SimGvgRewardCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform).GetComponent<SimUIGvgRewardCell>());
				cellList_[num].SetupPvP(jsonRewardData);
				// Each cell's button reports its index, so the third reward's button gives 2.
				cellList_[num].button.buttonNo = num;
				SimUICell cell = cellList_[num].GetComponent<SimUICell>();
				scrollView_.AddCell(cell);
				num++;
			}

			// Needs requests_, scrollView_ and rewardDialog_ from cmdCreate phase 1, and always
			// shows the badge list.
			scrollView_.ResetPosition();
			scrollView_.SetAnchor(rewardDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);

		}

		/// <summary>
		/// リストを再表示する
		/// </summary>
		public void ResetScroll() {
			// Re-applies position and anchor without rebuilding cells; the window calls it each
			// time input starts.
			scrollView_.ResetPosition();
			scrollView_.SetAnchor(rewardDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);
		}


		/// <summary>
		/// Performs the same rebuild as cmdScrollView for the given list. A null array throws in
		/// the foreach.
		/// </summary>
		private void setScrollView(SimJsonPvPRewardData[] rewardData) {
			scrollView_.ClearCells();
			cellList_.Clear();

			int num = 0;
			foreach (SimJsonPvPRewardData jsonRewardData in rewardData) {
				cellList_.Add(requests_[(int)ResourceType.SimGvgRewardCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform).GetComponent<SimUIGvgRewardCell>());
				cellList_[num].SetupPvP(jsonRewardData);
				cellList_[num].button.buttonNo = num;
				SimUICell cell = cellList_[num].GetComponent<SimUICell>();
				scrollView_.AddCell(cell);
				num++;
			}

			scrollView_.ResetPosition();
			scrollView_.SetAnchor(rewardDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);

		}

	}

}
