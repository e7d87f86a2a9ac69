/*
 * Builds and fills the PvP ranking panel. cmdCreate loads five prefabs asynchronously and
 * instantiates the scroll view, reward button, top-rank block and round tabs. cmdSetup later fills
 * them from a ranking result, round and range passed as args. It can run again for each tab or
 * range change, each time rebuilding the cells and switching between the empty message and the
 * ranking layout. The window reads the created objects through the public properties to hook up
 * its buttons, and release_ frees the objects and loaded assets from either cmdRelease or
 * OnDestroy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimPvpRankingView : SimPanelView
	{
		/// 読込みリソース
		private enum ResourceType
		{
			ScrollView,
			Ranking,
			Cell,
			Tab,
			ButtonReward,
			/// <summary>
			/// Num is not a resource. It is the count of the entries above and is used to size
			/// requests_ and to bound the load and unload loops, so ResourceNames must keep the
			/// same order.
			/// </summary>
			Num,
		}
		
		// リソース名
		private string[] ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Ranking/SimRanking.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Ranking/SimRankingCell.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Ranking/SimRankingTab2.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/Ranking/SimMenuSubReward.prefab",
		};

		/// <summary>
		/// Indexed by ResourceType. The array is kept until release_ because cmdSetup instantiates
		/// new cells from the Cell prefab each time it runs.
		/// </summary>
		private SysResourceRequest[] requests_;					// リソース読み込みリクエスト（配列）
		private SimJsonPvPRanking jsonRanking_;					// 情報
		private GameObject goScrollView_;						// スクロールコンポーネント用オブジェクト
		private SimUIScrollView scrollView_;					// スクロールビュー
		private SimUIPvpRanking ranking_;						// 1位表示用コンポーネント
		private SimUIButton buttonReward_;						// 報酬を受け取るためのボタン
		private SimUIPvpRankingTab tab_;
		private SimPvpRankingRound round_;
		private SimPvpRankingRange range_;
		private List<SimUIPvpRankingCell> cells_ = new List<SimUIPvpRankingCell>();
		private SimUIEmptyMessage emptyMessage_;

		public SimUIPvpRanking ranking {	get { return ranking_; } }
		public List<SimUIPvpRankingCell> cells { get { return cells_; } }
		public SimUIPvpRankingCell first { get { return ranking_.first; } }
		public UIScrollView scrollView {	get { return scrollView_.scrollView; } }
		public SimUIButton buttonReward { get { return buttonReward_; } }
		public SimUIPvpRankingTab tab {	get { return tab_; } }
		
		public override void cmdCreate()
		{
			switch (phase) {
			case 0:
				requests_ = new SysResourceRequest[ (int)ResourceType.Num ];
				
				for ( int i = 0; i < (int)ResourceType.Num; ++i ) {
					// All loads start at once here, and phase 1 polls them every frame.
					requests_[i] = SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async, false );
				}
				
				++phase;
				break;
				
			case 1:
				// 読込み完了を待つ
				for ( int i = 0; i < (int)ResourceType.Num; ++i ) {
					// Returning instead of breaking keeps phase at 1 until every request has
					// finished.
					if ( requests_[i].isDone == false ) {
						return;
					}
				}
				
				goScrollView_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab );
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
				
				buttonReward_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.TopRight, requests_[(int)ResourceType.ButtonReward].prefab ).GetComponent<SimUIButton>();
				ranking_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Top, requests_[(int)ResourceType.Ranking].prefab ).GetComponent<SimUIPvpRanking>();
				tab_ = SysUIPanelManager.Instantiate2d(panelId,SysUIAnchorType.Top,requests_[(int)ResourceType.Tab].prefab).GetComponent<SimUIPvpRankingTab>();
				Done();
				break;
			}
		}

		public void cmdSetup()
		{
			switch ( phase ) {
			case 0:
				jsonRanking_ = (SimJsonPvPRanking)args[0];
				round_ = (SimPvpRankingRound)args[1];
				range_ = (SimPvpRankingRange)args[2];
				
				// ランキング設定
				ranking_.Setup(jsonRanking_,10000005,range_);
				tab_.Setup(round_);
				// The reward button is shown only when the result carries a URL, which is the URL
				// the window's reward handler opens.
				buttonReward_.isDisplay = !jsonRanking_.url.IsNullOrEmpty();	// urlない場合、ボタンを出さない
				// Old cells are cleared from both the scroll view and cells_, so a repeated setup
				// does not stack rows.
				scrollView_.ClearCells(true);
				cells_.Clear();
				// At most ten cells are built, while WrapCell is given the full length. For
				// example, 25 entries give 10 cells created and 25 passed to WrapCell.
				int count = Math.Min(10,jsonRanking_.ranking.Length);
				scrollView_.WrapCell(true,jsonRanking_.ranking.Length);
				// ランキング内容設定
				for ( int i = 0; i < count; ++i ) {
					SimUIPvpRankingCell cell = requests_[(int)ResourceType.Cell].prefab
						.InstantiateAsChild(goScrollView_.transform).GetComponent<SimUIPvpRankingCell>();
					scrollView_.AddCell(cell.GetComponent<SimUICell>());
					// Each cell receives the whole ranking array and its own index, with the Rival
					// range whatever range_ is.
					cell.Setup(jsonRanking_.ranking,i,10000005,SimPvpRankingRange.Rival);
					cells_.Add(cell);
				}
				// The empty layout is used only when there are no rows and no first-place user,
				// with a userId of 0 meaning none.
				if(count == 0 && jsonRanking_.first.userId == 0)
				{// ランキング情報が無い場合はメッセージだけ表示
					// The message is created once and reused across repeated setups. The other
					// branch removes it, so it never lingers over real rows.
					if(emptyMessage_ == null)
					{
						emptyMessage_ = SimUIEmptyMessage.AddMessage(scrollView_,SimEmptyMessageType.pvp_ranking);
					}
					scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.WithTab);	//スクロールビュー設定
				}
				else
				{
					if(emptyMessage_ != null)
					{
						SimUIEmptyMessage.RemoveMessage(scrollView_,emptyMessage_);
						emptyMessage_ = null;
					}
					scrollView_.SetAnchor(SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.PvPRanking);	//スクロールビュー設定
				}
				scrollView_.ResetPosition(true);
				Done();
				break;
			}
		}

		// フレームウィンドウ表示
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
			// Each field is nulled after it is freed, so a second call from OnDestroy after
			// cmdRelease finds nothing left to free. The empty message is removed before its
			// scroll view is destroyed. The cells were instantiated as children of goScrollView_,
			// so destroying it destroys them too.
			if ( goScrollView_ != null ) {
				if(emptyMessage_ != null)
				{
					SimUIEmptyMessage.RemoveMessage(scrollView_,emptyMessage_);
					emptyMessage_ = null;
				}
				Destroy( goScrollView_ );
				goScrollView_ = null;
				scrollView_ = null;
			}
			if ( buttonReward_ != null) {
				Destroy(buttonReward_.gameObject);
				buttonReward_ = null;
			}
			if ( ranking_ != null ) {
				Destroy( ranking_.gameObject );
				ranking_ = null;
			}
			if ( tab_ != null ) {
				Destroy(tab_.gameObject);
				tab_ = null;
			}
			// Assets are unloaded only after the instances built from them have been destroyed
			// above.
			if ( requests_ != null ) {
				for ( int i = 0; i < (int)ResourceType.Num; ++i ) {
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
