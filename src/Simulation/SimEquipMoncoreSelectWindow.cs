/*
 * Drives a window where the player picks an owned gear to fill one moncore slot of a given hunter
 * in a given deck. The constructor records deck, hunter, slot number and starting type tab.
 * OnInitialize builds the gear list view, and starts an equipment fetch only when
 * SimParamManager.jsonEquipDatas is still null. cmdCreate waits for that fetch and the view, then
 * sorts the list and applies tutorial or quest-lock icon rules. cmdInput hooks the view's buttons,
 * polls for a result, and hands off to a sort dialog sequence when one is opened. Tapping an icon
 * writes the gear into the hunter's matching moncore array in SimParamManager.jsonDeckDatas and
 * closes with a Back result.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// モンコア装着対象選択ウィンドウ
	/// </summary>
	public class SimEquipMoncoreSelectWindow : SimWindowBase
	{
		private const int DEPTH_BACK = -100;

		private SimEquipGearSelectViewFast				view_;
		private SimWindowInputResult					inputResult_ = null;

		private SimSeqSortDialog						sortDialog_ = null;
		private SimSortInfo								sortInfo_ = null;

		private int										selectedTab_ = 0;
		private SimJsonGearData							equipGearData_;


		private SimSeqHttpRequestGetEquipData			equipData_ = null;
		private int										deckId_ = 0;
		private int										hunterId_ = 0;
		private int										moncoreNo_ = 0;
		private SimJsonQuestData						questData_ = null;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimEquipMoncoreSelectWindow( int type, int deckId, int hunterId, int moncoreNo = 0, SimJsonQuestData questData = null )
		{
			selectedTab_	= type;
			deckId_		= deckId;
			hunterId_		= hunterId;
			questData_		= questData;
			moncoreNo_		= moncoreNo;
			
			// Type codes used by this window are 110 for weapon, 101 for helmet, 102 for armor and
			// 103 for gauntlet; any other value leaves equipGearData_ unset.
			switch( selectedTab_ )
			{
				case 110	: 
					equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon;	
					break;
					
				case 101	: 
					equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet; 
					break;
					
				case 102		: 
					equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor;	
					break;
					
				case 103	: 
					equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet;
					break;
			}
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			// Restores the saved sort settings for the gear select screen, then forces the tab to
			// the type passed to the constructor so the list opens on that gear kind.
			sortInfo_ = SimSortMemorize.Load( SimSortOccasion.EquipGearSelect );
			sortInfo_.selectedTab = selectedTab_;
			
			menuTitle = SysTextData.GetText( "equip_gear_select" );

			// Equipment data is fetched once and cached in SimParamManager; when it is already
			// present no request is made and cmdCreate phase 0 passes straight through.
			if( SimParamManager.jsonEquipDatas == null )
			{
				equipData_ = new SimSeqHttpRequestGetEquipData();
			}

			view_ = new SimEquipGearSelectViewFast( SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_], deckId_, SimEquipGearSelectViewParam.Moncore );

			return view_;
		}

		/// <summary>
		/// コマンド：生成
		/// </summary>
		public override void cmdCreate()
		{
			switch( phase )
			{
				case 0:
					// Phase 0 is re-entered until the request reports isDone; the result is then
					// cached globally and equipData_ cleared.
					if( equipData_ != null )
					{
						if( !equipData_.request.isDone )
						{
							return;	
						}
						SimParamManager.jsonEquipDatas = equipData_.jsonResult;
						equipData_ = null;
					}
					++phase;
					break;

				case 1:
					// Phase 1 runs the view's own creation sequence, and the window resumes at
					// phase 2 once it finishes.
					WaitCommand( view_, view_.cmdCreate );
					++phase;
					break;

				case 2:
					/* チュートリアル中は、狩技副効果付き武器のみ出すようにする */
					if( SimParamManager.jsonLoginData.nextTutorialId == 8 )
					{
						// Tutorial step 8 keeps only the tutorial gear selectable, and a quest
						// adds a hook that marks quest-locked gear; both hooks are attached before
						// view_.Sort below runs.
						view_.onSetupIcon += onSetupIconTutorial_;
					}

					if( questData_ != null )
					{
						view_.onSetupIcon += onSetupIconLock;
					}

					// Sorting with the gear array and sortInfo_ fills the gallery; OnPressTab,
					// onSortInfoChange_ and cmdShow repeat this call with the same arguments to
					// rebuild the list.
					view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_, false );
				
					if( SimParamManager.jsonLoginData.nextTutorialId == 8 )
					{
						// During the tutorial the sort button is disabled and tabs 2 to 4, which
						// OnPressTab maps to helmet, armor and gauntlet, are darkened.
						view_.buttonSort.button.isEnable = false;

						// checkGearNo gives the tutorial gear's index in jsonEquipDatas.gear,
						// which is passed to FindIcon; if no icon comes back, no arrow is shown.
						SimUICommonIcon icon = view_.iconGallery.FindIcon( checkGearNo(SimParamManager.jsonEquipDatas.tutorialGearUniqueId) );
						if( icon != null )
						{
							Transform t = icon.transform;
							// The arrow keeps the icon's x and sits 240 units below its local y;
							// an icon at y = 100 gives an arrow at y = -140.
							Vector2 addPos = new Vector2( t.localPosition.x, -240.0f+t.localPosition.y );
							WaitCommand( SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreate, SysUIAnchorType.Top, addPos );
						}

						view_.tabGear.tabButton[2].Setup( SimEquipTabType.Dark );
						view_.tabGear.tabButton[3].Setup( SimEquipTabType.Dark );
						view_.tabGear.tabButton[4].Setup( SimEquipTabType.Dark );
					}
					Done();
					break;
			}
		}

		/// <summary>
		/// Linear search for the index of the gear with the given uniqueId; it returns 0 when none
		/// matches, the same value as a match at the first element.
		/// </summary>
		private int	checkGearNo( long uniqueId )
		{
			for( int i = 0; i < SimParamManager.jsonEquipDatas.gear.Length; ++i )
			{
				if( SimParamManager.jsonEquipDatas.gear[i].uniqueId == uniqueId )
				{
					return i;
				}
			}
			return	0;
		}

		/// <summary>
		/// コマンド：入力待ち
		/// </summary>
		public override void cmdInput()
		{
			switch( phase )
			{
				case 0:
					phase = 0;

					// Phase 0 prepares a fresh wait by dropping any earlier result and sort
					// dialog, so values from a previous pass are not reused.
					inputResult_	= null;
					sortDialog_		= null;

					// 6重スクロール対策
					view_.iconGallery.simScrollView.scrollView.panel.depth = SysUIPanelManager.GetPanel( view_.panelId ).panel.depth;

					// Callbacks are added here and removed on every exit from input, so each pass
					// through phase 0 must be matched by one removeCallback_ or handlers would
					// fire twice.
					addCallback_();

					// 多重タップ対策のため早期にボタンを無効化する　この処理は各Inputの一番最初に書く
					SimUIManager.BeginAcceptButtonPress();

					++phase;
					break;

				case 1:
					// A non-null sortDialog_ means the sort button was pressed. Input hooks and
					// button acceptance are released before the dialog runs, and the phase goes to
					// 100 then 101 so the next call reads the dialog's result.
					if( sortDialog_ != null )
					{
						phase = 100;
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						WaitSequence( sortDialog_ );
						++phase;
						return;
					}

					// sortDialog_ are no here.

					if( inputResult_ == null )
					{
						// A result from an icon tap or long tap is already in inputResult_.
						// Otherwise the shared SimUIManager.inputResult is polled, and the method
						// returns to be called again while both are null.
						inputResult_ = SimUIManager.inputResult;
						
						if( inputResult_ == null )
						{
							return;
						}
					}

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done( inputResult_ );
					break;
				
				case 100:
					// Phase 100 performs the same hand-off to the sort dialog as the sort branch
					// of phase 1.
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitSequence( sortDialog_ );
					++phase;
					break;

				case 101:
					// The sort dialog's result is taken from lastRequest; a window result ends
					// this window with it, while null means the dialog simply closed.
					inputResult_ = lastRequest.result as SimWindowInputResult;

					DestroySortDialog();
					if( inputResult_ != null )
					{
						Done( inputResult_ );
					}
					else
					{
						// Resetting to phase 0 and calling cmdInput at once re-attaches the
						// callbacks and restarts the wait within the same call.
						phase = 0;
						cmdInput();
					}
					break;
			}
		}

		/// <summary>
		/// コマンド：演出開始
		/// </summary>
		public override void cmdShow()
		{
			// args[0] must be a SimWindowChangeType, and it is also forwarded to the base show
			// command. On Back the list is sorted again, so it reflects changes made while another
			// window was on top.
			SimWindowChangeType changeType = (SimWindowChangeType)args[0];
			if( changeType == SimWindowChangeType.Back )
			{
				view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_, false );
			}
			
			SimUIManager.ticker.Setup( 10033 );
			SelfCommand( base.cmdShow, args[0] );
			Done();
		}

		/// <summary>
		/// コマンド：解放
		/// (createで作成した物はここで破棄する)
		/// </summary>
		public override void cmdRelease()
		{
			SimSeqHttpRequestGearIsNewOff httpIsNewOff = null;
			bool existsIsNew = false;

			// Every gear's isNew flag is cleared locally. A single isNew-off request is sent only
			// when at least one flag was set, and the window waits for it before finishing.
			foreach( SimJsonGearData jsonGear in SimParamManager.jsonEquipDatas.gear )
			{
				if( jsonGear.isNew == true )
				{
					existsIsNew = true;
					jsonGear.isNew = false;
				}
			}

			if( existsIsNew == true )
			{
				httpIsNewOff = new SimSeqHttpRequestGearIsNewOff();
			}

			if( httpIsNewOff != null )
			{
				WaitSequence( httpIsNewOff );
			}
			
			DestroySortDialog();
			Done();
		}

		/// <summary>
		/// Hooks the sort button, icon tap, icon long tap and every tab button; removeCallback_
		/// must unhook exactly the same set.
		/// </summary>
		private void addCallback_()
		{
			view_.buttonSort			.button				.onPressOn			+= OnPressSortButton;
			view_.iconGallery								.onClickWithoutDim	+= OnPressIcon;
			view_.iconGallery								.onLongTap			+= OnLongPressIcon;
			
			foreach( SimUIEquipTabIcon tab in view_.tabGear.tabButton )
			{
				tab				.button.onPressOn += OnPressTab;
			}
		}

		private void removeCallback_()
		{
			view_.buttonSort			.button				.onPressOn			-= OnPressSortButton;
			view_.iconGallery								.onClickWithoutDim	-= OnPressIcon;
			view_.iconGallery								.onLongTap			-= OnLongPressIcon;
			
			foreach( SimUIEquipTabIcon tab in view_.tabGear.tabButton )
			{
				tab				.button.onPressOn -= OnPressTab;
			}
		}

		private void OnPressIcon( int buttonNo )
		{
			// buttonNo is used as an index into jsonEquipDatas.gear, and taps out of range are
			// ignored.
			if( SimParamManager.jsonEquipDatas.gear.Length <= buttonNo )
			{
				return;
			}
			
			if( view_.iconGallery == null )
			{	// Icon処理中に画面遷移するとGalleryは破棄済みの為
				return;
			}

			//jsonGearBaseDataを求める
			SimJsonGearBaseData jsonGearBaseData = SimBaseDataUtil.GetBaseData( SimParamManager.jsonEquipDatas.gear[ buttonNo ] );
			if( jsonGearBaseData == null )
			{
				return;
			}
			
			// Types 110 and above go to the weapon moncore array, and 101, 102 and 103 go to
			// helmet, armor and gauntlet. Any other type still closes the window below without
			// assigning anything.
			if( jsonGearBaseData.type >= 110 )
			{
				// Each array is grown to moncoreNo_ + 1 when it is too short, so the slot index is
				// valid; with moncoreNo_ = 2 and length 1 it becomes length 3, and the new slot 1
				// stays null.
				if( SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].moncoreWeapon.Length <= moncoreNo_ )
				{
					System.Array.Resize( ref SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].moncoreWeapon, moncoreNo_ + 1 );
				}
				SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].moncoreWeapon[moncoreNo_] = SimParamManager.jsonEquipDatas.gear[ buttonNo ];
			}
			else if( jsonGearBaseData.type == 101 )
			{
				if( SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].moncoreHelmet.Length <= moncoreNo_ )
				{
					System.Array.Resize( ref SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].moncoreHelmet, moncoreNo_ + 1 );
				}
				SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].moncoreHelmet[moncoreNo_] = SimParamManager.jsonEquipDatas.gear[ buttonNo ];
			}
			else if( jsonGearBaseData.type == 102 )
			{
				if( SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].moncoreArmor.Length <= moncoreNo_ )
				{
					System.Array.Resize( ref SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].moncoreArmor, moncoreNo_ + 1 );
				}
				SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].moncoreArmor[moncoreNo_] = SimParamManager.jsonEquipDatas.gear[ buttonNo ];
			}
			else if( jsonGearBaseData.type == 103 )
			{
				if( SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].moncoreGauntlet.Length <= moncoreNo_ )
				{
					System.Array.Resize( ref SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].moncoreGauntlet, moncoreNo_ + 1 );
				}
				SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].moncoreGauntlet[moncoreNo_] = SimParamManager.jsonEquipDatas.gear[ buttonNo ];
			}
			
			// Setting inputResult_ lets cmdInput phase 1 finish the window with a Back change on
			// its next call.
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Back;
		}
		
		/// <summary>
		/// タブボタンタップ時
		/// </summary>
		/// <param name="buttonNo"></param>
		private void OnPressTab( int buttonNo )
		{
			// Tab 0 uses filter 0, and tabs 1 to 4 map to 110, 101, 102 and 103; an unknown index
			// returns without re-sorting.
			switch( buttonNo )
			{
				case 0:
					sortInfo_.selectedTab = 0;
					equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon;
					break;

				case 1:
					sortInfo_.selectedTab = 110;
					equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon;
					break;

				case 2:
					sortInfo_.selectedTab = 101;
					equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].helmet;
					break;

				case 3:
					sortInfo_.selectedTab = 102;
					equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].armor;
					break;

				case 4:
					sortInfo_.selectedTab = 103;
					equipGearData_ = SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gauntlet;
					break;

				default:
					return;
			}

			view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_, false );
		}

		/// <summary>
		/// 並び替えボタン押した
		/// </summary>
		/// <param name="buttonNo"></param>
		private void OnPressSortButton( int buttonNo )
		{
			CreateSortDialog();
		}

		private void CreateSortDialog()
		{
			// Prevents a second dialog; the new dialog also follows the gallery count through
			// OnIconGalleryNumChange.
			if( sortDialog_ != null )
			{
				return;
			}

			sortDialog_ = new SimSeqSortDialog( sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum );
			sortDialog_.OnSortInfoChange += onSortInfoChange_;
			view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
		}

		private void DestroySortDialog()
		{
			if( sortDialog_ == null )
			{
				return;
			}
			// Unsubscribes the same two handlers that CreateSortDialog attached before dropping
			// the reference.
			sortDialog_.OnSortInfoChange -= onSortInfoChange_;
			view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
			sortDialog_ = null;
		}

		private void onSortInfoChange_( SimSortInfo sortInfo )
		{
			// The dialog supplies a new SimSortInfo, which replaces sortInfo_, and the list is
			// re-sorted at once.
			sortInfo_ = sortInfo;
			view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_, false );
		}

		/// <summary>
		/// アイコンロングプレス
		/// </summary>
		/// <param name="buttonNo"></param>
		private void OnLongPressIcon( int buttonNo )
		{
			if( SimParamManager.jsonEquipDatas.gear.Length <= buttonNo )
			{
				return;
			}

			// Any tutorial step above 0 blocks the detail window.
			if( SimParamManager.jsonLoginData.nextTutorialId > 0 )
			{	// チュートリアル中は表示しない
				return;
			}
		
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType		=  SimWindowChangeType.Next;
			// A Next result opens the gear detail window, passing the hunter's current weapon id
			// and gender along with the gear and its uniqueId.
			inputResult_.nextWindow		= new SimGearDetailWindow( SimParamManager.jsonEquipDatas.gear[ buttonNo ], SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].weapon.id, SimParamManager.jsonDeckDatas[deckId_].hunterData[hunterId_].gender, SimParamManager.jsonEquipDatas.gear[ buttonNo ].uniqueId, false );
		}

		private void changePlayerHunter()
		{
			SimParamManager.jsonHome.userParam.deckNo = deckId_+1;
			SimParamManager.jsonPlayerData.hunter = SimParamManager.jsonDeckDatas[deckId_].hunterData[0];
		}

		private void onSetupIconTutorial_( int num, SimUICommonIcon icon )
		{
			SimJsonGearData jsonGearData = icon.gearIcon.gearData;

			// Disables every icon except the one holding the tutorial gear.
			if( jsonGearData.uniqueId != SimParamManager.jsonEquipDatas.tutorialGearUniqueId )
			{
				icon.gearIcon.button.isEnable = false;
			}
		}

		private void onSetupIconLock( int num, SimUICommonIcon icon )
		{
			SimJsonGearData jsonGearData = icon.gearIcon.gearData;

			// When SysArrayExtension.Find over questData_.lockGear, with a predicate matching this
			// gear's uniqueId, returns non-zero, the icon gets the lock label and is dimmed;
			// otherwise its label is cleared.
			if( SysArrayExtension.Find( questData_.lockGear, ( p )=>{ return p == jsonGearData.uniqueId; } ) != 0 )
			{
				icon.gearIcon.labelGeneral = SysTextData.GetText( "tower_lock_gear" );
				
				icon.gearIcon.button.isDim = true;
			}
			else
			{
				icon.gearIcon.labelGeneral = string.Empty;
			}
		}

	}
}
