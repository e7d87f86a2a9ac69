/*
 * Builds the deck selection panel for a multiplayer quest. cmdCreate starts five asynchronous
 * prefab loads in phase 0, and in phase 1, once all are done, it instantiates the deck selector,
 * the quest button panel, an optional room-key menu and an NPC AI-type button. The public
 * properties forward to those instances, so they are usable only after cmdCreate finishes.
 * release_ destroys the instances and saves the requirement check state, and both cmdRelease and
 * OnDestroy call it.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimQuestDeckSelectMultiView : SimPanelView 
	{
		/// <summary>
		/// The order must match ResourceNames; Num is the number of prefabs and the size of
		/// requests_.
		/// </summary>
		enum ResourceType
		{
			QuestDeckSelect,
			CellQuestDeck,
			QuestButton,
			MenuSubRoomKey,
			NpcActionSelect,
			Num,
		}
		string[]				ResourceNames =
		{
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestDeckSelectMulti.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimCellQuestDeckMulti.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimQuestButtonUrlInvite.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Quest/SimMenuSubRoomKey.prefab",
			"Assets/Sim Assets/Interfaces/Prefabs/Equip/Other/SimNpcActionSelect.prefab",
		};

		SysResourceRequest[]	requests_				= null;
		SimUIQuestDeckSelect	questDeckSelect_		= null;
		SimUIQuestButtonUrlInvite	questButton_		= null;
		SimUIQuestMenuRoomKey	roomKey_				= null;
		bool					useRoomKey_				= false;
		SimUIButton				buttonAiType_			= null;
		SimJsonQuestData		questData_;
		
		public SimQuestDeckSelectMultiView( bool useRoomKey, SimJsonQuestData questData )
		{
			useRoomKey_		= useRoomKey;
			questData_      = questData;
		}
		
		public SimUIQuestMenuRoomKey			roomKey					{ get{ return roomKey_;				} }
		public SimUIButton						buttonOK				{ get{ return questButton_.buttonOK;			} }
		public SimUIButton						buttonInvite			{ get{ return questButton_.buttonInvite;		} }
		public SimUIButton						buttonRequirement		{ get{ return questButton_.buttonRequirement;	} }
		public SimUIButton						buttonRequirementCheck	{ get{ return questButton_.buttonRequirementCheck;	} }
		public SimUIButton						buttonGearBonus			{ get{ return questButton_.buttonGearBonus;		} }
		public bool								requireCheck			{ get{ return questButton_.requireCheck;		} set{ questButton_.requireCheck = value;		} }
		public SimUIQuestDeckSelect				questDeckSelect			{ get{ return questDeckSelect_;		} }
		public int								deckId					{ get{ return questDeckSelect_.deckId;	} }
		public void								SetupQuestLimitation( SimJsonQuestQualifyData jsonData )	{ questDeckSelect_.SetupQuestLimitation( jsonData );	}		
		public SimUIButton						buttonAiType			{ get{ return buttonAiType_;			} }


		public override void cmdCreate()
		{
			switch ( phase )
			{
				case 0 : // 初めて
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
						// Returns with phase unchanged until every load is done, so nothing is
						// instantiated before all the prefabs are available.
						if ( requests_[ i ].isDone == false ) return;
					}

					// 雛形クエスト管理
					questDeckSelect_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale, requests_[ (int)ResourceType.QuestDeckSelect ].prefab ).GetComponent< SimUIQuestDeckSelect >();
					questDeckSelect_.transform.SetLocalPositionY( -30f );
					SimJsonQuestBaseData questBaseData	= SimBaseDataUtil.GetBaseData( questData_ );
					// The bonus is shown only when the quest's base data exists and does not set
					// noGearBonus.
					questDeckSelect_.showGearCategoryBonus	= ( questBaseData != null && !questBaseData.noGearBonus );

					questDeckSelect_.Setup( requests_[ (int)ResourceType.CellQuestDeck ].prefab, null, null);
					
					// 雛形ボタン管理
					questButton_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale, requests_[ (int)ResourceType.QuestButton ].prefab ).GetComponent< SimUIQuestButtonUrlInvite >();
					questButton_.transform.SetLocalPositionY( -30f );
					// This view hides and disables the bonus button on the button panel.
					questButton_.buttonGearBonus.isEnable 		= false;
					questButton_.buttonGearBonus.isDisplay 		= false;
					
					if ( useRoomKey_ )
					{
						roomKey_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.TopRight, requests_[ (int)ResourceType.MenuSubRoomKey ].prefab ).GetComponent< SimUIQuestMenuRoomKey >();
					}
					
					buttonAiType_ = SysUIPanelManager.Instantiate2d( panelId, SysUIAnchorType.CenterScale, requests_[ (int)ResourceType.NpcActionSelect ].prefab ).GetComponent< SimUIButton >();


					// The saved requirement check state is restored into the new button panel.
					requireCheck = SimQuestRequirement.check;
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
		protected void	release_()
		{
			// The null checks make a second call, such as from OnDestroy after cmdRelease, do
			// nothing.
			if ( questDeckSelect_ != null )
			{
				Destroy( questDeckSelect_.gameObject );
				questDeckSelect_ = null;
			}
			if ( questButton_ != null )
			{
				// requireCheck reads from questButton_, so it is saved before the panel is
				// destroyed.
				SimQuestRequirement.check = requireCheck;
				SimQuestRequirement.Save();
				Destroy( questButton_.gameObject );
				questButton_ = null;
			}
			
			if ( buttonAiType_ != null )
			{
				Destroy( buttonAiType_.gameObject );
				buttonAiType_ = null;
			}
		}
	}
}
