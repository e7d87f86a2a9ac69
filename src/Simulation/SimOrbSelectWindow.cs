/*
 * Shows the player's orb box as one icon per distinct orb, each with its owned count, filtered by
 * tab and sort settings. OnInitialize loads the memorized sort info with the caller's tab and
 * fetches equip data only when none is cached. cmdCreate waits for that data, builds the view and
 * runs the first sort. cmdInput registers sort, tab and icon callbacks and polls. A tap opens the
 * orb profile dialog; the sort button runs the sort dialog, after which input resumes. cmdRelease
 * clears every orb "new" flag and sends an OrbIsNewOff request if any was set.
 */
using UnityEngine;

using DRAROTEC;

using System;

namespace Simulation
{
public class SimOrbSelectWindow : SimWindowBase
{
	private	SimOrbSelectViewFast	view_;

	private	SimWindowInputResult	inputResult_;

	private SysCommandRequest		cmdRequest_;

	private SimSeqHttpRequestGetEquipData	equipData_;
	private	SimSortInfo				sortInfo_;
	private int						selectedTab_;
	private	SimSeqSortDialog		sortDialog_;

	// call from SimOrbWindow
	public SimOrbSelectWindow( int type )
	{
		// The type becomes the initial tab, overriding the tab stored in the memorized sort
		// settings.
		this.selectedTab_ = type;
	}	

	public override SimViewBase OnInitialize()
	{
		sortInfo_ = SimSortMemorize.Load( SimSortOccasion.OrbSelect );
		sortInfo_.selectedTab = this.selectedTab_;
		
		if ( SimParamManager.jsonEquipDatas == null )
		{
			equipData_ = new SimSeqHttpRequestGetEquipData();
		}

		menuTitle = SysTextData.GetText("equip_orb_box");

		view_ = new SimOrbSelectViewFast( 1 );
		return view_;
	}
	
	public override void cmdCreate()
	{
		switch ( phase )
		{
		case 0:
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
			view_.onSetupIcon += onSetupIcon_;
			sort_();

			Done();
			break;
		}
	}

	public override void cmdInput()
	{
		switch ( phase )
		{
		case 0:
			phase = 0;
			inputResult_ = null;
			cmdRequest_ = null;
			sortDialog_ = null;
			
			// Puts the gallery's panel one above the window's panel. OnPressIcon drops it to -100
			// before opening the profile dialog, and this line lifts it back each time input
			// restarts.
			view_.iconGallery.simScrollView.scrollView.panel.depth = SysUIPanelManager.GetPanel( view_.panelId ).panel.depth + 1;

			addCallback_();
			SimUIManager.BeginAcceptButtonPress();
			phase++;
			break;
		
		case 100:// カスタマイズのリクエスト発行
			// Reached by goto from phase 1 with phase still 1; the explicit value makes the
			// increment land on 101.
			phase = 100;
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			WaitRequest(cmdRequest_);
			phase++;
			break;

		case 101:// カスタマイズから戻ってきたらウィンドウのリクエストを発行して終了する
			inputResult_ = cmdRequest_.result as SimWindowInputResult;
			if ( inputResult_ != null )
			{
				Done( inputResult_ );
				return;
			}
			goto case 0;

		case 200:// ソートダイアログのビルドを待つ
			// Same pattern as 100: after the jump from phase 1, the explicit value makes the
			// increment land on 201.
			phase = 200;
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			WaitSequence(sortDialog_);
			phase++;
			break;

		case 201:// ソートダイアログから戻ってきたらウィンドウのリクエストを発行して終了する
			// A window request from the sort dialog ends this window; otherwise the loop restarts
			// at phase 0 and re-registers the callbacks.
			inputResult_ = lastRequest.result as SimWindowInputResult;
			DestroySortDialog();
			if ( inputResult_ != null )
			{
				Done( inputResult_ );
				return;
			}
			goto case 0;

		case 1:
			// cmdRequest_ is checked before the sort dialog, and both are checked before any
			// window result.
			if ( cmdRequest_ != null )
			{
				goto case 100;
			}

			if ( sortDialog_ != null )
			{
				goto case 200;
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
		SimUIManager.ticker.Setup( 10053 );
		SelfCommand( base.cmdShow, args[0] );
		Done();
	}

	public override void cmdRelease()
	{
		SimSeqHttpRequestOrbIsNewOff	orbIsNewRequest = null;
		bool isNew = false;
		// Flags are cleared locally first, and the server request is made and waited for only when
		// at least one was set.
		foreach ( SimJsonOrbData orbData in SimParamManager.jsonEquipDatas.orb )
		{
			if ( orbData.isNew )
			{
				isNew = true;
				orbData.isNew = false;
			}
		}
		if ( isNew )
		{
			orbIsNewRequest = new SimSeqHttpRequestOrbIsNewOff();
		}
		if ( orbIsNewRequest != null )
		{
			WaitSequence(orbIsNewRequest);
		}

		DestroySortDialog();
		Done();
	}

	// 宝珠のアイコン設定・フィルタ時にコールバックされるメソッド
	private void onSetupIcon_( int num, SimUICommonIcon icon )
	{
		// Because sort_ folds equal orbs into one icon, each icon shows the held count taken from
		// the view.
		icon.orbIcon.possession = view_.GetOrbPossession( SimParamManager.jsonEquipDatas.orb[ num ] );
		icon.orbIcon.showPossession = true;
	}

	private void addCallback_()
	{
		view_.buttonSort.button.onPressOn += OnPressSortButton;// ソートボタン
		foreach ( SimUIEquipTabIcon tab in view_.tabGear.tabButton )
		{
			tab.button.onPressOn += OnPressTab;// タブ選択
		}
		view_.iconGallery.onClick += OnPressIcon;// アイコン選択
	}

	private void removeCallback_()
	{
		view_.buttonSort.button.onPressOn -= OnPressSortButton;
		foreach ( SimUIEquipTabIcon tab in view_.tabGear.tabButton )
		{
			tab.button.onPressOn -= OnPressTab;
		}
		view_.iconGallery.onClick -= OnPressIcon;
	}

	private void OnPressIcon( int buttonNo )
	{
		// The depth is pushed down before the profile dialog opens; cmdInput phase 0 restores it.
		view_.iconGallery.simScrollView.scrollView.panel.depth = -100;
		inputResult_ = new SimWindowInputResult();
		inputResult_.changeType = SimWindowChangeType.Open;
		inputResult_.nextWindow = new SimOrbProfileDialogWindow( SimParamManager.jsonEquipDatas.orb[buttonNo] );
	}

	// ソートボタン
	private void OnPressSortButton( int buttonNo )
	{
		CreateSortDialog();	// ソートダイアログ新規作成
	}

	private void CreateSortDialog()
	{
		if ( sortDialog_ != null )
		{
			return;
		}

		// Created once per input pass; while alive it follows the gallery's icon count, and
		// DestroySortDialog detaches both handlers.
		sortDialog_ = new SimSeqSortDialog( sortInfo_, SimSortDialogType.Orb, view_.iconGalleryNum );
		sortDialog_.OnSortInfoChange += onSortInfoChange_;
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
		sortInfo_ = sortInfo;
		sort_();
	}

	private void OnPressTab( int buttonNo )
	{
		// Buttons 0 to 4 map to orb tab values; any other number returns without re-sorting.
		switch ( buttonNo )
		{
		case 0:	sortInfo_.selectedTab = (int)SimSortOrbTab.All;				break;
		case 1:	sortInfo_.selectedTab = (int)SimSortOrbTab.Attack;			break;
		case 2:	sortInfo_.selectedTab = (int)SimSortOrbTab.Hp;				break;
		case 3:	sortInfo_.selectedTab = (int)SimSortOrbTab.Def;				break;
		case 4:	sortInfo_.selectedTab = (int)SimSortOrbTab.Recover;			break;
		default:																return;
		}
		sort_();
	}

	private void sort_()
	{
		// A fresh multiset per sort lets the filter pass only the first orb the multiset does not
		// yet contain. For three equal orbs, the first passes and the next two are filtered out.
		SimOrbMultiSet multiSet = new SimOrbMultiSet();
		view_.Sort( SimParamManager.jsonEquipDatas.orb, sortInfo_, true
		,	delegate ( SimJsonOrbData orbData ) { if ( multiSet.Contains( orbData ) ) { return false; }
												  multiSet.Add( orbData );
												  return true; }
		);
	}
}
}
