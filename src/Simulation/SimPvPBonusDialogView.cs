/*
 * Loads the bonus window and bonus cell prefabs asynchronously, builds the dialog once both loads
 * finish, and fills its scroll view with one cell per bonus entry for the chosen tab. cmdCreate
 * handles one phase per call: phase 0 starts the loads, phase 1 waits for them and instantiates
 * the window, phase 2 builds the hunter list and selects tab 0, and phase 3 finishes. The owning
 * window must assign jsonPvPBonusHunter and jsonPvPBonusMonster before phase 2 runs. cmdTabChange
 * rebuilds the list from the hunter array for tab 0 or the monster array for tab 1. release_
 * unloads the requests and destroys the dialog, and both cmdRelease and OnDestroy call it.
 */
using UnityEngine;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimPvPBonusDialogView : SimPanelView
	{
		private enum ResourceType
		{
			SimGvgBonusWindow		= 0,
			SimGvgBonusCell			= 1,
			
			Num
		}
		
		/// <summary>
		/// Indexed by ResourceType, so the order of these paths must match the enum values.
		/// </summary>
		private string[] ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/RewardDialog/SimGvgBonusWindow.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Guild/RewardDialog/SimGvgBonusCell.prefab",
		};
		
		/// <summary>
		/// Holds one request per ResourceType entry and is set back to null by release_.
		/// </summary>
		private SysResourceRequest[] requests_; // リクエスト
		
		
		
		private GameObject goBonusDialog_;
		private SimUIGvgBonusDialogWindow bonusDialog_;
		private SimUIScrollView scrollView_;
		
		private SimJsonPvPBonusData[] jsonPvPBonusHunter_;
		private SimJsonPvPBonusData[] jsonPvPBonusMonster_;
		
		/// <summary>
		/// Holds the cells currently shown, in the same order as the source bonus array.
		/// </summary>
		private List < SimUIGvgBonusCell > cellList_ = new List< SimUIGvgBonusCell > ();
		
		public SimUIGvgBonusDialogWindow bonusDialog { get { return bonusDialog_; } }
		public SimJsonPvPBonusData[] jsonPvPBonusHunter{ get{ return jsonPvPBonusHunter_; } set{ jsonPvPBonusHunter_ = value; }}
		public SimJsonPvPBonusData[] jsonPvPBonusMonster{ get{ return jsonPvPBonusMonster_; } set{ jsonPvPBonusMonster_ = value; }}
		
		
		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0:
				requests_	=	new SysResourceRequest[(int)ResourceType.Num];
				for( int i=0; i<(int)ResourceType.Num; i++)
				{
					requests_[i]	=	SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async, false);
				}
				
				phase++;
				break;
				
			case 1:
				for( int i=0; i<(int)ResourceType.Num; i++)
				{
					// While any load is pending, the method returns without advancing phase, so
					// this check runs again on the next call.
					if( requests_[i].isDone == false )
					{
						return;
					}
				}
				
				
				goBonusDialog_ 			=	SysUIPanelManager.Instantiate2d(SysUIPanelId.Dialog, SysUIAnchorType.CenterScale, requests_[(int)ResourceType.SimGvgBonusWindow].prefab );
				bonusDialog_			=	goBonusDialog_.GetComponent<SimUIGvgBonusDialogWindow>();
				bonusDialog_.Setup();
				
				scrollView_ 			=	bonusDialog_.scrollView;
				scrollView_.overrideBounds = true;
				scrollView_.gameObject.layer = LayerMask.NameToLayer("Dialog");
				scrollView_.scrollView.gameObject.layer = LayerMask.NameToLayer("Dialog");
				phase++;
				break;
				
				
			case 2:
				cmdScrollView();
				// Selects tab 0 so the tab state matches the hunter list that cmdScrollView has
				// just built.
				bonusDialog_.ChangeTab(0);
				phase++;
				break;
				
			case 3:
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
			
			// The null checks let release_ run twice, once from cmdRelease and again from
			// OnDestroy, without unloading the requests a second time.
			if( requests_ != null )
			{
				for( int i=0; i<(int)ResourceType.Num; i++ )
				{
					requests_[i].UnloadAsset();
				}
				requests_	=	null;
			}
			if( goBonusDialog_ != null )
			{
				GameObject.Destroy( goBonusDialog_ );
				bonusDialog_		= null;
			}
			
			// Only the list is emptied here; the cell objects are children of the scroll view
			// inside the dialog, so destroying the dialog removes them.
			if( cellList_ != null )
			{
				cellList_.Clear();
				cellList_ = null;
			}
		}
		
		public void cmdTabChange()
		{
			int pressButtonNo = 0;
			switch( phase )
			{
			case 0:
				// args[0] is the pressed tab index. Any value other than 0 or 1 rebuilds no list,
				// but it is still passed to ChangeTab.
				pressButtonNo = (int)args[0];
				
				switch( pressButtonNo )
				{
				case 0:
					cmdScrollView();
					break;
				case 1:
					cmdPersonScrollView();
					break;
				}
				
				bonusDialog_.ChangeTab( pressButtonNo );
				
				phase++;
				break;
			case 1:
				Done();
				break;
				
			}
		}
		
		
		
		//-------------------------------------------------
		// スクロールビュー
		//-------------------------------------------------
		public void cmdScrollView()
		{
			// Old cells are removed before new ones are added, so each cell's index in cellList_
			// matches its buttonNo and its position in the bonus array. For example, three entries
			// produce cells 0, 1 and 2.
			scrollView_.ClearCells(true);
			cellList_.Clear();
			SimUICell cell;
			
			
			int i = 0;
			// The array must be assigned before this runs, because a null array throws in the
			// foreach.
			foreach( var bonustData in jsonPvPBonusHunter_ )
			{
				cellList_.Add( requests_[(int)ResourceType.SimGvgBonusCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform ).GetComponent<SimUIGvgBonusCell>() );
				cellList_[ i ].SetupPvP( bonustData );
				cellList_[ i ].button.buttonNo = i;
				cell	= cellList_[ i ].GetComponent<SimUICell>();
				scrollView_.AddCell(cell);
				i++;
			}
			// The position is reset and the anchor reapplied after all cells are added, so the new
			// content is measured against the dialog's scroll root.
			scrollView_.ResetPosition( true );
			scrollView_.SetAnchor( bonusDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal );
		}
		/// <summary>
		/// Builds the list the same way as cmdScrollView, but from the monster bonus array.
		/// </summary>
		public void cmdPersonScrollView()
		{
			scrollView_.ClearCells(true);
			cellList_.Clear();
			SimUICell cell;
			
			
			int i = 0;
			foreach( var bonustData in jsonPvPBonusMonster_ )
			{
				cellList_.Add( requests_[(int)ResourceType.SimGvgBonusCell].prefab.InstantiateAsChild(scrollView_.scrollView.transform ).GetComponent<SimUIGvgBonusCell>() );
				cellList_[ i ].SetupPvP( bonustData );
				cellList_[ i ].button.buttonNo = i;
				cell	= cellList_[ i ].GetComponent<SimUICell>();
				scrollView_.AddCell(cell);
				i++;
			}
			scrollView_.ResetPosition( true );
			scrollView_.SetAnchor( bonusDialog_.scrollRoot, SimUIScrollView.AnchorType.Normal );
		}
		
		/// <summary>
		/// Reapplies the reset and the anchoring without rebuilding any cells. The window calls it
		/// each time it starts accepting input.
		/// </summary>
		public void ResetScroll()
		{
			scrollView_.ResetPosition(true);
			scrollView_.SetAnchor(bonusDialog_.scrollRoot,SimUIScrollView.AnchorType.Normal);
		}
	}
}
