/*
 * Builds the contest dialog that lists reward, bonus or score-deduction entries in one scroll
 * view. cmdCreate runs as a phased command. The first call takes the three data arrays from args
 * and starts loading four prefabs. Later calls return until every load is done; then the dialog is
 * instantiated in the Dialog panel, and cmdSetup fills the list chosen by the type given to the
 * constructor. The three scroll view methods share the scroll view and the loaded cell prefabs.
 * release_ unloads the prefabs and destroys the dialog, either when the command is released or
 * when the object is destroyed.
 */
using System.Collections.Generic;

using UnityEngine;

using DRAROTEC;

namespace Simulation {
    /// <summary>
    /// コンテストのダイアログのView
    /// </summary>
    public class SimContestDialogView : SimPanelView {

		/// <summary>
		/// Indexes into ResourceNames and requests_, so each member's position must match the path
		/// at the same index. Num sizes both the load loop and the release loop, so a new prefab
		/// needs a path and a member placed before Num.
		/// </summary>
		private enum ResourceType {
			SimContestDialogWindow,
			SimGvgScoreCell,
			SimGvgBonusCell,
			SimGvgRewardCell,
			Num,
		}
		private string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Contest/Dialog/SimContestDialogWindow.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/RewardDialog/SimGvgScoreCell.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/RewardDialog/SimGvgBonusCell.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/RewardDialog/SimGvgRewardCell.prefab",
		};

		/// <summary>
		/// Holds one pending load per ResourceType. It is null before cmdCreate starts and after
		/// release_, which checks for null before unloading.
		/// </summary>
		private SysResourceRequest[] requests_ = null;
		private GameObject goContestDialog_;
		private SimUIContestDialogWindow contestDialog_;
		private List<SimUIGvgScoreCell> scoreCellList_ = new List<SimUIGvgScoreCell>();
		private List<SimUIGvgBonusCell> bonusCellList_ = new List<SimUIGvgBonusCell>();
		private List<SimUIGvgRewardCell> rewardCellList_ = new List<SimUIGvgRewardCell>();
		private SimUIScrollView scrollView_;
		/// <summary>
		/// Fixed at construction; it decides which of the three arrays cmdSetup shows.
		/// </summary>
		private SimContestDialogType dialogType_;
		/// <summary>
		/// Filled from args in cmdCreate phase 0. Any of the three may be null, and the matching
		/// list then shows only its title and detail text.
		/// </summary>
		public SimJsonGvGRewardData[] rewardData_;
		public SimJsonGvGBonusData[] equipBonus_;
		public SimJsonGvGRegulationData[] regulation_;

		public SimContestDialogView(SimContestDialogType type) {
			dialogType_ = type;
		}

		public SimUIContestDialogWindow contestDialog { get { return contestDialog_; } }

        /// <summary>
        /// コマンドのcreate
        /// </summary>
		public override void cmdCreate() {
			switch (phase) {
			case    0:
				// Arguments are read in the order reward, bonus, regulation, which is the order
				// SimContestDialogWindow passes them.
				rewardData_ = (SimJsonGvGRewardData[])args[0];
				equipBonus_ = (SimJsonGvGBonusData[])args[1];
				regulation_ = (SimJsonGvGRegulationData[])args[2];
				requests_ = new SysResourceRequest [ (int)ResourceType.Num ];
				for (int i = 0 ; i < (int)ResourceType.Num ; ++i) {
					requests_[i] = SysResourceLoader.Load(ResourceNames[i]);
				}
				++phase;
				break;
			case    1:
				// Polled on each call. Returning early leaves phase at 1, so the next call checks
				// again.
				for( int i = 0; i < ( int )ResourceType.Num; ++i ){
					if( !requests_[ i ].isDone ){
						return;
					}
				}

				goContestDialog_ = SysUIPanelManager.Instantiate2d(
					SysUIPanelId.Dialog,
					SysUIAnchorType.CenterScale,
					requests_[ ( int )ResourceType.SimContestDialogWindow ].prefab);
				contestDialog_ = goContestDialog_.GetComponent<SimUIContestDialogWindow>();

				scrollView_ = contestDialog_.scrollView;
				scrollView_.overrideBounds = true;
				// Both the scroll view's own object and its inner scroll object are put on the
				// Dialog layer, because each object carries its own layer.
				scrollView_.gameObject.layer = LayerMask.NameToLayer( "Dialog" );
				scrollView_.scrollView.gameObject.layer = LayerMask.NameToLayer( "Dialog" );
                
				// Cells are built only here, after every prefab has loaded, because each scroll
				// view method instantiates cells from requests_.
				cmdSetup();
				++phase;
				break;
			case    2:
				Done();
				break;
			}
		}

        /// <summary>
        /// コマンドのrelease
        /// </summary>
		public override void cmdRelease() {
			release_();
			Done();
		}

		protected override void OnDestroy() {
			release_();
			base.OnDestroy();
		}

        /// <summary>
        /// リリース処理
        /// </summary>
		protected void release_() {
			// Prefabs are unloaded first. Destroying the dialog also removes the cells, since they
			// were instantiated under its scroll view; the lists are only cleared and set to null.
			if( requests_ != null ){
				for( int i = 0; i< (int)ResourceType.Num; ++i ){
					requests_[ i ].UnloadAsset();
				}
				requests_ = null;
			}
			if(goContestDialog_ != null ) {
				Destroy(goContestDialog_);
				contestDialog_ = null;
			}
			if( scoreCellList_ != null ){
				scoreCellList_.Clear();
				scoreCellList_ = null;
			}
			if( bonusCellList_ != null ) {
				bonusCellList_.Clear();
				bonusCellList_ = null;
			}
			if( rewardCellList_ != null ) {
				rewardCellList_.Clear();
				rewardCellList_ = null;
			}
		}
		/// <summary>
		/// タブの切り替え
		/// </summary>
		public void cmdSetup(){
			// Regulation is shown with the score cells. A type outside these three builds no list.
			if( dialogType_ == SimContestDialogType.Reward ){
				cmdRewardScrollView();
			}else if( dialogType_ == SimContestDialogType.Bonus ){
				cmdBonusScrollView();
			}else if( dialogType_ == SimContestDialogType.Regulation ){
				cmdScoreScrollView();
			}
		}
		/// <summary>
		/// 減点評価のスクロールビューのセットアップ
		/// </summary>
		public void cmdScoreScrollView(){
			// ClearCells(true) empties the scroll view before refilling it, so rebuilding a list
			// does not leave old cells beside the new ones.
			scrollView_.ClearCells(true);
			scoreCellList_.Clear();
			contestDialog_.Setup(
				SysTextData.GetText( "guild_gvg_score_condition"),
				SysTextData.GetText( "contest_score_dialog_detail")
			);
			// Title and detail are already set, so null data still shows the headers, with an
			// empty list and no ResetScroll.
			if(regulation_== null){
				return;
			}
			SimUICell cell;
			int setScoreIdx = 0;
			foreach( SimJsonGvGRegulationData scoreData in regulation_ ){
				// Each entry gets a new cell under the inner scroll object. setScoreIdx follows
				// the list count, so the cell for entry n is read back at index n.
				scoreCellList_.Add(requests_[(int)ResourceType.SimGvgScoreCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform).GetComponent<SimUIGvgScoreCell>());
				scoreCellList_[setScoreIdx].Setup( scoreData );
				cell  = scoreCellList_[setScoreIdx].GetComponent<SimUICell>();
				scrollView_.AddCell(cell);
				++setScoreIdx;
			}
			ResetScroll();
		}
		/// <summary>
		/// ボーナスのスクロールビューのセットアップ
		/// </summary>
		public void cmdBonusScrollView(){
			scrollView_.ClearCells(true);
			bonusCellList_.Clear();
			contestDialog_.Setup(
				SysTextData.GetText( "guild_gvg_regulation"),
				SysTextData.GetText( "contest_param_dialog_detail")
			);
			if(equipBonus_ == null){
				return;
			}
			SimUICell cell;
			int setBonusIdx = 0;
			foreach( SimJsonGvGBonusData bonusData in equipBonus_ ){
				bonusCellList_.Add(requests_[(int)ResourceType.SimGvgBonusCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform).GetComponent<SimUIGvgBonusCell>());
				bonusCellList_[setBonusIdx].Setup( bonusData );
				// buttonNo is the entry's index in equipBonus_; for example, the third entry gets
				// 2. Score cells get no number.
				bonusCellList_[setBonusIdx].button.buttonNo = setBonusIdx;
				cell  = bonusCellList_[setBonusIdx].GetComponent<SimUICell>();
				scrollView_.AddCell(cell);
				++setBonusIdx;
			}
			ResetScroll();
		}
		/// <summary>
		/// 報酬のスクロールビューのセットアップ
		/// </summary>
		public void cmdRewardScrollView(){
			scrollView_.ClearCells(true);
			rewardCellList_.Clear();
			contestDialog_.Setup(
				SysTextData.GetText( "guild_gvg_reward"),
				SysTextData.GetText( "contest_reward_dialog_detail")
			);
			if(rewardData_ == null){
				return;
			}
			SimUICell cell;
			int setRewardIdx = 0;
			foreach( SimJsonGvGRewardData rewardData in rewardData_ ){
				rewardCellList_.Add(requests_[(int)ResourceType.SimGvgRewardCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform).GetComponent<SimUIGvgRewardCell>());
				rewardCellList_[setRewardIdx].Setup( rewardData );
				rewardCellList_[setRewardIdx].button.buttonNo = setRewardIdx;
				cell  = rewardCellList_[setRewardIdx].GetComponent<SimUICell>();
				scrollView_.AddCell(cell);
				++setRewardIdx;
			}
			ResetScroll();
		}

		/// <summary>
		/// スクロールビューのリセット
		/// </summary>
		public void ResetScroll() {
			// The position is reset before the view is anchored to the dialog's scrollRoot. This
			// runs after each list build and again when the window starts input.
			scrollView_.ResetPosition(true);
			scrollView_.SetAnchor(contestDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal);
		}
	}
}
