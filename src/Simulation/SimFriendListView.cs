/*
 * Loads four prefabs asynchronously, creates a centred scroll view and, when asked, a reload
 * button, then fills the scroll view with friend cells. Windows call cmdCreate once and may call
 * cmdCreateCell again with a new array to rebuild every cell. The title is created lazily on first
 * access to friendTitle and needs the loaded prefabs. release_ undoes all of this from either
 * cmdRelease or OnDestroy, and its null checks make a second call do nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimFriendListView : SimPanelView
	{
		SysResourceRequest[] requests_;
		GameObject goScrollView_;
		GameObject goFriendTitle_;
		/// <summary>
		/// Order must match ResourceType, because requests_ is indexed by the enum value.
		/// </summary>
		string[] ResourceNames = new string[] {
			"Assets/Sim Assets/Interfaces/Prefabs/Common/SimUIScrollView.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Cell/SimCellFriend.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Friend/SimFriendTitle.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimMenuSubReload.prefab" };
		private List< SimUICellFriend > cellFriends_ = new List< SimUICellFriend >();
		/// <summary>
		/// Upper bound on cell objects created, however long the player array is.
		/// </summary>
		private int NUM_CELLS = 5;

		SimUIScrollView scrollView_;
		SimJsonPlayerData[] playerDatas_;
		SimUICellFriend.CellType cellType_;
		SimUIFriendTitle friendTitle_;
		bool showMessage_;
		SimUIEmptyMessage emptyMessage_;
		bool hasReload_;
		SimUIButton buttonReload_;

		public List< SimUICellFriend >
			cellFriends
		{
			get{ return cellFriends_; }
		}

		public SimUIButton
			buttonReload
		{
			get { return buttonReload_; }
		}

		public SimUIFriendTitle
			friendTitle
		{
			get
			{
				// Requires requests_ to be loaded, so it is only valid after cmdCreate's load
				// phase and before release_.
				if( friendTitle_ == null )
				{
					goFriendTitle_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.TopLeft, requests_[ ( int )ResourceType.Title ].prefab );
					friendTitle_ = goFriendTitle_.GetComponent< SimUIFriendTitle >();
				}
				return friendTitle_;
			}
		}

		public void
			addMessage( SimEmptyMessageType messageType )
		{
			// Adds at most one message; repeat calls do nothing until cmdCreateCell or release_
			// clears it.
			if( emptyMessage_ == null )
				emptyMessage_ = SimUIEmptyMessage.AddMessage( scrollView_, messageType );
		}

		enum ResourceType
		{
			ScrollView,
			Cell,
			Title,
			ButtonReload,
			/// <summary>
			/// Num is the count, used to size requests_ and bound the load and unload loops.
			/// </summary>
			Num
		}

		public override void
			cmdCreate()
		{
			switch( phase )
			{
				case 0:
					playerDatas_ = ( SimJsonPlayerData[] )args[ 0 ];
					cellType_ = ( SimUICellFriend.CellType )( int )args[ 1 ];
					// Optional trailing args default to false; e.g. (players, Request, true) gives
					// showMessage true and hasReload false.
					showMessage_ = args.Length >= 3 ? ( bool )args[ 2 ] : false;
					hasReload_ = args.Length >= 4 ? ( bool )args[ 3 ] : false;

					requests_ = new SysResourceRequest[ ( int )ResourceType.Num ];

					for( int i = 0; i < ( int )ResourceType.Num; ++i )
						requests_[ i ] = SysResourceLoader.Load( ResourceNames[ i ] );

					++phase;
					break;

				case 1:
					for( int i = 0; i < ( int )ResourceType.Num; ++i )
					{
						// Returns while any load is pending; the command re-enters phase 1 until
						// all four are done.
						if( requests_[ i ].isDone == false )
							return;
					}

					// The reload prefab is always loaded but only instantiated when the fourth
					// argument was true.
					if( hasReload_ == true )
					{
						var goReload = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.TopRight, requests_[ ( int )ResourceType.ButtonReload ].prefab );
						buttonReload_ = goReload.GetComponent< SimUIButton >();
					}

					goScrollView_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[ ( int )ResourceType.ScrollView ].prefab );
					scrollView_ = goScrollView_.GetComponent< SimUIScrollView >();

					SelfCommand( cmdCreateCell, playerDatas_, cellType_, showMessage_ );
					++phase;
					break;

				case 2:
					Done();
					break;
			}
		}

		public void
			cmdCreateCell()
		{
			switch( phase )
			{
				case 0:
					scrollView_.ClearCells();
					cellFriends_.Clear();

					playerDatas_ = ( SimJsonPlayerData[] )args[ 0 ];
					cellType_ = ( SimUICellFriend.CellType )( int )args[ 1 ];
					showMessage_ = args.Length >= 3 ? ( bool )args[ 2 ] : false;

					// The scroll view gets the full count, but only min(5, count) cells are made;
					// e.g. 12 players give 5 cells, 3 give 3, 0 give none.
					scrollView_.WrapCell( true, playerDatas_.Length );

					var cellNum = System.Math.Min( NUM_CELLS, playerDatas_.Length );
					for( int i = 0; i < cellNum; ++i )
					{
						var cell = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.Center, requests_[ ( int )ResourceType.Cell ].prefab ).GetComponent< SimUICellFriend >();

						scrollView_.AddCell( cell );
						cellFriends_.Add( cell );

						cell.showMessage = showMessage_;

						cell.Setup( playerDatas_, i, i, cellType_ );

						if( cellType_ == SimUICellFriend.CellType.Request )
						{
							// Request lists show the Confirm button, which the guild window wires
							// to its friend offer.
							cell.FriendButton( SimFriendOfferedButton.Confirm );
						}
					}
					// The empty message is removed only when at least one cell exists; with zero
					// cells it stays.
					if( cellNum > 0 && emptyMessage_ != null )
					{
						SimUIEmptyMessage.RemoveMessage( scrollView_, emptyMessage_ );
						emptyMessage_ = null;
					}
					scrollView_.SetAnchor( SysUIPanelManager.GetPanel( panelId ).transform, SimUIScrollView.AnchorType.Normal );
					scrollView_.ResetPosition();
					Done();
					break;
			}
		}

		public override void
			cmdRelease()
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
			// Only the list is cleared here; the cell objects are not destroyed directly in this
			// method.
			cellFriends_.Clear();
			if( emptyMessage_ != null )
			{
				SimUIEmptyMessage.RemoveMessage( scrollView_, emptyMessage_ );
				emptyMessage_ = null;
			}
			if( goScrollView_ != null )
			{
				UnityEngine.Object.Destroy( goScrollView_ );
				goScrollView_ = null;
				scrollView_ = null;
			}

			if( requests_ != null )
			{
				// Every request is unloaded, then the array is nulled so a second release skips
				// this.
				for( int i = 0; i < ( int )ResourceType.Num; ++i )
					requests_[ i ].UnloadAsset();
				requests_ = null;
			}

			if( goFriendTitle_ != null )
			{
				UnityEngine.Object.Destroy( goFriendTitle_ );
				goFriendTitle_ = null;
			}

			if( buttonReload_ != null )
			{
				UnityEngine.Object.Destroy( buttonReload_.gameObject );
				buttonReload_ = null;
			}
		}
	}
}
