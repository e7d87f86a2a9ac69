/*
 * Drives the gacha quest list window. cmdCreate fetches the quest list over HTTP, starting a new
 * request each time one fails, and stores the result in SimParamManager.jsonGachaQuestList. It
 * then has the view build itself and sorts it. cmdInput is a phase machine: phase 0 hooks the view
 * callbacks, phase 1 polls for a result, and it branches to 100 for the sort dialog or to 200 for
 * the long-press detail command, each path returning to phase 0. Button handlers only set
 * sortDialog_, cmdRequest_ or inputResult_, and the phase machine acts on them later. Sort and tab
 * changes re-sort the view right away.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimGachaQuestTopWindow : SimWindowBase 
	{
		private SimGachaQuestTopView view_ = null;

		private SimWindowInputResult inputResult_ = null;
		private SimSeqSortDialog sortDialog_ = null;

		private SysCommandRequest cmdRequest_ = null;

		/// <summary>
		/// These defaults hold only until OnInitialize, where SimSortMemorize.Load overwrites them
		/// with the choice saved for GachaQuest.
		/// </summary>
		private SimSortRule sortRule_ = SimSortRule.Numerical;
		private SimSortAttribute sortAttributes_ = SimSortAttribute.All;
		private SimSortOrder sortOrder_ = SimSortOrder.Ascending;

		private SimSeqHttpRequestGachaQuestList gachaQuestList_ = null;
		private SimSeqHttpRequestQuestList questList_ = null;

		/// <summary>
		/// Rarity tab index, 0 to 4, handed to the view's filter. It starts on tab 0, which passes
		/// every rarity.
		/// </summary>
		private int selectedTab_ = 0;

		public override SimViewBase OnInitialize()
		{
			SetBGM( "bgm_sim_quest" );

			SimSortMemorize.Load( SimSortOccasion.GachaQuest, ref sortRule_, ref sortAttributes_, ref sortOrder_ );

			menuTitle = SysTextData.GetText( "title_gacha_quest" );

			bgType = SimBGType.BgQuestEvent;

			// Created here so that cmdCreate phase 0 can poll its request.
			gachaQuestList_ = new SimSeqHttpRequestGachaQuestList();
			view_ = new SimGachaQuestTopView();

			return view_;
		}

		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0: // 通信
				if ( gachaQuestList_.request.isDone == false ){ break; }
				// A failed request is replaced and the phase stays at 0, so the fetch repeats with
				// no retry limit.
				if ( gachaQuestList_.isFail )
				{
					gachaQuestList_ = new SimSeqHttpRequestGachaQuestList();
					break;
				}
				SimParamManager.jsonGachaQuestList = gachaQuestList_.jsonResult;
				gachaQuestList_ = null;
				++phase;
				break;

			case 1: // ビュー生成
				// Hands the view's own cmdCreate to WaitCommand, and the next phase sorts the view
				// it builds.
				WaitCommand( view_, view_.cmdCreate );
				++phase;
				break;

			case 2: // ソート
				view_.Sort( sortRule_, sortAttributes_, selectedTab_, SimSortOrder.Decending );
				Done();
				break;
			}
		}

		public override void cmdInput()
		{
			switch( phase )
			{
			case 0:
				// Needed when arriving by goto from phase 101 or 201: resetting to 0 makes the
				// ++phase below land on 1.
				phase = 0;
				inputResult_ = null;
				sortDialog_ = null;
				cmdRequest_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				// When option tutorial 111 applies, inputResult_ is filled in advance, so phase 1
				// ends input at once and opens the tutorial dialog.
				if ( SimTutorialUtil.IsOptionTutorial( 111 ) )
				{
					inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Open, nextWindow = new SimTutorialDialogWindow( 111 ) };
				}
				++phase;
				break;

			case 1:
				// Checked in order: a pending sort dialog, then a pending detail request, then a
				// window result.
				if ( sortDialog_ != null ) //ソート
				{
					goto case 100;
				}
				else
				if ( cmdRequest_ != null ) //キャラ詳細へ
				{
					goto case 200;
				}
				else
				{
					// inputResult_ may already be set by OnPressMonster or the tutorial. Otherwise
					// the UI manager is polled each frame until it has one.
					if ( inputResult_ == null )
					{
						inputResult_ = SimUIManager.inputResult;
						if ( inputResult_ == null ) { break; }
					}
					// Handlers are unhooked before finishing, so taps on this view no longer
					// change its state once the next window takes over.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done( inputResult_ );
				}
				break;

			case 100: // ソート
				// Arrived here by goto from phase 1, so the phase is set explicitly for ++phase to
				// reach 101 after the dialog sequence ends.
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitSequence( sortDialog_ );
				++phase;
				break;

			case 101:
				// Unsubscribes before dropping the dialog, then re-arms callbacks and input
				// through case 0.
				sortDialog_.onSortChange -= OnSortChange;
				sortDialog_ = null;
				goto case 0;

			case 200: // モンスター詳細
				phase = 200;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdRequest_ );
				++phase;
				break;

			case 201:
				// cmdMonsterPedia finishes with a window result. If the command yields no
				// SimWindowInputResult, input restarts from phase 0.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if ( inputResult_ != null )
				{
					Done( inputResult_ );
					break;
				}
				goto case 0;
			}
		}

		public override void cmdShow()
		{
			SimUIManager.ticker.Setup( 10023 );
			SelfCommand( base.cmdShow, args[0] );
			Done();
		}

		/// <summary>
		/// Runs as a parallel command with the monster id in args[0]. Phase 0 waits on the monster
		/// detail request, and phase 1 builds the profile window from its result.
		/// </summary>
		public void cmdMonsterPedia()
		{
			switch( phase )
			{
			case 0: // カタログ
				WaitSequence( new SimSeqHttpRequestMonsterDetail() { monsterId = (int)args[0] } );
				++phase;
				break;
				
			case 1: // モンスター詳細へ
				Done( new SimWindowInputResult() { 
					changeType = SimWindowChangeType.Next, 
					nextWindow = new SimMonsterDetailProfileWindow( ((SimJsonMonsterDetail)lastRequest.result).monster ) 
				} );
				break;
			}
		}

		private void addCallback_()
		{
			view_.buttonSort.button.onPressOn += OnPressSortButton; // ソートのボタン
			view_.iconGallery.onClick += OnPressMonster; // モンスターのアイコンのボタン
			view_.iconGallery.onLongTap += OnLongPressMonster; // モンスターのアイコンのボタンの長押し
			// OnPressTab takes the pressed button's number as the tab index.
			foreach( var tabButton in view_.tabRarity.tabButton )
			{
				tabButton.button.onPressOn += OnPressTab;
			}
		}

		/// <summary>
		/// Removes exactly what addCallback_ adds. The two are paired in cmdInput so that no
		/// handler is attached twice.
		/// </summary>
		private void removeCallback_()
		{
			view_.buttonSort.button.onPressOn -= OnPressSortButton;
			view_.iconGallery.onClick -= OnPressMonster;
			view_.iconGallery.onLongTap -= OnLongPressMonster;
			foreach( var tabButton in view_.tabRarity.tabButton )
			{
				tabButton.button.onPressOn -= OnPressTab;
			}
		}

		private void OnPressSortButton( int buttonNo )
		{
			sortDialog_ = new SimSeqSortDialog( sortRule_, sortAttributes_, sortOrder_, SimSortDialogType.GearQuest, string.Empty );
			sortDialog_.onSortChange += OnSortChange;
		}

		/// <summary>
		/// Re-sorts and saves only when the rule, the attributes or the order actually changed.
		/// </summary>
		private void OnSortChange( SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder )
		{
			if ( sortRule_ != sortRule || sortAttributes_ != sortAttributes || sortOrder_ != sortOrder )
			{
				sortRule_ = sortRule;
				sortAttributes_ = sortAttributes;
				sortOrder_ = sortOrder;
				view_.Sort( sortRule_, sortAttributes_, selectedTab_, sortOrder_ );
				SimSortMemorize.Save( SimSortOccasion.GachaQuest, sortRule_, sortAttributes_, sortOrder_, 0, string.Empty );
			}
		}

		/// <summary>
		/// buttonNo is the gallery index, which follows questData order, so it picks the tapped
		/// quest.
		/// </summary>
		private void OnPressMonster( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult() {
				nextWindow = new SimQuestDifficultyWindow( SimParamManager.jsonGachaQuestList.questData[buttonNo] ),
				changeType = SimWindowChangeType.Open
			};
		}

		private void OnLongPressMonster( int buttonNo )
		{
			// Setting cmdRequest_ sends the next phase 1 of cmdInput to case 200.
			cmdRequest_ = SelfCommandParallel( cmdMonsterPedia, SimParamManager.jsonGachaQuestList.questData[buttonNo].monsterId );
		}

		/// <summary>
		/// The tab choice is applied at once but is not saved with the sort settings.
		/// </summary>
		private void OnPressTab( int buttonNo )
		{
			selectedTab_ = buttonNo;
			view_.Sort( sortRule_, sortAttributes_, selectedTab_, sortOrder_ );
		}
	}
}
