/*
 * Loads the alchemy top screen's prefabs and builds its tabbed, scrolling list of alchemy lineups.
 * cmdCreate starts asynchronous loads for every entry of ResourceNames and waits until all of them
 * finish. It then places the scroll view, tab bar and item-list button, and runs cmdTabChange for
 * the starting tab. cmdTabChange rebuilds the list each time: a medal exchange banner cell first,
 * then either an empty-message cell or one cell per lineup of the chosen tab, recording each
 * cell's buttons for the window to subscribe to. release_ destroys the created objects and unloads
 * the loaded assets, and both cmdRelease and OnDestroy go through it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation {
public class SimAlchemyTopView : SimPanelView
{
	/// <summary>
	/// Each member indexes both ResourceNames and requests_, so the order here must match the path
	/// order there; Num gives the array length.
	/// </summary>
	private enum ResourceType
	{
		ScrollView,                // スクロールビュー
		SimAlchemyTab4,            // タブ
		SimGachaMedalExchange,     // メダル交換view
		SimGachaAlchemyScroll,     // スクロール親
		SimBtnMove,                // 移動ボタン
		SimGachaAlchemyCell,       // スクロールセル
		SimEmptyMessageAlchemy,    // かわの一覧がかわないときに表示する空メッセージ
		SimMenuSubAlchemy,      // 魂の牙アイテム一覧
		Num
	}
	
	private string[] ResourceNames = {
		"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",        // スクロールビュー
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimAlchemyTab4.prefab",             // タブ
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaMedalExchange.prefab",             // メダル交換view
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/SimGachaAlchemyScroll.prefab", // スクロール親
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimBtnMove.prefab",                // 移動ボタン
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimGachaAlchemyCell.prefab",  // スクロールセル
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimEmptyMessageAlchemy.prefab",               // かわの一覧がかわないときに表示する空メッセージ
		"Assets/Sim Assets/Interfaces/Prefabs/Gacha/Alchemy/SimMenuSubAlchemy.prefab",               // 魂の牙アイテム一覧
	};
	// リソース
	private SysResourceRequest[] requests_;

	// メダル交換
	private SimUIGachaMedalExchange medalExchange_;

	// リストスクロール
	private GameObject goScrollView_;
	private SimUIScrollView scrollView_;

	// タブ
	private SimUIAlchemyTab tab_;

	// 移動
	private SimUIButtonMove buttonMove_;

	// 魂の牙アイテム一覧
	private SimUIButton buttonItemList_;

	/// <summary>
	/// Index of the tab currently shown; set by the constructor and replaced by each cmdTabChange.
	/// </summary>
	private int selectedTab_;

	// セル
	private SimUIAlchemyCell[] alchemyCells_;

	// ボタン
	private List<SimUIButton> buttons_ = new List<SimUIButton>();
	/// <summary>
	/// Second button of each cell, numbered with the same cell index as its partner in buttons_.
	/// </summary>
	private List<SimUIButton> buttonsNum_ = new List<SimUIButton>();

	public SimUIAlchemyTab tab { get { return tab_; } }
	public List<SimUIButton> buttons { get { return buttons_; } }
	public List<SimUIButton> buttonsNum { get { return buttonsNum_; } }
	public SimUIButtonMove buttonMove { get { return buttonMove_; } }
	public SimUIButton buttonItemList { get { return buttonItemList_; } }
	
	public SimAlchemyTopView(int defaultTab = 0)
	{
		selectedTab_ = defaultTab;
	}

	// バナー情報更新
	public void UpdateBanner()
	{
	}

	// 選択中のタブ取得
	public int selectedTab { get { return selectedTab_; } }
	// メダル交換View取得
	public SimUIGachaMedalExchange medalExchange { get { return medalExchange_; } }
	// スクロールビュー
	public SimUIScrollView scrollView { get { return scrollView_; } }
	
	// エンジン：リソースロード＆オブジェクト生成
	public override void cmdCreate ()
	{
		switch (phase) {
		case 0:
			// リソースロード開始
			requests_ = new SysResourceRequest[(int)ResourceType.Num];
			for (int i = 0; i < (int)ResourceType.Num; i++) {
				requests_[i] = SysResourceLoader.Load(ResourceNames[i], SysResourceLoadType.Async);
			}
			phase++;
			break;
		case 1:
			// Returns on each call while any load is still pending, so no prefab is used before it
			// is fully loaded.
			for (int i = 0; i < (int)ResourceType.Num; i++) {
				if (!requests_[i].isDone) {
					return; // ロード中は、ここで抜ける
				}
			}
			
			goScrollView_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Center, requests_ [(int)ResourceType.ScrollView].prefab);
			scrollView_ = goScrollView_.GetComponent<SimUIScrollView> ();
			scrollView_.cellPadding = 20f;
			tab_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.Top, requests_ [(int)ResourceType.SimAlchemyTab4].prefab).GetComponent<SimUIAlchemyTab> ();
			buttonItemList_ = SysUIPanelManager.Instantiate2d (panelId, SysUIAnchorType.TopRight, requests_ [(int)ResourceType.SimMenuSubAlchemy].prefab).GetComponent<SimUIButton> ();

			// Anchors the scroll view to the panel in its WithTabS layout.
			scrollView_.SetAnchor (SysUIPanelManager.GetPanel (panelId).transform, SimUIScrollView.AnchorType.WithTabS);

			phase++;
			break;
		case 2:
			// Builds the initial list through the same path that a tab press uses.
			SelfCommand (cmdTabChange, selectedTab_);
			
			phase++;
			break;
		case 3: // 終了
			Done ();
			break;
		}
	}
	
	// エンジン：表示：種初期化
	public override void cmdShow ()
	{
		UpdateBanner();
		SelfCommand (base.cmdShow, args);
		Done ();
	}
	
	// 解放
	public override void cmdRelease ()
	{
		release_();
		Done ();
	}
	
	// デストロイ
	protected override void OnDestroy ()
	{
		release_();

		base.OnDestroy ();
	}

	// 解放の唯一の口
	protected void release_()
	{
		// Each reference is nulled after its object is destroyed, so calling this again from
		// OnDestroy after cmdRelease does nothing more; list cells are children of goScrollView_,
		// so Unity destroys them along with it.
		if (goScrollView_ != null) {
			UnityEngine.Object.Destroy(goScrollView_);
			goScrollView_ = null;
		}
		if (tab_ != null) {
			UnityEngine.Object.Destroy(tab_.gameObject);
			tab_ = null;
		}
		if (buttonMove_ != null) {
			UnityEngine.Object.Destroy(buttonMove_.gameObject);
			buttonMove_ = null;
		}
		if (medalExchange_ != null) {
			UnityEngine.Object.Destroy(medalExchange_.gameObject);
			medalExchange_ = null;
		}
		if (buttonItemList_ != null) {
			UnityEngine.Object.Destroy(buttonItemList_.gameObject);
			buttonItemList_ = null;
		}

		// Assets are unloaded only after the objects built from them have been destroyed.
		if (requests_ != null) {
			for (int i = 0;  i < (int)ResourceType.Num; i++) {
				requests_ [i].UnloadAsset ();
			}
			requests_ = null;
		}
	}

	// タブ切り替え     パラメータ「タブタイプ」
	public void cmdTabChange()
	{
		switch (phase) {
		case 0:
			// ミッションアンロックチェック
			var lock_mission = false;
			var unlock_mission_no = 0;
			// An entry with menuId 14 marks the second tab as locked; if several entries match,
			// the last one's mission number is shown.
			foreach(var item in SimParamManager.jsonHome.menuLimit) {
				if(item.menuId == 14) {
					lock_mission = true;
					unlock_mission_no = item.releaseMissionNo;
				}
			}
			
			// リスト初期化
			scrollView_.ClearCells (true);
			scrollView_.overrideBounds = true;

			// The tab index comes from the first argument, and the chosen tab's button is disabled
			// so it cannot be pressed again.
			selectedTab_ = (int)args [0];
			for (int i = 0; i < tab_.buttons.Length; i++) {
				tab_.buttons[i].isEnable = (i != selectedTab_);
			}
			if (lock_mission) {
				tab_.labelLock.text = SysTextData.GetText ("mission_clear_open2", new object[]{ unlock_mission_no.ToString() });
				// Hides the tab at index 1 and shows the lock overlay with the unlock text in its
				// place.
				tab_.buttons[1].isDisplay = false;
				tab_.goLock.SetActive(true);
			}

			// メダル交換
			GameObject go = requests_[(int)ResourceType.SimGachaAlchemyScroll].prefab.InstantiateAsChild(goScrollView_.transform);
			SimUICell cell = go.GetComponent<SimUICell>();
			scrollView_.AddCell(cell);
			medalExchange_ = go.GetComponent<SimUIGachaMedalExchange>();
			medalExchange_.SetupBannerNoneButton(SimParamManager.jsonGachaLineup);
			cell.height = 370f;

			// バナーセットアップ
			medalExchange_.scrollBanner.Setup(SimParamManager.jsonGachaLineup.alchemyBanners, 5);
			medalExchange_.SetupLayer(0, scrollView_.widget);

			// 移動ボタン
			buttonMove_ = null;
			SimJsonAlchemyLineupData[] datas = null;
			// Tab 0 and any unknown index show the gear list, 1 the sealed list, 2 the event list
			// and 3 the other list.
			switch (selectedTab_) {
			case 1:
				datas = SimParamManager.jsonGachaLineup.alchemyListData.SealedAlchemyList;
				break;
			case 0:
				datas = SimParamManager.jsonGachaLineup.alchemyListData.GearAlchemyList;
				break;
			case 3:
				datas = SimParamManager.jsonGachaLineup.alchemyListData.OtherAlchemyList;
				break;
			case 2:
				datas = SimParamManager.jsonGachaLineup.alchemyListData.EventAlchemyList;
				break;
			default:
				datas = SimParamManager.jsonGachaLineup.alchemyListData.GearAlchemyList;
				break;
			}
			// datasがnullならば、からの配列にして処理に影響がないようにする(クラッシュ防止用)
			if (datas == null) {
				datas = new SimJsonAlchemyLineupData[0];
			}
			// から用メッセージ
			if (datas.Length == 0) {
				go = requests_[(int)ResourceType.SimEmptyMessageAlchemy].prefab.InstantiateAsChild(goScrollView_.transform);
				cell = go.GetComponent<SimUICell>();
				scrollView_.AddCell(cell);
			}

			// 作成処理UI
			buttons_.Clear();
			buttonsNum_.Clear();
			alchemyCells_ = new SimUIAlchemyCell[ datas.Length ];

			int count = 0;
			foreach (var data in datas) {

				go = requests_[(int)ResourceType.SimGachaAlchemyCell].prefab.InstantiateAsChild(goScrollView_.transform);
				cell = go.GetComponent<SimUICell>();
				scrollView_.AddCell(cell);
				SimUIAlchemyCell alchemyCell = go.GetComponent<SimUIAlchemyCell>();
				alchemyCell.Setup(data);
				// Both buttons carry the cell's position in datas, for example 2 for the third
				// lineup, and the window passes this on as the lineup index.
				alchemyCell.button.buttonNo = count;
				alchemyCell.buttonNum.buttonNo = count;
				alchemyCells_[ count ] = alchemyCell;
				buttons_.Add(alchemyCell.button);
				buttonsNum_.Add(alchemyCell.buttonNum);
				count++;

			}
			phase++;
			break;
		case 1:
			// Scrolls back to the start once the new cells exist.
			scrollView_.ResetPosition(true);
			Done ();
			break;
		}
	}

	/// <summary>
	/// Refreshes each existing cell in place without rebuilding the list; cmdTabChange must have
	/// filled alchemyCells_ first.
	/// </summary>
	public void LineupReSetup()
	{
		foreach(SimUIAlchemyCell cell in alchemyCells_) {
			cell.UpdateCell();
		}
	}
}
}
