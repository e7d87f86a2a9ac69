/*
 * Builds the friend top menu: a scroll view of text cells, one per SimFriendTopCellType, plus a
 * friend title bar, from three prefabs loaded asynchronously. cmdCreate starts the loads in phase
 * 0 and instantiates once all of them finish. It anchors the scroll view in the next phase and
 * resets its position in the last. Each cell's type value serves as both its list index and its
 * button number, and SimFriendTopWindow uses that number to pick the next window.
 */
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;

namespace Simulation 
{
	public class SimFriendTopView : SimPanelView 
	{
		private enum ResourceType
		{
			ScrollView = 0,
			Cell,
			Title,

			Num
		}

		/// <summary>
		/// Entries must follow ResourceType order, since requests_ is indexed by the same values.
		/// </summary>
		private string[]	ResourceNames	= new string[ (int)ResourceType.Num ]
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellText.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Friend/SimFriendTitle.prefab"
		};
		private DRAROTEC.SysResourceRequest[]	requests_;


		private GameObject					goScrollView_;
		private SimUIScrollView				scrollView_;

		private List<SimUICellText>			cells_		= new List<SimUICellText>();
		public List<SimUICellText>			cells		{ get{ return cells_; } }
		/// <summary>
		/// This works because cells_ holds every type in enum order, hidden cells included.
		/// </summary>
		public SimUICellText				GetCell(SimFriendTopCellType type)	{ return cells[(int)type]; }

		private GameObject		goFriendTitle_;

		private SimUIFriendTitle		friendTitle_;
		public SimUIFriendTitle	frendTitle	{ get{ return friendTitle_; } }
		
		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0:
				requests_	= new DRAROTEC.SysResourceRequest[(int)ResourceType.Num];
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					requests_[i]	= DRAROTEC.SysResourceLoader.Load( ResourceNames[i], SysResourceLoadType.Async, false );
				}
				phase++;
				break;
			case 1:
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					if( !requests_[i].isDone ){ return; }
				}
				goScrollView_				= DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.ScrollView].prefab );
				scrollView_					= goScrollView_.GetComponent<SimUIScrollView>();
				scrollView_.autoCentering	= true;
				for( int i = 0; i < (int)SimFriendTopCellType.Num; ++i )
				{
					SimUICellText cell		= DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[(int)ResourceType.Cell].prefab ).GetComponent<SimUICellText>();
					// The label key is "friend_top_" followed by the lowercased type name.
					cell.labelText.text		= DRAROTEC.SysTextData.GetText( "friend_top_" + ((SimFriendTopCellType)i).ToString().ToLower() );
					cell.button.buttonNo	= i;
					// When location is hidden, the SuguFure cell is still created and stored but
					// left out of the scroll view, so indexes in cells_ stay equal to type values.
					if( SimSeqGetLocation.HideLocation() && i == (int)SimFriendTopCellType.SuguFure )
					{
						cell.gameObject.SetActive(false);
					}
					else
					{
						scrollView_.AddCell( cell );
					}
					cells_.Add( cell );
				}
				goFriendTitle_				= DRAROTEC.SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.TopLeft, requests_[(int)ResourceType.Title].prefab );
				friendTitle_				= goFriendTitle_.GetComponent<SimUIFriendTitle>();
				
				phase++;
				break;
			case 2:
				scrollView_.SetAnchor( DRAROTEC.SysUIPanelManager.GetPanel( panelId ).transform, SimUIScrollView.AnchorType.Normal );
				phase++;
				break;
			case 3: scrollView_.ResetPosition( true ); Done(); break;
			default: break;
			}
		}
		public override void cmdShow()
		{
			// Index 2 is whichever SimFriendTopCellType has value 2; that cell shows the pending
			// friend request count.
			cells_[2].batch	= SimParamManager.jsonHome.userParam.friendRequest;
			SelfCommand( base.cmdShow, args );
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
			// Hidden cells are destroyed too, since they live in cells_ but not in the scroll
			// view.
			foreach( var c in cells_ )
			{
				GameObject.Destroy( c.gameObject );
			}
			cells_.Clear();
			if( goScrollView_ != null )
			{
				GameObject.Destroy( goScrollView_ );
				goScrollView_ = null;
			}
			if( requests_ != null )
			{
				for( int i = 0; i < (int)ResourceType.Num; ++i )
				{
					requests_[i].UnloadAsset();
				}
				requests_	= null;
			}
			if( goFriendTitle_ != null )
			{
				GameObject.Destroy( goFriendTitle_ );
				goFriendTitle_	= null;
			}
		}
	}
}
