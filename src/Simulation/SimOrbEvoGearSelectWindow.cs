/*
 * Lists the player's gear. Any gear whose orbs cannot evolve yet is dimmed and sorted after the
 * rest. OnInitialize loads the memorized sort settings and starts an equip-data request only when
 * SimParamManager has none cached. cmdCreate waits for that request, caches the result, builds the
 * view and runs the first sort. cmdInput is a phase machine: it registers callbacks, then polls
 * until an icon tap, a long press or the sort dialog yields a SimWindowInputResult. cmdRelease
 * clears every gear "new" flag and sends one request if any was set.
 */
using System;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
public class SimOrbEvoGearSelectWindow : SimWindowBase
{
	private	SimEquipGearSelectViewFast		view_;

	private SimWindowInputResult			inputResult_;
	private	SimSeqSortDialog				sortDialog_;
	private	SimSortInfo						sortInfo_;
	private	int								selectedTab_;

	private SimSeqHttpRequestGetEquipData	equipData_;

	/// <summary>
	/// The type passed in becomes the selected tab; OnInitialize copies it over whatever tab the
	/// memorized sort settings held.
	/// </summary>
	public SimOrbEvoGearSelectWindow( int type )
	{
		this.selectedTab_ = type;
		this.bookmark = false;
	}

	public override SimViewBase OnInitialize()
	{
		sortInfo_ = SimSortMemorize.Load( SimSortOccasion.OrbStrengthGearSelect );
		sortInfo_.selectedTab = this.selectedTab_;

		menuTitle = SysTextData.GetText("equip_orb_evo_cell_gear");

		// Equip data is fetched only when none is cached; when equipData_ stays null, cmdCreate
		// phase 0 advances without waiting.
		if ( SimParamManager.jsonEquipDatas == null )
		{
			equipData_ = new SimSeqHttpRequestGetEquipData();
		}

		view_ = new SimEquipGearSelectViewFast( null, 99, SimEquipGearSelectViewParam.None );

		return view_;
	}

	public override void cmdCreate()
	{
		switch ( phase )
		{
		case 0:
			// Breaking without advancing makes cmdCreate re-enter phase 0 until the request is
			// done; the result is then cached globally and the request dropped.
			if ( equipData_ != null )
			{
				if ( ! equipData_.request.isDone )
				{
					break;
				}
				SimParamManager.jsonEquipDatas = equipData_.jsonResult;
				equipData_ = null;
			}
			phase++;
			break;

		case 1:
			WaitCommand( view_, view_.cmdCreate );
			phase++;
			break;

		case 2:
			// The icon hook is attached before the first sort_ call. In option tutorial 123 the
			// gallery scroll is also locked.
			view_.onSetupIcon += onSetupIcon_;
			sort_();
			
			if ( SimTutorialUtil.IsOptionTutorial( 123 ) )
			{
				view_.iconGallery.simScrollView.scrollView.enableScroll = false;
			}

			Done();
			break;
		}
	}	

	public override void cmdInput()
	{
		switch ( phase )
		{
		case 0:
			// The explicit assignment matters when phase 101 jumps here with goto, so that the
			// increment below leaves the machine in phase 1.
			phase = 0;
			inputResult_ = null;
			sortDialog_ = null;

			SimParamManager.isOrbCreate = false;

			// In option tutorial 123 no callbacks are registered; the window ends at once by
			// opening the tutorial dialog over the gallery's scroll view.
			if ( SimTutorialUtil.IsOptionTutorial( 123 ) )
			{
				inputResult_ = new SimWindowInputResult();
				inputResult_.changeType = SimWindowChangeType.Open;
				inputResult_.nextWindow = new SimTutorialDialogWindow( 123, view_.iconGallery.simScrollView.scrollView );
				Done( inputResult_ );
				return;
			}
			else
			{
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
			}
			break;
		
		case 100:// ソートダイアログのビルドを待つ
			// Reached by goto from phase 1 while phase is still 1; assigning 100 first makes the
			// increment land on 101. Callbacks and button acceptance are stopped while the dialog
			// runs.
			phase = 100;
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			WaitSequence(sortDialog_);
			phase++;
			break;

		case 101:// ソートダイアログから戻ってきたらウィンドウのリクエストを発行して終了する
			// A window request from the dialog ends this window; otherwise the loop restarts at
			// phase 0 and re-registers the callbacks.
			inputResult_ = lastRequest.result as SimWindowInputResult;
			DestroySortDialog();
			if ( inputResult_ != null )
			{
				Done( inputResult_ );
				return;
			}
			goto case 0;

		case 1:
			// A sort button press only creates sortDialog_ inside a callback, so it is noticed
			// here on the next poll, ahead of any window result.
			if ( sortDialog_ != null )
			{
				goto case 100;
			}
			
			// 画面遷移リクエスト発行し終わったら、シーケンスを終了する
			if ( inputResult_ == null )
			{
				inputResult_ = SimUIManager.inputResult;
				if ( inputResult_ == null )
				{
					break;
				}
			}
			removeCallback_();

			SimUIManager.EndAcceptButtonPress();
			Done( inputResult_ );
			break;
		}
	}

	public override void cmdShow()
	{
		// args[0] carries the change type; coming back through Back or Bookmark re-sorts the
		// gallery with the current data before showing it.
		SimWindowChangeType type = (SimWindowChangeType)(int)args[0];
		if ( type == SimWindowChangeType.Back || type == SimWindowChangeType.Bookmark )
		{
			sort_();
		}

		SimUIManager.ticker.Setup( 10123 );
		SelfCommand( base.cmdShow, args[0] );
		Done();
	}

	public override void cmdRelease()
	{
		SimSeqHttpRequestGearIsNewOff	gearIsNewRequest = null;
		bool isNew = false;
		// Flags are cleared locally, and the GearIsNewOff request is sent and waited for only when
		// at least one flag was set.
		foreach ( SimJsonGearData gearData in SimParamManager.jsonEquipDatas.gear )
		{
			if ( gearData.isNew )
			{
				isNew = true;
				gearData.isNew = false;
			}
		}
		if ( isNew )
		{
			gearIsNewRequest = new SimSeqHttpRequestGearIsNewOff();
		}
		if ( gearIsNewRequest != null )
		{
			WaitSequence(gearIsNewRequest);
		}

		DestroySortDialog();
		Done();
	}

	/// <summary>
	/// Must stay paired with removeCallback_; every path that leaves phase 1 removes these
	/// handlers, so phase 0 does not attach them twice.
	/// </summary>
	private void addCallback_()
	{
		view_.buttonSort.button.onPressOn += OnPressSortButton;// ソートボタン
		view_.iconGallery.onClickWithoutDim += OnPressIcon;// アイコン選択
		view_.iconGallery.onLongTap += OnLongPressIcon;// アイコン長押し
		
		foreach ( SimUIEquipTabIcon tab in view_.tabGear.tabButton )
		{
			tab.button.onPressOn += OnPressTab;// タブ選択
		}
	}

	private void removeCallback_()
	{
		view_.buttonSort.button.onPressOn -= OnPressSortButton;
		view_.iconGallery.onClickWithoutDim -= OnPressIcon;
		view_.iconGallery.onLongTap -= OnLongPressIcon;

		foreach ( SimUIEquipTabIcon tab in view_.tabGear.tabButton )
		{
			tab.button.onPressOn -= OnPressTab;
		}
	}

	// ソートボタン
	private void OnPressSortButton( int buttonNo )
	{
		CreateSortDialog();	// ソートダイアログ新規作成
	}

	private void CreateSortDialog()
	{
		// Presses while a dialog exists are ignored, keeping at most one dialog per input pass.
		if ( sortDialog_ != null )
		{
			return;
		}
		sortDialog_ = new SimSeqSortDialog( sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum );
		sortDialog_.OnSortInfoChange += onSortInfoChange_;
		// While alive, the dialog follows changes to the gallery's icon count; DestroySortDialog
		// detaches both handlers before dropping it.
		view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
	}

	private void DestroySortDialog()
	{
		if ( sortDialog_ == null )
		{
			return;
		}

		sortDialog_.OnSortInfoChange -= onSortInfoChange_;
		view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
		sortDialog_ = null;
	}

	// ソートダイアログで並べかえ内容が変更された時の処理
	private void onSortInfoChange_( SimSortInfo sortInfo )
	{
		// The dialog's sort info replaces the window's copy, so later tab presses modify that
		// object.
		sortInfo_ = sortInfo;
		sort_();
	}

	// アイコン押下時のイベント
	private void OnPressIcon( int buttonNo )
	{
		// An index at or past the gear count is ignored, leaving no result, so cmdInput keeps
		// polling.
		if ( SimParamManager.jsonEquipDatas.gear.Length <= buttonNo )
		{
			return;
		}

		// The detail window gets the chosen gear, the weapon id of the first hunter in the first
		// deck, and the player's gender. Only this tap path sets bookmark to true.
		inputResult_ = new SimWindowInputResult();
		inputResult_.changeType = SimWindowChangeType.Next;
		inputResult_.nextWindow = new SimOrbStrengthGearDetailWindow
		(
			SimParamManager.jsonEquipDatas.gear[ buttonNo ], 
			SimParamManager.jsonDeckDatas[ 0 ].hunterData[ 0 ].weapon.id,
			SimParamManager.jsonPlayerData.hunter.gender,
			true
		);
		this.bookmark = true;
	}

	// アイコン長押し時のイベント
	private void OnLongPressIcon( int buttonNo )
	{
		if ( SimParamManager.jsonEquipDatas.gear.Length <= buttonNo )
		{
			return;
		}

		inputResult_ = new SimWindowInputResult();
		inputResult_.changeType = SimWindowChangeType.Next;
		inputResult_.nextWindow = new SimGearDetailWindow
		( 
			SimParamManager.jsonEquipDatas.gear[ buttonNo ], 
			SimParamManager.jsonDeckDatas[ 0 ].hunterData[ 0 ].weapon.id,
			SimParamManager.jsonPlayerData.hunter.gender,
			SimParamManager.jsonEquipDatas.gear[ buttonNo ].uniqueId,
			false,
			-1
		);
	}

	// タブ選択時のイベント
	private void OnPressTab( int buttonNo )
	{
		// Buttons 0 to 4 map to tab values; any other number returns without re-sorting.
		switch ( buttonNo )
		{
		case 0:	sortInfo_.selectedTab = (int)SimSortGearTab.All;			break;
		case 1:	sortInfo_.selectedTab = (int)SimSortGearTab.Weapon;			break;
		case 2:	sortInfo_.selectedTab = (int)SimSortGearTab.Head;			break;
		case 3:	sortInfo_.selectedTab = (int)SimSortGearTab.Body;			break;
		case 4:	sortInfo_.selectedTab = (int)SimSortGearTab.Hand;			break;
		default:																return;
		}
		sort_();
	}

	// ギアのアイコン設定・フィルタ時にコールバックされるメソッド
	private void onSetupIcon_( int num, SimUICommonIcon icon )
	{
		icon.gearIcon.button.isDim = isDimIcon_( num );
	}

	// 進化可能な宝珠を持たないギアかどうか
	private bool isDimIcon_( int num )
	{
		// Returns false as soon as one orb has an evolution target (orbId not 0) and its level is
		// at least needLevel. Null orbs, orbs without base data and orbs without evolution data
		// are skipped. Example: an orb at level 5 with needLevel 5 clears the dim, but at level 4
		// it does not.
		SimJsonGearData gearData = SimParamManager.jsonEquipDatas.gear[ num ];
		
		bool isLimit = true;
		foreach ( SimJsonOrbData orbData in gearData.orb )
		{
			if ( orbData == null )
			{
				continue;
			}

			SimJsonOrbBaseData orbBaseData = SimBaseDataUtil.GetBaseData( orbData );
			if ( orbBaseData == null )
			{
				continue;
			}

			if ( orbBaseData.evolution != null )
			{
				if ( orbBaseData.evolution.orbId == 0 )
				{
					continue;
				}

				if ( orbData.level >= orbBaseData.evolution.needLevel )
				{
					isLimit = false;
					break;
				}
			}
		}
		return isLimit;
	}

	// 並べ替えを行う
	private void sort_()
	{
		// The comparer maps each index to +1 when dimmed and -1 otherwise and subtracts. That
		// gives 2 when only p is dimmed, -2 when only q is, and 0 otherwise, so evolvable gear
		// comes first.
		view_.Sort( SimParamManager.jsonEquipDatas.gear, sortInfo_, true, null, 
			delegate( SimUIIconGalleryFast<SimJsonGearData> n, int p, int q )
			{
				// 進化できないアイコンは後方に表示する
				return ( isDimIcon_( p ) ? 1 : -1 )
					 - ( isDimIcon_( q ) ? 1 : -1 );
			}
		);
	}
}
}
