/*
 * Runs the tower exploration quest selection screen as phase-driven command methods that are
 * called repeatedly until they call Done. OnInitialize starts the tower list and item list
 * requests together; cmdCreate polls both, re-creating a request whenever it fails, and then
 * builds the view. cmdInput plays any post-battle unlock animation, boss reward dialog and unread
 * scenarios, then hooks the button callbacks and polls the fields they set. Quest, unlock,
 * precondition and reset presses start sub-commands whose window result can replace this window.
 * jsonTowerQuestList_ and the shared item list in SimParamManager are the state the phases read
 * and update.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// タワー探索シーンのクエストの選択ウィンドウです
	/// </summary>
	public class SimTowerQuestWindow : SimWindowBase
	{
		/// <summary>
		/// showResult should be true when the window is reopened after a tower battle, so cmdInput
		/// checks for the unlock animation; -1 in playSinarioNo_ means no info button has been
		/// pressed.
		/// </summary>
		public SimTowerQuestWindow( bool showResult = false )
		{
			playSinarioNo_ = -1;
			this.showResult_ = showResult;
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText( "title_tower_top" );

			SetBGM( "bgm_sim_quest" );
			bgType = SimBGType.BgQuestTower;

			// Both requests are created here so they run in parallel before cmdCreate starts
			// polling.
			towerQuestList_ = new SimSeqHttpRequestTowerQuestList();
			itemGet_ = new SimSeqHttpRequestItemGet();
			view_ = new SimTowerQuestView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch( phase )
			{
			case 0:
				// タワー探索リスト取得通信待ち
				if( !towerQuestList_.request.isDone )break;

				// 失敗していたらリトライ
				if( towerQuestList_.isFail )
				{
					// A fresh request object is the retry; the next pass waits on it.
					towerQuestList_ = new SimSeqHttpRequestTowerQuestList();
					break;
				}

				// クエストリストを保存
				jsonTowerQuestList_ = towerQuestList_.jsonResult;

				// アイテム取得通信待ち
				if( !itemGet_.request.isDone )break;

				// 失敗していたらリトライ
				if( itemGet_.isFail )
				{
					itemGet_ = new SimSeqHttpRequestItemGet();
					break;
				}

				// アイテムリストを保存
				SimParamManager.jsonItemGet = itemGet_.jsonResult;

				// Jumps straight to view creation in the same pass instead of waiting another
				// call.
				goto case 1;

			case 1:
				// ビューを作成
				phase = 1;
				// The view is built from the saved list; phase++ makes the next pass run case 2
				// once the view command has finished.
				WaitCommand( view_, view_.cmdCreate, jsonTowerQuestList_ );
				phase++;
				break;

			case 2:
				// チュートリアルの特別処理
				if( SimTutorialUtil.IsOptionTutorial( 122 ) )
				{
					// During tutorial 122 the list must not scroll, and cmdInput hands this scroll
					// view to the tutorial dialog.
					view_.scrollView.scrollView.enableScroll = false;
				}

				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			SimUIManager.ticker.Setup( 10117 );
			SelfCommand( base.cmdShow, args );
			Done();
		}

		public override void cmdRelease()
		{
			WaitCommand( view_, view_.cmdRelease );
			Done();
		}

		public override void cmdInput()
		{
			switch( phase )
			{
			case 0:
				// チュートリアルの特別処理
				phase = 0;
				if( SimTutorialUtil.IsOptionTutorial( 122 ) )
				{
					// Ends input by opening the tutorial dialog window on top instead of accepting
					// taps.
					inputResult_ = new SimWindowInputResult();
					inputResult_.changeType = SimWindowChangeType.Open;
					inputResult_.nextWindow = new SimTutorialDialogWindow( 122, view_.scrollView.scrollView );
					Done( inputResult_ );
					break;
				}
				else
				{
					goto case 1;
				}

			// タワー済み解放アニメーション
			case 1:
				phase = 1;

				// タワー戦闘終了から来た場合
				if( showResult_ )
				{
					// Cleared first so the check runs only once even when cmdInput starts again
					// from case 0.
					showResult_ = false;

					SimJsonTowerQuestData resultQuestData = jsonTowerQuestList_.questData.Find( p => p.towerQuestId == SimParamManager.towerQuestId );
					// The id set by cmdCallQuest is cleared on both paths so a stale id cannot
					// match on a later visit.
					SimParamManager.towerQuestId = 0;

					// The animation plays only when the quest played is still in the list, is
					// resettable, has a real quest id and the solo battle was won.
					if( resultQuestData != null && resultQuestData.enableReset && resultQuestData.questData.questId != 0 && SimParamManager.soloBattleResult.isWin )
					{
						WaitCommand( view_, view_.cmdLockAnimation );
						phase++;
						break;
					}
				}
				SimParamManager.towerQuestId = 0;

				goto case 2;

			// 報酬表示
			case 2:
				phase = 2;

				if( SimParamManager.jsonQuestResultData != null )
				{
					SimJsonQuestResultData data = SimParamManager.jsonQuestResultData;
					if( data.bossReward.reward.Length != 0 )
					{
						WaitSequence( new SimSeqItemMultiDialog( data.bossReward ) );
						// Replaced with an empty reward so the same dialog is not shown again;
						// phase 3 makes the next pass continue at the clear scenarios.
						data.bossReward = new SimJsonMultiRewardData();

						phase = 3;
						break;
					}
				}

				goto case 3;

			// シナリオ（クリア後）
			case 3:
				phase = 3;

				// Only one scenario is played per pass: the flag is cleared and the method returns
				// with phase still 3. With two unread clear scenarios this runs twice before
				// moving on.
				foreach( SimJsonTowerQuestData questData in jsonTowerQuestList_.questData )
				{
					if( !questData.clearScenario.IsNullOrEmpty() && questData.isUnreadClearScenario )
					{
						WaitSequence( new SimSeqScenario( questData.clearScenario ) );
						questData.isUnreadClearScenario = false;
						return;
					}
				}

				goto case 4;

			// シナリオに未読がある場合
			case 4:
				phase = 4;

				// Works like case 3, but for the normal scenario of each quest.
				foreach( SimJsonTowerQuestData questData in jsonTowerQuestList_.questData )
				{
					if( !questData.scenario.IsNullOrEmpty() && questData.isUnreadScenario )
					{
						WaitSequence( new SimSeqScenario( questData.scenario ) );
						questData.isUnreadScenario = false;
						return;
					}
				}

				goto case 100;

			// 入力待ち
			case 100:
				phase = 100;
				// Stale results are cleared before the callbacks are hooked, so only presses from
				// this round are seen.
				inputResult_ = null;
				cmdRequest_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;

			case 101:
				// A sub-command request is checked first, then an info button press, then a direct
				// window result, then the UI manager's input result; if all are empty the pass
				// waits.
				if( cmdRequest_ != null )
				{
					goto case 200;
				}
				if( playSinarioNo_ != -1 )
				{
					goto case 300;
				}

				// 各入力値の結果を引数に次の処理へ進む
				if( inputResult_ == null )
				{
					inputResult_ = SimUIManager.inputResult;
					if( inputResult_ == null )
						break;
				}
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done( inputResult_ );
				break;

			case 200:
				phase = 200;
				// Buttons are unhooked before waiting, so no other press can start a second
				// command while this one runs.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest( cmdRequest_ );
				phase++;
				break;

			case 201:
				// Sub-commands that end with no window result fall back to case 0, which checks
				// the tutorial and scenarios again and hooks the buttons again.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if( inputResult_ != null )
				{
					Done( inputResult_ );
					break;
				}
				goto case 0;

			case 300:
				phase = 300;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				// The clear scenario plays first and the normal scenario second, and each only
				// when its text is set.
				if( !view_.cells[playSinarioNo_].jsonData.clearScenario.IsNullOrEmpty() )
				{
					WaitSequence( new SimSeqScenario( view_.cells[playSinarioNo_].jsonData.clearScenario ) );
				}
				phase++;
				break;

			case 301:
				// シナリオ表示後の処理
				if( !view_.cells[playSinarioNo_].jsonData.scenario.IsNullOrEmpty() )
				{
					WaitSequence( new SimSeqScenario( view_.cells[playSinarioNo_].jsonData.scenario ) );
				}
				phase++;
				break;

			case 302:
				// Reset to -1 so case 101 does not replay the scenarios.
				playSinarioNo_ = -1;
				goto case 0;
			}
		}

		void cmdUnlock()
		{
			// args[0] is the cell index that addCallback_ gave the button.
			int no = (int)args[0];
			SimJsonTowerQuestData questData = view_.cells[no].jsonData;

			switch( phase )
			{
			case 0:
				phase = 0;
				// アイテム不足
				if( questData.unlockItemNum > getItemPossession_( questData.unlockItemId ) )
				{
					goto case 300;
				}

				goto case 100;

			// アイテム確認
			case 100:
				phase = 100;
				WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "quest_dialog_event_unlock", SimItemUtil.GetItemName( questData.unlockItemId ), SimItemUtil.GetItemNum( questData.unlockItemId, questData.unlockItemNum ), questData.unlockTime, SimItemUtil.GetItemNum( questData.unlockItemId, getItemPossession_( questData.unlockItemId ) ) ), SysUIPanelId.Dialog ) );
				phase++;
				break;

			case 101:
				// A result of 2 continues to the unlock request on the next pass; any other result
				// ends the command with no result, so cmdInput goes back to waiting.
				switch( (int)lastRequest.result )
				{
				case 2:
					phase = 200;
					break;
				default:
					Done();
					break;
				}
				break;

			// 解放通信
			case 200:
				phase = 200;
				WaitSequence( new SimSeqHttpRequestTowerQuestOpen { towerQuestId = questData.towerQuestId } );
				phase++;
				break;

			case 201:
				if( !SimHttpUtil.IsSuccess( lastRequest ) )
				{
					Done();
					return;
				}
				
				// アイテム使用
				setItemPossession_( questData.unlockItemId, getItemPossession_( questData.unlockItemId ) - questData.unlockItemNum );
				view_.cells[no].locked = questData.isLock = false;
				// The limit setter also shows the open-by-key marker on the cell.
				view_.cells[no].limit = questData.unlockLimit = SysTextData.GetText( "quest_invasion_time", questData.unlockTime );
				questData.unlockByKey = true;

				// クエスト進行
				SelfCommand( cmdCallQuest, no );
				phase++;
				break;

			case 202:
				Done( lastRequest.result );
				return;

			// アイテム不足
			case 300:
				phase = 300;
				WaitSequence( SimSeqMessageDialog.CreateClose( SysTextData.GetText( "quest_dialog_event_luck_item", SimItemUtil.GetItemName( questData.unlockItemId ), SimItemUtil.GetItemNum( questData.unlockItemId, questData.unlockItemNum ), SimItemUtil.GetItemNum( questData.unlockItemId, getItemPossession_( questData.unlockItemId ) ) ), SysUIPanelId.Dialog ) );
				phase++;
				break;

			case 301:
				Done();
				return;
			}
		}

		/// <summary>
		/// Returns 0 when the item is not in the list.
		/// </summary>
		int getItemPossession_( int itemId )
		{
			SimJsonItemData itemData = SimParamManager.jsonItemGet.items.Find( p => p.id == itemId );
			return itemData != null ? itemData.num : 0;
		}

		/// <summary>
		/// Does nothing when the item is not in the list.
		/// </summary>
		void setItemPossession_( int itemId, int num )
		{
			SimJsonItemData itemData = SimParamManager.jsonItemGet.items.Find( p => p.id == itemId );
			if( itemData != null )
			{
				itemData.num = num;
			}
		}

		void cmdCallQuest()
		{
			int no = (int)args[0];
			SimJsonTowerQuestData questData = view_.cells[no].jsonData;

			switch( phase )
			{
			case 0:
				// Saved so that cmdInput can find this quest when the window comes back after the
				// battle.
				SimParamManager.towerQuestId = questData.towerQuestId;

				// クエスト情報通信
				WaitSequence( new SimSeqHttpRequestQuestDataList { questId = questData.questData.questId } );
				phase++;
				break;

			case 1:
				SimJsonQuestDataList questDataList = (SimJsonQuestDataList)lastRequest.result;
				// A nonzero res ends with no result; otherwise the first quest returned is the one
				// used.
				if( questDataList.res != 0 )
				{
					Done();
					break;
				}
				SimJsonQuestData jsonData = questDataList.quest[0];

				// 現在のウィンドウを破棄して詳細画面へ
				SimWindowInputResult result = new SimWindowInputResult();
				result.nextWindow = new SimQuestDetailWindow( jsonData, SimCallFrom.Tower ) { towerQuestData = questData };
				// Next replaces this window with the detail window for the chosen tower quest.
				result.changeType = SimWindowChangeType.Next;

				Done( result );
				break;
			}
		}

		void addCallback_()
		{
			// 戻る
			view_.button.onClick += OnPressButton;

			// 探索一覧
			int index = 0;
			foreach( SimUITowerQuestCell cell in view_.cells )
			{
				// Each button's number is the cell's index in view_.cells, and the handlers use it
				// as that index.
				cell.button.buttonNo = index;
				cell.buttonFriend.buttonNo = index;
				cell.buttonInfo.buttonNo = index;
				cell.buttonReset.buttonNo = index;
				cell.button.onClick += OnPressQuest;
				cell.buttonFriend.onClick += OnPressFriend;

				// Info and reset are hooked under the same conditions that removeCallback_ uses to
				// unhook, so the two methods must be changed together.
				if( !cell.jsonData.scenario.IsNullOrEmpty() || !cell.jsonData.clearScenario.IsNullOrEmpty() )
				{
					cell.buttonInfo.onClick += OnPressInfo;
				}
				if( cell.jsonData.enableReset )
				{
					cell.buttonReset.onClick += OnPressReset;
				}
				index++;
			}
		}

		void removeCallback_()
		{
			// 戻る
			view_.button.onClick -= OnPressButton;

			// 探索一覧
			foreach( SimUITowerQuestCell cell in view_.cells )
			{
				cell.button.onClick -= OnPressQuest;
				cell.buttonFriend.onClick -= OnPressFriend;

				if( !cell.jsonData.scenario.IsNullOrEmpty() || !cell.jsonData.clearScenario.IsNullOrEmpty() )
				{
					cell.buttonInfo.onClick -= OnPressInfo;
				}
				if( cell.jsonData.enableReset )
				{
					cell.buttonReset.onClick -= OnPressReset;
				}
			}
		}

		private void OnPressQuest( int buttonNo )
		{
			// A quest id of 0 shows only a message; the order of checks is unmet condition, then
			// lock, then entering the quest.
			if( view_.cells[buttonNo].jsonData.questData.questId == 0 )
			{
				cmdRequest_ = SimSeqMessageDialog.CreateConfirm( SysTextData.GetText( "tower_dialog_message_top" ), SysUIPanelId.Dialog ).request;
				return;
			}

			if( !view_.cells[buttonNo].jsonData.isSatisfied )
			{
				// 開放条件
				cmdRequest_ = SelfCommandParallel( cmdPreCondition, buttonNo );
				return;
			}

			// 開放時間のアイテム使用

			if( view_.cells[buttonNo].jsonData.isLock )
			{
				// アンロック
				cmdRequest_ = SelfCommandParallel( cmdUnlock, buttonNo );
			}
			else
			{
				// クエスト進行
				cmdRequest_ = SelfCommandParallel( cmdCallQuest, buttonNo );
			}
		}

		void cmdPreCondition()
		{
			int no = (int)args[0];
			SimJsonTowerQuestData questData = view_.cells[no].jsonData;

			switch( phase )
			{
			case 0:
				// The dialog stays open until the close button clears openPreCondition_; the close
				// animation plays next and the dialog is hidden only after it stops.
				view_.PreconditionDialog.gameObject.SetActive( true );
				view_.PreconditionDialog.animeOpen.PlayForward( "common_window_01" );
				view_.PreconditionDialog.buttonClose.onPressOn += OnPressClosePreCondition;
				view_.PreconditionDialog.Setup( questData );
				openPreCondition_ = true;
				phase++;
				break;

			case 1:
				if( !openPreCondition_ )
				{
					phase++;
				}
				break;

			case 2:
				view_.PreconditionDialog.animeOpen.PlayReverse( "common_window_01" );
				view_.PreconditionDialog.buttonClose.onPressOn -= OnPressClosePreCondition;
				phase++;
				break;

			case 3:
				if( view_.PreconditionDialog.animeOpen.IsAnimating() )break;
				view_.PreconditionDialog.gameObject.SetActive( false );

				Done();
				break;
			}
		}

		private void OnPressInfo( int buttonNo )
		{
			// cmdInput case 101 sees the index and plays that cell's scenarios.
			playSinarioNo_ = buttonNo;
		}
		private void OnPressFriend( int buttonNo )
		{
			cmdRequest_ = new SimTowerQuestFriendDialog( view_.cells[buttonNo].jsonData ).request;
		}
		private void OnPressButton( int buttonNo )
		{
			// Sets the window result directly, so case 101 ends input with it.
			inputResult_ = SimWebViewWindow.Create( 52 );
		}
		private void OnPressReset( int buttonNo )
		{
			// Unlike the other sub-commands, the argument here is the quest data and not the cell
			// index.
			cmdRequest_ = SelfCommandParallel( cmdReset, view_.cells[buttonNo].jsonData );
		}

		private void OnPressClosePreCondition( int buttonNo )
		{
			openPreCondition_ = false;
		}

		void cmdReset()
		{
			SimJsonTowerQuestData questData = (SimJsonTowerQuestData)args[0];

			switch( phase )
			{
			case 0:
				phase = 0;
				WaitCommand( view_, view_.cmdShowResetAnimation, questData );
				phase++;
				break;

			// 選択待ち
			case 1:
			// Case 1 falls through so the first selection uses the same setup as a return from a
			// cancelled confirmation.
			case 100:
				phase = 100;

				isPressReset_ = false;
				// Only the first press is recorded: 0 check, 1 reset, 2 close.
				view_.reset.buttonCheck.onPressOn = _ => { if( !isPressReset_ ) { isPressReset_ = true; resetButton_ = 0; } };
				view_.reset.buttonReset.onPressOn = _ => { if( !isPressReset_ ) { isPressReset_ = true; resetButton_ = 1; } };
				view_.reset.buttonClose.onPressOn = _ => { if( !isPressReset_ ) { isPressReset_ = true; resetButton_ = 2; } };
				phase++;
				break;

			case 101:
				if( !isPressReset_ )
				{
					break;
				}

				// All three handlers are cleared so no press counts until case 100 hooks them
				// again.
				view_.reset.buttonCheck.onPressOn = null;
				view_.reset.buttonReset.onPressOn = null;
				view_.reset.buttonClose.onPressOn = null;

				switch( resetButton_ )
				{
				case 0:
					phase = 200;
					break;

				case 1:
					phase = 300;
					break;

				case 2:
					phase = 400;
					break;

				default:
					break;
				}
				break;

			// タワーデータのチェック
			case 200:
				phase = 200;
				WaitCommand( view_, view_.cmdHideResetAnimation );
				phase++;
				break;

			case 201:
				// クエスト情報通信
				WaitSequence( new SimSeqHttpRequestQuestDataList { questId = questData.questData.questId } );
				phase++;
				break;

			case 202:
				SimJsonQuestDataList questDataList = (SimJsonQuestDataList)lastRequest.result;
				if( questDataList.res != 0 )
				{
					Done();
					break;
				}
				SimJsonQuestData jsonData = questDataList.quest[0];

				// 現在のウィンドウを破棄して詳細画面へ
				SimWindowInputResult result = new SimWindowInputResult();
				// Check leads to the gear selection window for this quest instead of the quest
				// detail window.
				result.nextWindow = new SimGearSelectWindow( 0, jsonData );
				result.changeType = SimWindowChangeType.Next;

				Done( result );
				break;

			// アイテム確認
			case 300:
				phase = 300;
				WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText( "tower_dialog_lock_2" ), SysUIPanelId.System ) );
				phase++;
				break;

			case 301:
				// 2 sends the reset; any other answer returns to button selection.
				switch( (int)lastRequest.result )
				{
				case 2:
					// リセットの通信
					phase++;
					break;

				case 1:
				default:
					// やめる
					phase = 100;
					break;
				}
				break;

			// リセットの通信
			case 302:
				WaitSequence( new SimSeqHttpRequestTowerQuestReset { towerQuestId = questData.towerQuestId } );
				phase++;
				break;

			case 303:
				if( !SimHttpUtil.IsSuccess( lastRequest ) )
				{
					// On failure the animation is hidden and the command ends.
					goto case 305;
				}

				// タワーの情報を再取得
				towerQuestList_ = new SimSeqHttpRequestTowerQuestList();
				phase++;
				break;

			case 304:
				// タワー探索リスト取得通信待ち
				if( !towerQuestList_.request.isDone )break;

				// 失敗していたらリトライ
				if( towerQuestList_.isFail )
				{
					// Retries the same way as cmdCreate until the list arrives.
					towerQuestList_ = new SimSeqHttpRequestTowerQuestList();
					break;
				}

				// クエストリストを保存
				jsonTowerQuestList_ = towerQuestList_.jsonResult;
				// The cells are rebuilt from the new list; when the command returns to cmdInput
				// case 0, the buttons are hooked to these cells.
				view_.SetupCells( jsonTowerQuestList_, false );

				// After this confirmation closes, phase 305 hides the reset animation.
				WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText( "tower_dialog_lock_3", questData.bestFloor ), SysUIPanelId.System ) );
				phase++;
				break;

			case 305:
				phase = 305;
				WaitCommand( view_, view_.cmdHideResetAnimation );
				phase++;
				break;

			case 306:
				Done();
				return;

			// やめる
			case 400:
				phase = 400;
				WaitCommand( view_, view_.cmdHideResetAnimation );
				phase++;
				break;

			case 401:
				Done();
				return;
			}
		}

		/// <summary>
		/// Set by the reset panel handlers; resetButton_ is 0 for check, 1 for reset and 2 for
		/// close.
		/// </summary>
		bool isPressReset_;
		int resetButton_;


		private SimTowerQuestView view_;
		private int playSinarioNo_;
		private SimWindowInputResult inputResult_;
		private SimSeqHttpRequestTowerQuestList towerQuestList_;
		private SimJsonTowerQuestList jsonTowerQuestList_;
		private SysCommandRequest cmdRequest_;
		private SimSeqHttpRequestItemGet itemGet_;
		private bool showResult_;
		private bool openPreCondition_;
	}
}
