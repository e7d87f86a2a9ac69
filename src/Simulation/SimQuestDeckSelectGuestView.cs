/*
 * Builds a multiplayer guest's team-selection panel. cmdCreate starts asynchronous loads for every
 * prefab in ResourceNames, then waits until all are done. It then places the deck selector and the
 * button bar on the panel, plus the room-key menu when requested. The gear-bonus display follows
 * the room's quest base data. The button and deck properties read the placed components, so they
 * only work after creation has finished. Release and destroy remove the deck selector and the
 * button bar.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Team-selection panel of a guest joining a multiplayer room (built like
	/// SimQuestDeckSelectMultiView; the window sets the gear-bonus button from the room's quest).
	/// </summary>
	public class SimQuestDeckSelectGuestView : SimPanelView 
	{
		/// <summary>
		/// Each value indexes both ResourceNames and requests_, so the order here must match the
		/// path order. Num is the count and must stay last.
		/// </summary>
		enum ResourceType
		{
			QuestDeckSelect,
			CellQuestDeck,
			QuestButton,
			MenuSubRoomKey,
			Num,
		}
		string[]				ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestDeckSelectMulti.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimCellQuestDeckMulti.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestButtonUrlInvite.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimMenuSubRoomKey.prefab",
		};

		/// <summary>
		/// Filled in phase 0, one request per ResourceType.
		/// </summary>
		SysResourceRequest[]		requests_			= null;
		SimUIQuestDeckSelect		questDeckSelect_	= null;
		SimUIQuestButtonUrlInvite	questButton_		= null;
		SimUIQuestMenuRoomKey		roomKey_			= null;
		bool						useRoomKey_			= false;
		SimJsonQuestRoomData		roomInfo_;

		public SimQuestDeckSelectGuestView( bool useRoomKey, SimJsonQuestRoomData roomInfo )
		{
			useRoomKey_		= useRoomKey;
			roomInfo_		= roomInfo;
		}

		/// <summary>
		/// These accessors dereference the components placed in cmdCreate, so they throw until
		/// creation completes or after release_.
		/// </summary>
		public SimUIButton						buttonOK				{ get{ return questButton_.buttonOK;			} }
		public SimUIButton						buttonGearBonus			{ get{ return questButton_.buttonGearBonus;		} }
		public SimUIQuestDeckSelect				questDeckSelect			{ get{ return questDeckSelect_;		} }
		public int								deckId					{ get{ return questDeckSelect_.deckId;	} }
		public void								SetupQuestLimitation( SimJsonQuestQualifyData jsonData )	{ questDeckSelect_.SetupQuestLimitation( jsonData );	}

		public override void cmdCreate()
		{
			switch ( phase )
			{
				case 0 : // 初めて
					// All loads start together. Phase 1 then waits for them as a group.
					requests_	= new SysResourceRequest[ (int)ResourceType.Num ];
					for ( int i=0; i < (int)ResourceType.Num; ++i )
					{
						requests_[ i ] = SysResourceLoader.Load( ResourceNames[ i ], SysResourceLoadType.Async, false );
					}
					++phase;
					break;

				case 1 :	// リソース待ち
					for ( int i=0; i < (int)ResourceType.Num; ++i )
					{
						// Returning keeps the phase at 1, so the check repeats on the next call
						// until every request is done.
						if ( requests_[ i ].isDone == false ) return;
					}

					// 雛形クエスト管理
					questDeckSelect_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale, requests_[ (int)ResourceType.QuestDeckSelect ].prefab ).GetComponent< SimUIQuestDeckSelect >();
					questDeckSelect_.transform.SetLocalPositionY( -30f );
					SimJsonQuestBaseData questBaseData	= SimBaseDataUtil.GetQuestBaseData( roomInfo_.questId );
					// The bonus is shown only when the quest base data is found and does not set
					// noGearBonus. A missing quest hides it.
					questDeckSelect_.showGearCategoryBonus	= ( questBaseData != null && !questBaseData.noGearBonus );

					// The deck selector receives only the cell prefab here. The other two
					// arguments are null.
					questDeckSelect_.Setup( requests_[ (int)ResourceType.CellQuestDeck ].prefab, null, null);

					// 雛形ボタン管理
					questButton_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale, requests_[ (int)ResourceType.QuestButton ].prefab ).GetComponent< SimUIQuestButtonUrlInvite >();
					questButton_.transform.SetLocalPositionY( -30f );

					if ( useRoomKey_ )
					{
						// The room-key menu is anchored top right and is created only when the
						// constructor flag asked for it.
						roomKey_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.TopRight, requests_[ (int)ResourceType.MenuSubRoomKey ].prefab ).GetComponent< SimUIQuestMenuRoomKey >();
					}
					Done();
					break;
			}
		}

		public override void	cmdRelease()
		{
			release_();
			Done();
		}

		protected override void OnDestroy()
		{
			release_();
			base.OnDestroy();
		}

		/// <summary>
		/// Each field is nulled after Destroy, so cmdRelease followed by OnDestroy does no double
		/// destroy.
		/// </summary>
		protected void	release_()
		{
			if ( questDeckSelect_ != null )
			{
				Destroy( questDeckSelect_.gameObject );
				questDeckSelect_ = null;
			}
			if ( questButton_ != null )
			{
				Destroy( questButton_.gameObject );
				questButton_ = null;
			}
		}
	}
}
