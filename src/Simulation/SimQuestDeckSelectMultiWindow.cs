/*
 * Runs the deck-selection step of a multiplayer quest, from fetching the player's decks to asking
 * the server to start the multi battle and opening the room window. The constructor loads the
 * stored room-key state and puts the quest data and flags into SimParamManager. OnInitialize
 * starts the deck-data request, and cmdCreate waits for it, stores the decks in SimParamManager
 * and builds one change flag per deck. cmdInput is a phase state machine: button handlers only set
 * fields (battleStart_, inputResult_, cmdRequest_, isInitTrade_), and phase 101 polls them each
 * call. Edited decks are flagged in requestChangeDeck_ and sent together by requestChangeEquip,
 * before the battle starts or when a dialog closes.
 */
using UnityEngine;
using DRAROTEC;
using System;
using System.Collections.Generic;

namespace Simulation
{
	public class SimQuestDeckSelectMultiWindow : SimWindowBase
	{
		/// <summary>
		/// Created in OnInitialize; its buttons are wired by addCallback_ and unwired by
		/// removeCallback_.
		/// </summary>
		private SimQuestDeckSelectMultiView	view_				= null;
		/// <summary>
		/// Any non-null value seen in phase 101 ends the input round: a button handler's window
		/// change, or the room window built after a successful battle start.
		/// </summary>
		private SimWindowInputResult		inputResult_		= null;
		/// <summary>
		/// Set by the gear-bonus button; phase 101 sends any non-null value to phase 600, which
		/// waits for it.
		/// </summary>
		private SysCommandRequest			cmdRequest_			= null;
		private bool						isLocked_			= false;
		/// <summary>
		/// A negative keyword means none is set yet; OnPressRoomKeyLock opens the keyword window
		/// instead of toggling the lock in that case.
		/// </summary>
		private int							keyword_			= -1;
		private SimJsonQuestData			questData_			= null;
		private bool						friendOnly_			= false;
		private bool						useRoomKey_			= false;
		private SimSeqHttpRequestQuestMultiBattleStart	httpRequest_ = null;
		private SimSeqGetLocationAcceptUserDeny 		location_ = null;
		private SimLocationResult						locationResult_ = null;
		/// <summary>
		/// Set only by OnPressOK; phase 101 clears it and starts the equip-save, power-check,
		/// location and battle-start chain.
		/// </summary>
		private bool						battleStart_		= false;
		/// <summary>
		/// Cleared once its result is copied, so a repeat of cmdCreate phase 0 skips straight to
		/// the base creation.
		/// </summary>
		private SimSeqHttpRequestGetDeckData	deckDataRequest_	= null;
		/// <summary>
		/// Indexed by deckId - 1, like every other deck lookup here; an edit sets its deck's flag,
		/// and requestChangeEquip sends that deck and clears the flag.
		/// </summary>
		private List<bool> requestChangeDeck_ = new List<bool>();    // デッキ変更リクエストフラグリスト
		private SimSeqHttpRequestChangeEquip changeRequest_ = null;    // 装備変更リクエスト
		/// <summary>
		/// Set by InitEquipChangeReset; phase 101 checks it before any other input and routes to
		/// phase 500.
		/// </summary>
		private bool isInitTrade_ = false;    // 初期装備交換演出フラグ
		private bool disableURLMulti_ = false;
		/// <summary>
		/// Set when the NPC action dialog opens; cmdInput phase 0 consumes it once the dialog
		/// returns, so the save request is sent only after that dialog.
		/// </summary>
		private bool isClose = false;

		public SimQuestDeckSelectMultiWindow(SimJsonQuestData questData, bool friendOnly = false, bool disableURLMulti = false)
		{
			questData_ = questData;
			friendOnly_ = friendOnly;
			// The room key is shown and wired only when the quest is not friend-only.
			useRoomKey_ = !friendOnly;
			disableURLMulti_ = disableURLMulti;
			// Restores the saved lock state and keyword, so the room-key panel starts as the
			// player last left it.
			SimUIQuestMenuRoomKey.Load( out isLocked_, out keyword_ );

			// 契約デッキに依存しないように
			SimParamManager.jsonQuestData = questData_;
			SimParamManager.questFriendOnry = friendOnly_;
			SimParamManager.questURLMulti = disableURLMulti_; // URLマルチフラグ
		}

		/// <summary>
		/// The deck-data request starts here so that cmdCreate phase 0 can wait for it before the
		/// base view creation runs.
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			SetBGM( "bgm_sim_quest" );
			menuTitle = SysTextData.GetText("title_quest_deck_select");
			view_ = new SimQuestDeckSelectMultiView(useRoomKey_, questData_);
			deckDataRequest_ = new SimSeqHttpRequestGetDeckData {
				questId = questData_.questId
			};
			isInitTrade_ = false;    // 初期装備交換演出フラグ
			return view_;
		}
		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				// Returning without advancing the phase makes the next call repeat this check
				// until the request has finished.
				if(deckDataRequest_ != null) {
					if(!deckDataRequest_.request.isDone)
						return;
					SimParamManager.jsonDeckDatas = deckDataRequest_.jsonResult.deckData;
					SimParamManager.mainDeckNo = deckDataRequest_.jsonResult.mainDeckNo;
					deckDataRequest_ = null;
				}
				// The base creation runs only after the fetched decks are in SimParamManager, so
				// whatever it builds reads the new deck list.
				SelfCommand(base.cmdCreate, args);
				++phase;
				break;
			case 1:
				if(useRoomKey_)
					view_.roomKey.Setup(isLocked_,keyword_);

				// コピーした場合等はURLマルチボタン無効
				if(disableURLMulti_)
					view_.buttonInvite.isDisplay = false;

				var questBaseData = SimBaseDataUtil.GetBaseData(questData_);
				// The gear-bonus button works only when the quest has base data and that data does
				// not set noGearBonus.
				view_.buttonGearBonus.isEnable = (questBaseData != null && !questBaseData.noGearBonus);

				// チュートリアルの矢印表示
				TutorialLayout();

				view_.SetupQuestLimitation( questData_.QuestQualifyData );

				// One false flag per fetched deck, so that index i stands for deckId i + 1.
				for( var i = 0; i < SimParamManager.jsonDeckDatas.Length; ++i)
				{
					requestChangeDeck_.Add( false );
				}

				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			switch(phase)
			{
			case	0:
				SimUIManager.ticker.Setup( 10026 );
				SelfCommand( base.cmdShow, args );
				++phase;
				break;
			case	1:
				Done();
				break;
			}
		}

		public override void cmdInput()
		{
			SimQuestKeywordInputResult res;
			switch( phase )
			{
			case	0:
				phase	= 0;

				// 受注拒否が可能なクエストの場合、クエストから戻って来たときに反映。
				view_.questDeckSelect.comment = (view_.requireCheck == true) ? SimQuestRequirement.comment : null;

				// Only the keyword window returns this result type; after any other child window
				// the cast gives null and the current lock and keyword stay.
				res = SimWindowManager.lastInputResult.result as SimQuestKeywordInputResult;
				if(res != null) {
					isLocked_ = res.isLocked;
					keyword_ = res.keyword;
				}
				if(useRoomKey_)
					view_.roomKey.Setup(isLocked_,keyword_);
				
				// NPC アクション表示モード復帰
				if (this.isClose == true)
				{
					// This block runs only on the first return after the NPC action dialog: it
					// redraws the AI type, marks the deck and sends its equipment, waiting for the
					// request if one was built.
					this.isClose = false;

					// NPC アクション表示用
					this.view_.questDeckSelect.updateDeckAiType_(SimParamManager.jsonDeckDatas[this.view_.questDeckSelect.deckId - 1]);

					this.requestChangeDeck_[(this.view_.questDeckSelect.deckId - 1)] = true;

					// Passing the shown deckId also makes it the active deck if it differs from
					// the stored one.
					this.requestChangeEquip( this.view_.questDeckSelect.deckId );

					if(this.changeRequest_ != null)
						WaitSequence( this.changeRequest_ );
				}

				goto case 100;
			case	100:
				phase = 100;
				// Clearing these every round stops a result from the last round, such as a
				// cancelled OK, from ending this round at once.
				this.inputResult_ = null;
				this.battleStart_ = false;
				this.cmdRequest_  = null;

				// Paired with removeCallback_ on every path out of phase 101, so handlers do not
				// pile up each time the loop comes back here.
				this.addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				++this.phase;
				break;
			case	101:
				// Checked in order: the initial-equipment trade, then the gear-bonus dialog, then
				// OK or any other button result.
				if(this.isInitTrade_) {
					goto case 500;
				} else if(cmdRequest_ != null) {
					goto case 600;
				}

				// After OK, inputResult_ is not read from SimUIManager, so only the battle-start
				// chain runs.
				if(!battleStart_ && inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
					if(inputResult_ == null)
						return;
				}
				MultiTutorialBack();
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				if(SimUIManager.tutorialArrow != null)
					WaitCommand( SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy );

				// Any non-OK result, such as opening the keyword, requirement or invite window,
				// ends input with that window change.
				if(!battleStart_) {
					Done(inputResult_);
				} else {
					// 装備確定時に契約デッキと異なっていたらリクエスト
					battleStart_ = false;

					// If no deck is flagged (or a tutorial is running), no request is built and
					// the flow goes straight to the power check.
					this.requestChangeEquip( view_.questDeckSelect.deckId );

					if(this.changeRequest_ != null) {
						goto case 400;
					} else {
						goto case 200;
					}
				}
				break;
			case	200:
				phase = 200;
				var questBaseData = SimBaseDataUtil.GetQuestBaseData(questData_.questId);
				var deck = Array.Find( SimParamManager.jsonDeckDatas, p => p.deckId == view_.deckId );
				// Compares the quest's recommended power with the first hunter of the chosen deck;
				// for example, 5000 against 4200 shows the yes/no warning, while 5000 against 5000
				// goes straight on.
				if(questBaseData.recommend > deck.hunterData[0].totalPower) {
					WaitSequence( SimSeqMessageDialog.CreateYesNo( SysTextData.GetText("quest_attention_title"), SysTextData.GetText("quest_attention_message"), SysUIPanelId.Dialog ) );
					++phase;
					break;
				} else {
					phase = 300;
				}
				goto case 300;
			case	201:
				// Only a dialog result of 2 goes on to the location step; any other answer re-arms
				// input in phase 100.
				if((int)lastRequest.result != 2)
					goto case 100;
				goto case 300;
			case	300:
				phase		= 300;
				location_	= new SimSeqGetLocationAcceptUserDeny(false);
				WaitSequence( location_ );
				++phase;
				break;
			case	301:
				locationResult_ = (SimLocationResult)location_.request.result;
				// On failure, questRetry turns the exit into Exit instead of Back and is cleared
				// so it applies once.
				if(!locationResult_.succeed) {
					if(SimParamManager.questRetry) {
						SimParamManager.questRetry = false;
						Done( SimWindowInputResult.Exit );
					} else {
						Done( SimWindowInputResult.Back );
					}
					break;
				}
				// auto is 0 and premium is 0 only when the requirement check is on and the
				// matching setting asks for it; with the check off the request uses auto 1,
				// continueLimit 0 and premium 1.
				httpRequest_	= new SimSeqHttpRequestQuestMultiBattleStart {
					questId		= questData_.questId,
					pos_x		= locationResult_.latitude,		
					pos_y		= locationResult_.longitude,		
					rec			= 0,
					auto		= (view_.requireCheck == true && SimQuestRequirement.autoDisable == true) ? 0 : 1,		// 0:オート禁止
					continueLimit = (view_.requireCheck == true && SimQuestRequirement.continueLimited == true) ? 1 : 0,	// 1:コンテニュー回数制限
					premium		= (view_.requireCheck == true && SimQuestRequirement.multiBonus == false) ? 0 : 1,	// 0:マルチボーナスなし
				};
				if(view_.requireCheck == true) {
					httpRequest_.comment		= SimQuestRequirement.comment;
					httpRequest_.requirement	= SimQuestRequirement.selectedId;
				} else {
					// Requirement 1 is what is sent whenever the requirement check is off.
					httpRequest_.requirement	= 1;
				}
				++phase;
				break;
			case	302:
				if(!httpRequest_.request.isDone)
					return;
				if( SimHttpUtil.GetResCode(httpRequest_.request) == 160004 )
				{
					// 160004	ギルド未加入
					SimWindowInputResult	endijoResult	= new SimWindowInputResult {
							changeType	= SimWindowChangeType.Top,
							nextWindow	= new SimGuildWindow (null, SimGuildWinodwType.Home, false)
						};
					Done( endijoResult );
					break;
				}
				else
				if(httpRequest_.isFail) {
					if(SimParamManager.questRetry) {
						SimParamManager.questRetry = false;
						Done( SimWindowInputResult.Exit );
					} else {
						Done( SimWindowInputResult.Back );
					}
					break;
				}
				SimJsonQuestMultiBattleStart		jsonResult	= httpRequest_.jsonResult;
				// The room settings repeat the flags sent to the server, and maxPlayer takes the
				// first entry of the multi list, or 0 when the list is empty.
				inputResult_	= new SimWindowInputResult {
					changeType	= SimWindowChangeType.Next,
					nextWindow	= new SimQuestRoomWindow( questData_, new SimQuestRoomInfo {
																	questId = questData_.questId,
																	deckId  = view_.deckId,
																	isLocked = isLocked_,
																	keyword = keyword_,
																	friendOnly = friendOnly_,
																	msHost  = jsonResult.msHost,
																	msPort  = jsonResult.msPort,
																	maxPlayer = (questData_.QuestQualifyData.multi.Length > 0) ? questData_.QuestQualifyData.multi[0] : 0, // 募集人数
																	comment = (view_.requireCheck == true) ? SimQuestRequirement.comment : string.Empty,
																	requirementId = (view_.requireCheck == true) ? SimQuestRequirement.selectedId : 1,
																	auto = (view_.requireCheck == true && SimQuestRequirement.autoDisable == true) ? 0 : 1, // 0:オート禁止
																	continueLimit = (view_.requireCheck == true && SimQuestRequirement.continueLimited == true) ? 1 : 0,	// 1:コンテニュー回数制限
																	superMulti	= jsonResult.superMulti,
																	superMultiMessage = jsonResult.superMultiMessage,
																}, false )
				};
				Done(inputResult_);
				break;

			// 装備変更開始
			case 400:
				phase = 400;
				// Breaking without changing the phase keeps polling this request on later calls.
				if(!this.changeRequest_.request.isDone) {
					break;
				} else {
					// 装備変更失敗ワークアラウンド用にレスポンスコードチェック追加
					if(this.changeRequest_.resCode == 0)
					{
						// On response code 0 the server's deck list replaces the local one and the
						// chosen deck is redrawn before the power check; any other code drops the
						// request and re-arms input without starting the battle.
						SimParamManager.jsonDeckDatas = this.changeRequest_.jsonResult.deckData;
						this.changeRequest_ = null;

						int idx = view_.questDeckSelect.deckId - 1;
						view_.questDeckSelect.changeDeckDisplay_( SimParamManager.jsonDeckDatas[ idx ] );

						goto case 200;
					} else {
						this.changeRequest_ = null;
					}
				}
				goto case 100;
			case 500:
				phase = 500;
				this.removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				// Deck number 0 sends the flagged equipment without changing the active deck.
				this.requestChangeEquip(0);
				this.isInitTrade_ = false;
				// With nothing to send, the deck display that OnPressChange put off is redrawn
				// now.
				if(this.changeRequest_ == null) {
					view_.questDeckSelect.changeDeckDisplay_( SimParamManager.jsonDeckDatas[ view_.questDeckSelect.deckId - 1 ] );
					goto case 100;
				}
				this.WaitSequence( this.changeRequest_ );

				++this.phase;
				break;
			case 501:
				if(!this.changeRequest_.request.isDone) {
					break;
				} else {
					// 装備変更失敗ワークアラウンド用にレスポンスコードチェック追加
					if(this.changeRequest_.resCode == 0)
					{
						SimParamManager.jsonDeckDatas = this.changeRequest_.jsonResult.deckData;
						changeRequest_ = null;

						int idx = view_.questDeckSelect.deckId - 1;
						view_.questDeckSelect.changeDeckDisplay_( SimParamManager.jsonDeckDatas[ idx ] );

						// Both results fall through to re-armed input; only code 0 first takes the
						// server's deck list and redraws.
						phase = 100;
					} else {
						this.changeRequest_ = null;
					}
				}
				goto case 100;
			case 600:
				phase = 600;
				this.removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				// The gear-bonus dialog's own request is awaited here, with input callbacks
				// already removed.
				WaitRequest(this.cmdRequest_);
				++this.phase;
				break;
			case 601:
				// A window-change result from the dialog ends input; anything else goes back to
				// accepting buttons.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if(inputResult_ != null) {
					Done(inputResult_);
					break;
				}
				goto case 100;
			}
		}

		private void addCallback_()
		{
			// Every handler takes a button number; OnPressChange is the only one that reads it.
			view_.buttonOK.onPressOn += OnPressOK;
			view_.buttonInvite.onPressOn += OnPressInvite;
			view_.buttonRequirement.onPressOn += OnPressRequirement;
			view_.buttonRequirementCheck.onPressOn += OnPressRequirementCheck;
			view_.buttonGearBonus.onPressOn += OnPressGearBonus;
			view_.questDeckSelect.buttonLeft.onPressOn += OnPressLeft;
			view_.questDeckSelect.buttonRight.onPressOn += OnPressRight;
			view_.questDeckSelect.scrollView.enabled = true;
			// The room-key buttons are wired only when the room-key panel was set up.
			if(useRoomKey_)
				view_.roomKey.button.onPressOn += OnPressRoomKey;
			if(useRoomKey_)
				view_.roomKey.buttonLock.onPressOn += OnPressRoomKeyLock;
			view_.questDeckSelect.buttonChange1.onPressOn += OnPressChange;
			// These numbers tell OnPressChange which hunter slot to swap with slot 0: 0 means slot
			// 1, 1 means slot 2.
			view_.questDeckSelect.buttonChange1.buttonNo = 0;
			view_.questDeckSelect.buttonChange2.onPressOn += OnPressChange;
			view_.questDeckSelect.buttonChange2.buttonNo = 1;

			// NPC アクション選択ボタンコールバック登録
			this.view_.buttonAiType.onPressOn += this.OnPressNpcActionDialog;
		}
		private void removeCallback_()
		{
			view_.buttonOK.onPressOn -= OnPressOK;
			view_.buttonInvite.onPressOn -= OnPressInvite;
			view_.buttonRequirement.onPressOn -= OnPressRequirement;
			view_.buttonRequirementCheck.onPressOn -= OnPressRequirementCheck;
			view_.buttonGearBonus.onPressOn -= OnPressGearBonus;
			view_.questDeckSelect.buttonLeft.onPressOn -= OnPressLeft;
			view_.questDeckSelect.buttonRight.onPressOn -= OnPressRight;
			// Scrolling is turned off together with the buttons, so the shown deck cannot change
			// while a request or dialog is pending.
			view_.questDeckSelect.scrollView.enabled = false;
			if(useRoomKey_)
				view_.roomKey.button.onPressOn -= OnPressRoomKey;
			if(useRoomKey_)
				view_.roomKey.buttonLock.onPressOn -= OnPressRoomKeyLock;
			view_.questDeckSelect.buttonChange1.onPressOn -= OnPressChange;
			view_.questDeckSelect.buttonChange2.onPressOn -= OnPressChange;

			// NPC アクション選択ボタンコールバック解除
			this.view_.buttonAiType.onPressOn -= this.OnPressNpcActionDialog;
		}

		private void OnPressOK( int buttonNo )
		{
			// Only sets the flag; the next poll in phase 101 acts on it.
			battleStart_ = true;
		}
		private void OnPressInvite( int buttonNo )
		{
			// Unlike the battle-start request, the invite window gets the auto and continue
			// settings as booleans, and multiBonus falls back to true when the requirement check
			// is off.
			inputResult_	= new SimWindowInputResult {
				changeType	= SimWindowChangeType.Next,
				nextWindow	= new SimURLMultiRoomCreateWindow( questData_.questId, view_.deckId, false,
															   !SimParamManager.jsonVersionCheck.hideInvite,
					                                           isLocked_,keyword_,
					                                           (view_.requireCheck == true) ? SimQuestRequirement.comment : string.Empty,
					                                           (view_.requireCheck == true) ? SimQuestRequirement.selectedId : 1,
					                                           (view_.requireCheck == true && SimQuestRequirement.autoDisable == true) ? true : false,
					                                           (view_.requireCheck == true && SimQuestRequirement.continueLimited == true) ? true : false,
					                                           (view_.requireCheck == true) ? SimQuestRequirement.multiBonus : true
				                                          )
			};
		}

		private void OnPressRoomKey( int buttonNo )
		{
			// ひとことキーワードウィンドウを開く
			inputResult_	= new SimWindowInputResult {
				changeType	= SimWindowChangeType.Open,
				nextWindow	= new SimQuestKeywordInputWindow( isLocked_,keyword_ )
			};
		}

		private void OnPressRequirementCheck( int buttonNo )
		{
			// The comment is shown only while the check is on.
			view_.requireCheck = !view_.requireCheck;
			view_.questDeckSelect.comment = (view_.requireCheck == true) ? SimQuestRequirement.comment : null;
		}

		private void OnPressRoomKeyLock( int buttonNo )
		{
			// With a keyword set, a press only toggles the lock and redraws the panel.
			if(keyword_ < 0) { // ひとことキーワードは設定済か？
				// ひとことキーワードウィンドウを開く
				inputResult_	= new SimWindowInputResult {
					changeType	= SimWindowChangeType.Open,
					nextWindow	= new SimQuestKeywordInputWindow( isLocked_,keyword_ )
				};
			} else {
				// キーワードロック状態切替
				isLocked_ = isLocked_ == false;
				view_.roomKey.Setup(isLocked_,keyword_);
			}
		}

		// 受注条件確認ウィンドウを開く
		private void OnPressRequirement( int buttonNo )
		{
			// Setting the check before the window opens lets cmdInput phase 0 show the requirement
			// comment when it returns.
			view_.requireCheck = true; // 受注拒否チェック済み
			inputResult_	= new SimWindowInputResult {
				changeType	= SimWindowChangeType.Open,
				nextWindow	= new SimQuestRequirementWindow()
			};
		}
		private void OnPressLeft( int buttonNo )
		{
			view_.questDeckSelect.Scroll(-1);
		}
		private void OnPressRight( int buttonNo )
		{
			view_.questDeckSelect.Scroll(+1);
		}

		private void OnPressGearBonus( int buttonNo )
		{
			var idx = view_.questDeckSelect.deckId;
			// Setting cmdRequest_ sends phase 101 to phase 600 to wait for this dialog.
			cmdRequest_ = new SimSeqGearCategoryBonusDetailDialog(SimParamManager.jsonDeckDatas[idx -1].hunterData).request;
		}

		/// <summary>
		/// チュートリアルの矢印表示のレイアウト
		/// </summary>
		private void TutorialLayout()
		{
			// クエストのチュートリアルで二回目移動の時
			if(SimParamManager.isSelectMultiMission == null || SimParamManager.isSelectMultiMission[0] == false) {
				// Returns unless the multi-mission tutorial flag array exists and its first entry
				// is true.
				return;
			}
			var model = questData_.questId;
			// The arrow goes on the OK button only for the quest whose id equals the transition
			// parameter fetched with 9.
			if(model == SimMissionUtil.GetTransitionParam(9) ) {
				WaitCommand( SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, view_.buttonOK.buttonRoot, true );
			}
		}

		/// <summary>
		/// マルチの同意後の戻る処理
		/// </summary>
		private void MultiTutorialBack()
		{
			// 決定以外の場合はフラグを落とす
			if(inputResult_ == null) {
				// With no result there is nothing to judge, so the tutorial flag is left alone.
				return;
			}
			// Leaving by anything other than Next, such as Back or opening a child window, clears
			// the first tutorial flag.
			if(inputResult_.changeType != SimWindowChangeType.Next) {
				if(SimParamManager.isSelectMultiMission != null) {
					SimParamManager.isSelectMultiMission[0] = false;
				}
			}
		}

		//////////////////////////////////////////////////////////////////////////////////////
		//! 装備新規作成ボタン
		//////////////////////////////////////////////////////////////////////////////////////
		private void OnPressChange( int buttonNo )
		{
			// Swaps the gear data of hunter slot 0 with slot 1 or slot 2, while face and gender
			// stay with the slot: if slot 0 has face A and slot 1 face B, after button 0 slot 0
			// holds the old slot 1 data with face A, and slot 1 holds the old slot 0 data with
			// face B.
			var idx = view_.questDeckSelect.deckId - 1;
			int face  = SimParamManager.jsonDeckDatas [idx].hunterData[0].face;
			int gender = SimParamManager.jsonDeckDatas [idx].hunterData[0].gender;
			int face2 = 0;
			int gender2 = 0;

			SimJsonHunterData work = null;
			if (buttonNo == 0)  // 槍
			{
				work = SimParamManager.jsonDeckDatas [idx].hunterData [0];
				face2 = SimParamManager.jsonDeckDatas [idx].hunterData[1].face;
				gender2 = SimParamManager.jsonDeckDatas [idx].hunterData[1].gender;

				SimParamManager.jsonDeckDatas[idx].hunterData[0] = SimParamManager.jsonDeckDatas [idx].hunterData[1];
				SimParamManager.jsonDeckDatas [idx].hunterData [0].face = face;
				SimParamManager.jsonDeckDatas [idx].hunterData [0].gender = gender;

				SimParamManager.jsonDeckDatas [idx].hunterData [1] = work;
				SimParamManager.jsonDeckDatas [idx].hunterData [1].face = face2;
				SimParamManager.jsonDeckDatas [idx].hunterData [1].gender = gender2;
			}
			else if (buttonNo == 1)  // 爆弾
			{
				work = SimParamManager.jsonDeckDatas [idx].hunterData [0];
				face2 = SimParamManager.jsonDeckDatas [idx].hunterData[2].face;
				gender2 = SimParamManager.jsonDeckDatas [idx].hunterData[2].gender;

				SimParamManager.jsonDeckDatas[idx].hunterData[0] = SimParamManager.jsonDeckDatas [idx].hunterData[2];
				SimParamManager.jsonDeckDatas [idx].hunterData [0].face = face;
				SimParamManager.jsonDeckDatas [idx].hunterData [0].gender = gender;

				SimParamManager.jsonDeckDatas [idx].hunterData [2] = work;
				SimParamManager.jsonDeckDatas [idx].hunterData [2].face = face2;
				SimParamManager.jsonDeckDatas [idx].hunterData [2].gender = gender2;
			}

			// Marks the edited deck so the next requestChangeEquip sends it.
			this.requestChangeDeck_ [idx] = true;

			// いずれかのキャラの武器IDが初期装備に合致 + 1
			this.weaponsCheck();

			// 装備交換演出チェック
			this.isInitTrade_ = false;    // 装備交換演出フラグ
			// weaponsCheck rebuilds any listed weapon at level 1 first, then this decides whether
			// the trade effect runs; when it does, phase 500 sends the change and redraws.
			InitEquipChangeReset(buttonNo);
			// The stored deckId is set back to the shown one, so the swapped deck stays tied to
			// its 1-based number.
			SimParamManager.jsonDeckDatas [idx].deckId = view_.questDeckSelect.deckId;

			// 装備交換演出中はデッキ画像の更新を遅らせる
			if(!this.isInitTrade_)
				view_.questDeckSelect.changeDeckDisplay_( SimParamManager.jsonDeckDatas[ idx ] );
		}

		/// <summary>
		/// 初期配布装備をレベル1で作り直す
		/// </summary>
		private void weaponsCheck()
		{
			// cnt is the slot position of each hunter: a weapon whose id is in isInitWeapons is
			// replaced in that same slot by a new level-1 gear of the id tied to the slot, and the
			// hunter's power is taken from the new gear.
			var idx = view_.questDeckSelect.deckId - 1;
			var cnt = 0;
			foreach (var sim in SimParamManager.jsonDeckDatas[idx].hunterData) {
				if (this.isInitWeapons (sim.weapon.id) == true && cnt == 0) {  // ランス
					var gear = SimGearLevelUtil.CreateGearData( 1110000000, 1 );
					SimParamManager.jsonDeckDatas [idx].hunterData[0].weapon = gear;
					SimParamManager.jsonDeckDatas [idx].hunterData[0].power = gear.power;
				} else if (this.isInitWeapons (sim.weapon.id) == true && cnt == 1) {  // ガンランス
					var gear = SimGearLevelUtil.CreateGearData( 1130000000, 1 );
					SimParamManager.jsonDeckDatas [idx].hunterData[1].weapon = gear;
					SimParamManager.jsonDeckDatas [idx].hunterData[1].power = gear.power;
				} else if (this.isInitWeapons (sim.weapon.id) == true && cnt == 2) {  // 笛
					var gear = SimGearLevelUtil.CreateGearData( 1140000000, 1 );
					SimParamManager.jsonDeckDatas [idx].hunterData[2].weapon = gear;
					SimParamManager.jsonDeckDatas [idx].hunterData[2].power = gear.power;
				}
				cnt++;
			}
		}

		/// <summary>
		/// 装備交換判定
		/// </summary>
		private void InitEquipChangeReset(int buttonNo)
		{
			var idx = view_.questDeckSelect.deckId - 1;
			var deck = SimParamManager.jsonDeckDatas[idx];
			// cnt is the slot just swapped with slot 0; with any buttonNo other than 0 or 1, slot
			// 1 and id 1130000000 are kept.
			var cnt = 1;
			var resetData = SimJsonGameBaseDataExtension.GetGearBaseData(SimParamManager.jsonGameBaseData, 1110000000);
			var deckData = SimJsonGameBaseDataExtension.GetGearBaseData (SimParamManager.jsonGameBaseData, 1130000000);

			// 上位装備を既所持の場合は配布されない＝＝装備交換なし
			if (buttonNo == 0) {
				cnt = 1;
				deckData = SimJsonGameBaseDataExtension.GetGearBaseData (SimParamManager.jsonGameBaseData, 1130000000);
			} else if (buttonNo == 1) {
				cnt = 2;
				deckData = SimJsonGameBaseDataExtension.GetGearBaseData (SimParamManager.jsonGameBaseData, 1140000000);
			}

			// The trade effect runs when slot 0 holds the 1110000000 weapon or the swapped slot
			// holds the id checked for that slot.
			if (deck.hunterData[0].weapon.id == resetData.id || deck.hunterData[cnt].weapon.id == deckData.id) {
				this.isInitTrade_ = true;
			}

		}

		/// <summary>
		/// 初期装備チェック
		/// </summary>
		private bool isInitWeapons(int id)
		{
			// True only for the three ids that weaponsCheck rebuilds.
			if (id == 1110000000 || id == 1130000000 || id == 1140000000) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// デッキの装備を変更したリクエストを送信
		/// </summary>
		private void requestChangeEquip( int deckNo = 0 )
		{
			// Cleared first, so a null result after the call means nothing needed sending.
			this.changeRequest_ = null;
			// リクエスト生成
			string	equip = string.Empty;
			
			//チュートリアル中は装備切り替え処理なし
			if (SimParamManager.jsonLoginData.nextTutorialId != 0) {
				// During a tutorial this returns before the loop, so the deck flags stay set for a
				// later call.
				return;
			}

			// Every flagged deck goes into one request, and its flag is cleared as it is added.
			for(int i = 0; i < this.requestChangeDeck_.Count; ++i)
			{
				if( this.requestChangeDeck_[i] == false )
					continue;
				this.requestChangeDeck_[i] = false;

				if(this.changeRequest_ == null)
					this.changeRequest_ = new SimSeqHttpRequestChangeEquip();
				// Each deck adds its number, then for each hunter: gender, the weapon, helmet,
				// armor and gauntlet unique ids, the NPC AI type, a core row count, and that many
				// rows of four core ids; every value ends with a comma.
				equip += ((i + 1).ToString() + ",");
				foreach( var h in SimParamManager.jsonDeckDatas[i].hunterData )
				{
					equip += (h.gender.ToString() + ",");
					equip += (h.weapon.uniqueId.ToString() + ",");
					equip += (h.helmet.uniqueId.ToString() + ",");
					equip += (h.armor.uniqueId.ToString() + ",");
					equip += (h.gauntlet.uniqueId.ToString() + ",");
					// NPC アクションタイプ
					equip += (h.npcAiType.ToString() + ",");

					// For example, two weapon cores, one helmet core and none elsewhere give a
					// count of 2 and the rows "w0,h0,0,0," and "w1,0,0,0,", with 0 standing in for
					// a missing core.
					int coreMax = SimParamManager.Max(new int[]{
						h.moncoreWeapon.Length,
						h.moncoreHelmet.Length,
						h.moncoreArmor.Length,
						h.moncoreGauntlet.Length
					});
					equip += (coreMax.ToString() + ",");

					for (int j = 0; j < coreMax; j++)
					{
						equip += (h.moncoreWeapon.Length > j ? h.moncoreWeapon[j].uniqueId.ToString() + "," : "0,");
						equip += (h.moncoreHelmet.Length > j ?  h.moncoreHelmet[j].uniqueId.ToString() + "," : "0,");
						equip += (h.moncoreArmor.Length > j ?  h.moncoreArmor[j].uniqueId.ToString() + "," : "0,");
						equip += (h.moncoreGauntlet.Length > j ?  h.moncoreGauntlet[j].uniqueId.ToString() + "," : "0,");
					}
				}
			}
			if (this.changeRequest_ != null)
			{
				this.changeRequest_.equip = equip;
				// The active deck changes only for a nonzero number that differs from the stored
				// one; the home data and the player's hunter then follow that deck's first hunter.
				if (deckNo != SimParamManager.jsonHome.userParam.deckNo && deckNo != 0) {
					SimParamManager.jsonHome.userParam.deckNo = deckNo;
					SimParamManager.jsonPlayerData.hunter = SimParamManager.jsonDeckDatas[deckNo - 1].hunterData[0];
					this.changeRequest_.deckNo = deckNo;
				}
				// Every deck's name is sent as "number,name", not just the decks that changed.
				for(var deckCnt = 0; deckCnt < SimParamManager.jsonDeckDatas.Length; ++deckCnt)
				{
					this.changeRequest_.AddField( "deckName", (deckCnt + 1).ToString() + "," + SimParamManager.jsonDeckDatas[deckCnt].name );
				}
			}
		}

		private void OnPressNpcActionDialog( int buttonNo )
		{
			// NPC アクションダイアログウィンドウを開く
			var idx = view_.questDeckSelect.deckId - 1;
			// The dialog gets the shown deck, and the flag set below lets cmdInput send its
			// changes once the dialog closes.
			this.inputResult_ = new SimWindowInputResult {
				changeType	= SimWindowChangeType.Open,
				nextWindow	= new SimDeckNpcActionDialogWindow( SimParamManager.jsonDeckDatas[idx] )
			};

			// 優先レイヤー上げ
			SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);

			// クローズにアクションチェンジ通信を入れると、通信なしでも通信が走ってしまうので、フラグで判定
			this.isClose = true;

			// 通信を入れたいので、フラグ用意
			this.requestChangeDeck_[idx] = true;
		}

	}
}
