/*
 * Builds the tower quest list panel. cmdCreate takes the quest list from args[0] and starts async
 * loads of six prefabs. Once all are done it creates an anchored scroll view with one cell per
 * quest, a top-right button and a hidden precondition dialog. The load requests stay alive after
 * creation because SetupCells and the lock and reset commands instantiate from them later.
 * release_ destroys every created object and unloads them. Commands advance by phase over repeated
 * calls and finish with Done.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
// SimTowerQuestView ==============================================================
public class SimTowerQuestView : SimPanelView
{
	/// <summary>
	/// Indices into requests_ and ResourceNames; the order here must match the path list.
	/// </summary>
	enum ResourceType {
		ScrollView = 0,
		Cell			,
		Button			,
		Lock			,
		Reset			,
		Precondition	,
		Num
	}

	private SimJsonTowerQuestList jsonData_ = null;
	
	private GameObject goScrollView_ = null;
	private SimUIScrollView scrollView_ = null;
	/// <summary>
	/// Kept until release_, since later calls instantiate from these prefabs.
	/// </summary>
	private SysResourceRequest[] requests_ = null;

	private List<SimUITowerQuestCell> cells_ = new List<SimUITowerQuestCell>();
	public List<SimUITowerQuestCell> cells {
		get {
			return this.cells_;
		}
	}

	private SimUIButton button_ = null;

	private SimUITowerLock lock_ = null;

	private SimUITowerReset reset_ = null;

	private string[] ResourceNames = new string [] {
		"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Tower/SimTowerQuestCell.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Tower/SimMenuSubTower.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Tower/SimTowerLock.prefab",
		"Assets/Sim Assets/Interfaces/Prefabs/Tower/SimTowerReset.prefab",
		"Assets/Common Assets/Interfaces/Prefabs/Dialog/SimTowerQuestPreconditionDialog.prefab"
	};
	public SimUIScrollView scrollView {
		get {
			return this.scrollView_;
		}
	}

	public SimUIButton button {
		get {
			return this.button_;
		}
	}
	
	public SimUITowerReset reset {
		get {
			return this.reset_;
		}
	}

	private SimTowerQuestPreconditionDialog preconditionDialog_ = null;
	public SimTowerQuestPreconditionDialog PreconditionDialog{
		get {
			return this.preconditionDialog_;
		}
	}
	// コマンド.生成 ---------------------------------------------------
	public override void cmdCreate() {
		switch (this.phase) {
		case 0:
			// データのセーブ
			this.jsonData_ = (SimJsonTowerQuestList)this.args[0];
			
			// リソースのロード
			requests_ = new SysResourceRequest[(int)ResourceType.Num];
			
			for ( int i = 0 ; i < (int)ResourceType.Num ; ++i )
			{
				requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
			}
			
			this.phase ++;
			break;
		
		case 1:
		{
			for ( int i = 0 ; i < (int)ResourceType.Num ; ++i )
			{
				// Returns while any load is pending, so phase 1 repeats until all six are done.
				if ( !requests_[i].isDone ) return;
			}
			
			// スクロールビュー生成
			goScrollView_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab);
			scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
			// Anchors the scroll view to this view's panel before any cells are added.
			scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.Normal);
			this.SetupCells(this.jsonData_, true);
			
			// ボタン生成
			this.button_ = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.Button].prefab).GetComponent<SimUIButton>();
			// 前提条件ダイアログ生成
			this.preconditionDialog_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.Center, requests_[(int)ResourceType.Precondition].prefab).GetComponent<SimTowerQuestPreconditionDialog>();
			// Created up front but hidden; callers reach it through PreconditionDialog.
			this.preconditionDialog_.gameObject.SetActive(false);
			
			this.Done();
		}
			break;
		}
	}
	
	/// <summary>
	/// Rebuilds the list by clearing the scroll view and cells, then adding one cell per entry of
	/// jsonData.questData in order and scrolling back. It needs the prefabs loaded and scrollView_
	/// created by cmdCreate first. An empty questData leaves an empty list.
	/// </summary>
	public void SetupCells(SimJsonTowerQuestList jsonData, bool resetPosition = false)
	{
		this.jsonData_ = jsonData;

		this.scrollView_.ClearCells(true);
		this.cells_.Clear();

		this.jsonData_.questData.ForEach(p => {
			
			// セルの生成
			GameObject goCell = requests_[(int)ResourceType.Cell].prefab;
			SimUICell cell = SysUIPanelManager.Instantiate2d(panelId, SysUIAnchorType.Center, goCell).GetComponent<SimUICell>();
			scrollView_.AddCell(cell);
			
			// 中身のセットアップ
			SimUITowerQuestCell questCell = cell.GetComponent<SimUITowerQuestCell>();
			questCell.Setup(p);

			this.cells_.Add(questCell);
		} );

		this.scrollView_.ResetPosition(false);
	}

	// コマンド.クローズ ---------------------------------------------------
	public override void cmdRelease() {
		this.release_();
		this.Done();
	}
	
	// 破棄された時. ------------------------------------------
	override protected void OnDestroy() {
		this.release_();
		base.OnDestroy();
	}
	
	// 解放.
	protected void release_() {
		if (this.button_ != null) {
			Object.Destroy(this.button_.gameObject);
			this.button_ = null;
		}

		if (this.goScrollView_ != null) {
			Object.Destroy(this.goScrollView_);
			this.goScrollView_ = null;
		}

		this.cells_.Clear();

		if (this.lock_ != null) {
			Object.Destroy(this.lock_.gameObject);
			this.lock_ = null;
		}

		if (this.reset_ != null) {
			Object.Destroy(this.reset_.gameObject);
			this.reset_ = null;
		}

		if (this.preconditionDialog_ != null) {
			Object.Destroy(this.preconditionDialog_.gameObject);
			this.preconditionDialog_ = null;
		}
		
		if ( requests_ != null )
		{
			for ( int i = 0 ; i < (int)ResourceType.Num ; ++i )
			{
				requests_[i].UnloadAsset();
			}
			requests_ = null;
		}
	}

	/// <summary>
	/// Creates the lock overlay on the dialog panel and plays it forward; phase 1 waits for the
	/// animation to stop, then destroys the overlay and finishes.
	/// </summary>
	public void cmdLockAnimation() {
		switch (this.phase) {
		case 0:
			// ダイアログ生成
			this.lock_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Lock].prefab).GetComponent<SimUITowerLock>();
			this.lock_.Setup();
			this.lock_.animation.PlayForward();
			this.phase++;
			break;

		case 1:
			if (this.lock_.animation.IsAnimating()) {
				break;
			}

			Object.Destroy(this.lock_.gameObject);
			this.lock_ = null;
			this.Done();
			break;
		}
	}

	public void cmdShowResetAnimation() {
		// The quest data is read from args[0] on every call, not only in phase 0.
		SimJsonTowerQuestData questData = (SimJsonTowerQuestData)this.args[0];

		switch (this.phase) {
		case 0:
			// If the overlay is already shown, the command ends at once, so repeated show calls do
			// not stack overlays.
			if (this.reset_ != null) {
				this.Done();
				break;
			}

			// ダイアログ生成
			this.reset_ = SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.Reset].prefab).GetComponent<SimUITowerReset>();
			this.reset_.Setup(questData);
			this.reset_.animation.PlayForward();
			this.phase++;
			break;
			
		// Unlike the lock overlay, the reset overlay stays alive after playing;
		// cmdHideResetAnimation removes it.
		case 1:
			if (this.reset_.animation.IsAnimating()) {
				break;
			}
			this.Done();
			break;
		}
	}

	public void cmdHideResetAnimation() {
		switch (this.phase) {
		case 0:
			// With no overlay shown there is nothing to hide, so the command ends immediately.
			if (this.reset_ == null) {
				this.Done();
				break;
			}

			// Plays in reverse to animate out; the object is destroyed in phase 1 once the
			// animation stops.
			this.reset_.animation.PlayReverse();
			this.phase++;
			break;
			
		case 1:
			if (this.reset_.animation.IsAnimating()) {
				break;
			}

			Object.Destroy(this.reset_.gameObject);
			this.reset_ = null;
			this.Done();
			break;
		}
	}
}
}// namespace Simulation
