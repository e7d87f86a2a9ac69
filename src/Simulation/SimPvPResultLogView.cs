/*
 * Builds the PvP record list screen from a record JSON that must be assigned to jsonPvPRecord
 * before cmdCreate runs. cmdCreate loads six prefabs asynchronously and waits until all are done.
 * It then instantiates the scroll view, the attack/defense tab and both summary panels, and
 * finally fills the list with attack rows. cmdTabChange (driven by the window with a tab index)
 * swaps which summary panel is visible and rebuilds the scroll cells from the matching record
 * array, recording the current tab in tabType. release_ unloads the prefabs and destroys the
 * created objects, and it runs from both cmdRelease and OnDestroy.
 */
using System.Collections.Generic;

using DRAROTEC;
using UnityEngine;

namespace Simulation {
	// 戦績View
	public class SimPvPResultLogView : SimPanelView {
		/// <summary>
		/// Each value indexes both requests_ and ResourceNames, so its order must match that
		/// array's order; Num (6) sizes the request array.
		/// </summary>
		private enum ResourceType {
			ScrollView,
			SimPVPResultLogAttack,
			SimPVPResultLogCellAttack,
			SimPVPResultLogDefense,
			SimPVPResultLogCellDefense,
			SimPvPResultLogTab,
			
			Num
		}
		private SysResourceRequest[]				requests_;
		
		private GameObject					goResultLog_;
		private SimUIPvPResultLog			resultLog_;
		
		private GameObject					goDefenseResultLog_;
		private SimUIPvPResultLog			defenseResultLog_;
		
		private GameObject				 	goScrollView_;
		private SimUIScrollView				scrollView_;
		
		/// <summary>
		/// Holds the rows of the currently shown tab only; the index of each entry equals its
		/// button's buttonNo.
		/// </summary>
		private List<SimUIPvPResultLogCell>	cellList_ = new List<SimUIPvPResultLogCell>();

		private SimJsonPvPRecord				jsonPvPRecord_;
		
		private SimUIPvPTab2			pvpTab_;
		
		private int						tabType_;
			
		#region リソース名定義テーブル
		/// <summary>
		/// Indexed by ResourceType, so adding a prefab means adding a path here at the matching
		/// position.
		/// </summary>
		private string[] ResourceNames = {
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/RecordLog/SimPVPResultLogAttack.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/RecordLog/SimPVPResultLogCellAttack.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/RecordLog/SimPVPResultLogDefense.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/RecordLog/SimPVPResultLogCellDefense.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Pvp/RecordLog/SimPvPResultLogTab.prefab",
		};
		#endregion
		
		// プロパティ
		public SimUIPvPResultLog resultLog {
			get { return resultLog_; }
		}
		public SimUIPvPResultLog defenseResultLog {
			get { return defenseResultLog_; }
		}
		public List<SimUIPvPResultLogCell> cellList {
			get { return cellList_; }
		}
		
		public SimJsonPvPRecord	jsonPvPRecord {
			get { return jsonPvPRecord_; }
			set { jsonPvPRecord_ = value; }
		}
		
		public SimUIPvPTab2		pvpTab {
			get { return pvpTab_; }
		}
		
		public int tabType {
			get { return tabType_; }
		}
		
		public override void cmdCreate() {
			switch( phase ) {
			case 0:
				requests_ = new SysResourceRequest[ (int)ResourceType.Num ];
				for( int i = 0; i < (int)ResourceType.Num; i++ )
				{
					// All six loads start in the same frame; phase 1 waits on every one of them.
					requests_[ i ] = SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async, false );
				}
				
				phase++;
				break;
				
			case 1:
				// Any unfinished request returns early with the phase unchanged, so this check
				// reruns on later calls until every prefab has loaded.
				if (!requests_ [(int)ResourceType.ScrollView].isDone ||
					!requests_ [(int)ResourceType.SimPVPResultLogAttack].isDone ||
					!requests_ [(int)ResourceType.SimPVPResultLogCellAttack].isDone ||
					!requests_ [(int)ResourceType.SimPVPResultLogDefense].isDone ||
					!requests_ [(int)ResourceType.SimPVPResultLogCellDefense].isDone ||
					!requests_ [(int)ResourceType.SimPvPResultLogTab].isDone) {
					return;
				}
				
				// スクロールビューの初期化
				goScrollView_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_ [(int)ResourceType.ScrollView].prefab );
				scrollView_ = goScrollView_.GetComponent< SimUIScrollView >();
				scrollView_.overrideBounds = true;
				
				// Tab
				pvpTab_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Top, requests_ [(int)ResourceType.SimPvPResultLogTab].prefab ).GetComponent< SimUIPvPTab2 >();
				
				// Starts with every tab in the active color and the attack tab (0) selected,
				// matching the attack list built in phase 2.
				pvpTab_.Setup(0, true);	// ←アクティブ色で初期化
				pvpTab_.SetupTitle( SysTextData.GetText( "common_attack" ), SysTextData.GetText( "pvp_defense" ) );
				
				// 戦績基本情報初期化
				goResultLog_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Top, requests_ [(int)ResourceType.SimPVPResultLogAttack].prefab );
				resultLog_ = goResultLog_.GetComponent< SimUIPvPResultLog >();
				// Both summary panels are created and filled now from the same record; the tab
				// handlers only toggle their visibility.
				resultLog_.SetupAttack( jsonPvPRecord_ );
				
				// 防衛の戦績
				goDefenseResultLog_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Top, requests_ [(int)ResourceType.SimPVPResultLogDefense].prefab );
				defenseResultLog_ = goDefenseResultLog_.GetComponent< SimUIPvPResultLog >();
				defenseResultLog_.SetupDefense( jsonPvPRecord_ );
				
				phase++;
				break;
			
			case 2:
				// 攻撃スクロールビュー
				cmdScrollView();
				phase++;
				break;
				
			case 3:
				Done(null);
				break;
			}
		}
		
		public override void cmdRelease() {
			release_();
			
			Done(null);
		}
		
		protected override void OnDestroy() {
			release_();
			
			base.OnDestroy();
		}

		protected void release_() {
			// A second call (cmdRelease followed by OnDestroy) finds these fields null and skips
			// them.
			if (requests_ != null) {
				for( int i = 0; i < (int)ResourceType.Num; i++ ) {
					requests_[ i ].UnloadAsset();
				}
				requests_ = null;
			}
			
			if( goResultLog_ != null ) {
				Destroy( goResultLog_ );
				resultLog_ = null;
			}
			
			if( goDefenseResultLog_ != null ) {
				Destroy( goDefenseResultLog_ );
				defenseResultLog_ = null;
			}
			
			if( pvpTab_ != null ) {
				Destroy( pvpTab_.gameObject );
				pvpTab_ = null;
			}
			
			if( cellList_ != null ) {
				cellList_.Clear();
				// After release the list is null, so cellList and the scroll methods are usable
				// only before release.
				cellList_ = null;
			}
			
			if( goScrollView_ != null ) {
				Destroy( goScrollView_ );
				scrollView_ = null;
				goScrollView_ = null;
			}
		}
		
		public void cmdTabChange() {
			switch( phase ) {
			case 0:
				// Tab 0 rebuilds the attack list and tab 1 the defense list; any other index
				// leaves the list as it was but still passes the index to ChangeTab.
				int tabNo = (int)args[0];
				switch (tabNo) {
				case 0:
					cmdScrollView();
					break;
				case 1:
					cmdDefenseScrollView();
					break;
				}
				
				pvpTab_.ChangeTab(tabNo);
				phase++;
				break;
			
			case 1:
				Done( null );
				break;
			}
		}
		
		public void cmdScrollView() {
			goResultLog_.SetActive(true);
			goDefenseResultLog_.SetActive(false);
			
			// Old cells are removed from the scroll view and the list is emptied, so indices
			// restart at 0 for the new rows.
			scrollView_.ClearCells( true );
			cellList_.Clear();
			
			SimUICell cell;
			int count = 0;
			foreach (var recordData in jsonPvPRecord_.attackRecord) {
				GameObject goCell = requests_ [(int)ResourceType.SimPVPResultLogCellAttack].prefab.InstantiateAsChild( scrollView_.scrollView.transform );
				cellList_.Add( goCell.GetComponent< SimUIPvPResultLogCell >() );
				cellList_[ count ].SetupAttack( recordData );
				// The window reads buttonNo back from a clicked cell to find its recordId in
				// cellList.
				cellList_[ count ].button.buttonNo = count;
				cell = cellList_[ count ].GetComponent< SimUICell >();
			    scrollView_.AddCell( cell );
				count++;
			}
			
			scrollView_.ResetPosition( true );
			// The anchor is set only after all cells are added and the position reset.
			scrollView_.SetAnchor( SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.PvPResultLog );
			
			// The list window passes this as the record type to the detail window, where 0 means
			// attack.
			tabType_ = 0;
		}
		
		public void cmdDefenseScrollView() {
			goResultLog_.SetActive(false);
			goDefenseResultLog_.SetActive(true);
			
			// Same rebuild as the attack list, but from defenseRecord with the defense cell prefab
			// and summary panel.
			scrollView_.ClearCells( true );
			cellList_.Clear();
			
			SimUICell cell;
			int count = 0;
			foreach (var recordData in jsonPvPRecord_.defenseRecord) {
				GameObject goCell = requests_ [(int)ResourceType.SimPVPResultLogCellDefense].prefab.InstantiateAsChild( scrollView_.scrollView.transform );
				cellList_.Add( goCell.GetComponent< SimUIPvPResultLogCell >() );
				cellList_[ count ].SetupDefense( recordData );
				cellList_[ count ].button.buttonNo = count;
				cell = cellList_[ count ].GetComponent< SimUICell >();
			    scrollView_.AddCell( cell );
				count++;
			}
			
			scrollView_.ResetPosition( true );
			scrollView_.SetAnchor( SysUIPanelManager.GetPanel(panelId).transform, SimUIScrollView.AnchorType.PvPResultLog );
			
			// Marks the defense tab; the detail window builds its view in defense mode for a type
			// of 1.
			tabType_ = 1;
		}
	}	// class SimPvPResultLogView
}	// namespace Simulation
