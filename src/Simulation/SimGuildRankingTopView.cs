/*
 * Builds the ranking-top panel in two phases. It first starts asynchronous loads of three prefabs.
 * Once every load has finished, it instantiates a centered scroll view, a top-right button and one
 * banner cell per ranking event passed in args[0]. The cells and the button are exposed so the
 * owning window can attach press handlers after creation. release_ tears down what was created and
 * unloads the prefab requests; it runs from both cmdRelease and OnDestroy, and it nulls each field
 * so a second run does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGuildRankingTopView : SimPanelView
	{
		/// <summary>
		/// Indexes both ResourceNames and requests_; Num is the count, so a new entry goes before
		/// it, with its path added at the same position.
		/// </summary>
		private enum ResourceType
		{
			ScrollView = 0,
			Button,
			Cell,
			Num,
		}
		string[]							ResourceNames = new string[(int)ResourceType.Num] {
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Ranking/SimMenuSubRanking.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/Ranking/SimRankingEventBanner.prefab",
		};
		DRAROTEC.SysResourceRequest[]			requests_ = null;
		GameObject							goScrollView_ = null;
		SimUIScrollView						scrollView_ = null;
		SimUIButton 						buttonPast_ = null;
		List<SimUICellGuildRankingBanner>	cells_ = new List<SimUICellGuildRankingBanner>();
		SimUIEmptyMessage					emptyMessage_ = null;

		public List<SimUICellGuildRankingBanner> cells { get { return cells_; } }
		public SimUIButton buttonPast { get { return buttonPast_; } }

		/// <summary>
		/// Called repeatedly while phase advances; args[0] must be the SimJsonRankingEventInfo
		/// array, and it is cast again on every call.
		/// </summary>
		public override void cmdCreate()
		{
			var jsonData = (SimJsonRankingEventInfo[])args[0];
			switch ( phase ) {
			case 0:
				requests_ = new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for ( int i=0; i<(int)ResourceType.Num; ++i ) {
					requests_[i] = DRAROTEC.SysResourceLoader.Load( ResourceNames[i] );
				}
				phase++;
				break;

			case 1:
				for ( int i=0; i<(int)ResourceType.Num; ++i ) {
					// Returns without advancing while any load is still pending, so the next call
					// checks again.
					if ( !requests_[i].isDone ) {
						return;
					}
				}
				
				goScrollView_ = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab );
				scrollView_ = goScrollView_.GetComponent<SimUIScrollView>();
				scrollView_.autoCentering = true;

				buttonPast_ = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, DRAROTEC.SysUIAnchorType.TopRight, requests_[(int)ResourceType.Button].prefab ).GetComponent<SimUIButton>();

				// Cells are added in array order, so cell index i matches jsonData[i]; the window
				// relies on this when it maps button numbers back to events.
				for ( int i=0; i<jsonData.Length; ++i ) {
					var cell = DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, DRAROTEC.SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab ).GetComponent<SimUICellGuildRankingBanner>();
					cell.Setup( jsonData[i] );
					scrollView_.AddCell( cell );
					cells_.Add( cell );
				}
				// With no events the scroll view stays empty and gets an empty-state message
				// instead, which release_ later removes.
				if ( jsonData.Length == 0 ) {
					emptyMessage_ = SimUIEmptyMessage.AddMessage( scrollView_, SimEmptyMessageType.ranking_top );
				}
				scrollView_.SetAnchor( SysUIPanelManager.GetPanel( panelId ).transform, SimUIScrollView.AnchorType.Normal );
				scrollView_.ResetPosition( true );

				Done();
				break;
			}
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
			if ( emptyMessage_ != null ) {
				SimUIEmptyMessage.RemoveMessage( scrollView_, emptyMessage_ );
				emptyMessage_ = null;
			}
			if ( goScrollView_ != null ) {
				Destroy( goScrollView_ );
				goScrollView_ = null;
			}
			if ( buttonPast_ != null ) {
				Destroy( buttonPast_.gameObject );
				buttonPast_ = null;
			}
			// requests_ is still null before phase 0 runs, so a release before creation skips
			// unloading.
			if ( requests_ != null ) {
				for ( int i=0; i<(int)ResourceType.Num; ++i ) {
					requests_[i].UnloadAsset();
				}
				requests_ = null;
			}
		}
	}
}
