/*
 * Creates a URL-invite multiplayer room and waits for someone to join it. cmdCreate sends the room
 * settings to the server, keeps the reply's mid in SimSNSHandler.my_mid and builds the view from
 * that reply. cmdInput then listens to the copy, invite and help buttons while also watching
 * SimSNSHandler. Once an incoming link is handled as host, it asks the server to start the battle
 * and moves on to a SimQuestRoomWindow. SimSNSHandler.restart is set false before the app is left
 * for the clipboard or a browser, and set true again on exit or destruction.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation {
	/// <summary>
	/// シミュレーション：URLマルチルーム作成画面.
	/// </summary>
	public class SimURLMultiRoomCreateWindow : SimWindowBase {
		int questId_;
		int deckNo_;
		bool rec_;
		bool invite_;
		bool isLocked_;
		int keyword_;
		string comment_;
		int requirement_;
		bool autoDisable_;
		bool continueLimited_;
		bool premium_;
		SimJsonURLMultiCreate jsonMultiCreate_;
		SimJsonURLMultiBattleStart jsonMultiStart_;

		SimURLMultiRoomCreateView view_;
		SimWindowInputResult inputResult_;
		SysCommandRequest cmdRequest_;

		public SimURLMultiRoomCreateWindow(int questId, int deckNo, bool rec, bool invite, bool isLocked, int keyword, string comment, int requirement, bool autoDisable, bool continueLimited, bool premium){
			questId_ = questId;
			deckNo_ = deckNo;
			rec_ = rec;
			invite_ = invite;
			isLocked_ = isLocked;
			keyword_ = keyword;
			comment_ = comment;
			requirement_ = requirement;
			autoDisable_ = autoDisable;
			continueLimited_ = continueLimited;
			premium_ = premium;
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		public override SimViewBase OnInitialize(){
			menuTitle = SysTextData.GetText( "title_url_multi_invite" );

			view_ = new SimURLMultiRoomCreateView();

			return view_;
		}

		protected override void OnDestroy(){
			SimSNSHandler.restart = true;
			base.OnDestroy ();
		}

		/// <summary>
		/// 作成.
		/// </summary>
		public override void cmdCreate(){
			switch( phase ){
			case 0:
				phase = 0;
				// Flags are sent to the server as 1 or 0; auto is inverted, so autoDisable true
				// sends auto = 0.
				WaitSequence (new SimSeqHttpRequestURLMultiCreate () {
					questId = questId_,
					deckNo = deckNo_,
					rec = rec_ ? 1 : 0,
					invite = invite_ ? 1 : 0,
					isPassword = isLocked_ ? 1 : 0,
					password = keyword_,
					comment = comment_,
					requirement = requirement_,
					campaign_id = "monstergear_invite",
					platform = 1,
					auto = autoDisable_ ? 0 : 1,
					continueLimit = continueLimited_ ? 1 : 0,
					premium = premium_ ? 1 : 0
				});
				++phase;
				break;

			case 1:
				if (SimHttpUtil.IsFail (lastRequest)) {
					// A failed create ends the window with SimWindowInputResult.Bookmark, and no
					// view is built.
					Done (SimWindowInputResult.Bookmark);
					return;
				}
				jsonMultiCreate_ = (SimJsonURLMultiCreate)lastRequest.result;
				SimSNSHandler.my_mid = jsonMultiCreate_.mid;
				// The reply is handed to the base creation command as its argument;
				// SimURLMultiRoomCreateView.cmdCreate casts args[0] to this same type.
				SelfCommand( base.cmdCreate, jsonMultiCreate_ );
				++phase;
				break;

			case 2:
				Done( null );
				return;
			}
		}
		
		/// <summary>
		/// 入力.
		/// </summary>
		public override void cmdInput(){
			switch( phase ){
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				addCallback_ ();
				SimUIManager.BeginAcceptButtonPress ();
				++phase;
				break;

			case 1:
				// The link handler takes priority over the buttons: as host the window goes on to
				// start the battle, otherwise Application.LoadLevel(0) reloads the first scene.
				if (SimSNSHandler.isHandled) {
					if (SimSNSHandler.isHost) {
						goto case 200;
					}
					Application.LoadLevel (0);
					return;
				}
				if( cmdRequest_ != null ){
					goto case 100;
				}
				// OnPressHelp may already have set inputResult_; in that case its result is used
				// instead of polling SimUIManager.
				if( inputResult_ == null ){
					inputResult_ = SimUIManager.inputResult;
					if( inputResult_ == null ){
						return;
					}
				}
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				SimSNSHandler.restart = true;
				Done (inputResult_);
				break;

			case 100:
				phase = 100;
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				WaitRequest (cmdRequest_);
				++phase;
				break;

			case 101:
				// Copy and invite finish with null, so they land back in case 0, which re-attaches
				// the callbacks and keeps waiting.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null) {
					SimSNSHandler.restart = true;
					Done (inputResult_);
					break;
				}
				goto case 0;

			case 200:
				phase = 200;
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				++phase;
				break;

			case 201:
				// Clearing the flag keeps case 1 from jumping straight back here when input
				// resumes after an expired or failed start.
				SimSNSHandler.isHandled = false;
				SimSNSHandler.restart = true;
				WaitSequence (new SimSeqHttpRequestURLMultiBattleStart () { mid = jsonMultiCreate_.mid, clientRec = 0 });
				++phase;
				break;

			case 202:
				jsonMultiStart_ = (SimJsonURLMultiBattleStart)lastRequest.result;
				// An expired room shows the confirmation and sets phase to 0 with no ++, so case 0
				// re-arms input once the dialog closes. A failure re-arms at once. Otherwise the
				// window moves on to the room with isURLMulti set.
				if (jsonMultiStart_.expired) {
					WaitSequence( SimSeqMessageDialog.CreateConfirm( SysTextData.GetText( "url_multi_room_expired" ), SysUIPanelId.Dialog ) );
					phase = 0;
				}
				else if( SimHttpUtil.IsFail (lastRequest) ){
					goto case 0;
				}
				else {
					Done (new SimWindowInputResult () {
						changeType = SimWindowChangeType.Next,
						nextWindow = 
							new SimQuestRoomWindow(
								jsonMultiStart_.questData,
								new SimQuestRoomInfo() {
									questId = jsonMultiStart_.questId,
									deckId = jsonMultiStart_.deckNo,
									msHost = jsonMultiStart_.msHost,
									msPort = jsonMultiStart_.msPort,
									isLocked = jsonMultiStart_.isPassword,
									keyword = jsonMultiStart_.password,
									isURLMulti = true,
									maxPlayer = jsonMultiStart_.questData.QuestQualifyData.multi.Length > 0 ? jsonMultiStart_.questData.QuestQualifyData.multi [0] : 0,
									requirementId = jsonMultiStart_.requirement,
									comment = jsonMultiStart_.comment,
									auto = jsonMultiStart_.auto,
									continueLimit = jsonMultiStart_.continueLimit,
									superMulti = jsonMultiStart_.superMulti,
									superMultiMessage = jsonMultiStart_.superMultiMessage
								},
								false
							)
					});
				}
				break;
			}
		}

		/// <summary>
		/// コピー.
		/// </summary>
		private void cmdCopy() {
			switch (phase) {
			case 0:
				// コピーすると、自動で画面に戻ってくるため、アウトゲームから再開したものとして扱わない
				SimSNSHandler.restart = false;
				CopyClipBoardPlugin.SetClipBoard (jsonMultiCreate_.message);
				WaitSequence (SimSeqMessageDialog.CreateClose (SysTextData.GetText ("url_multi_message_copied"), SysUIPanelId.Dialog));
				++phase;
				break;

			case 1:
				Done (null);
				break;
			}
		}

		/// <summary>
		/// ライン招待.
		/// </summary>
		private void cmdInvite() {
			switch (phase) {
			case 0:
				phase = 0;
				WaitSequence (
					new SimSeqMessageDialog (
						SysTextData.GetText ("url_multi_line_open_message"),
						SimDialogButtonInfo.Cancel,
						new SimDialogButtonInfo () {
							text = SysTextData.GetText ("url_multi_line_open"),
							color = SimDialogButtonColor.Green
						},
						null
					)
                );
				++phase;
				break;

			case 1:
				// A dialog result of 1 ends without leaving the app; any other result copies the
				// message, clears restart and opens line_url in the external browser.
				if ((int)lastRequest.result == 1) {
					Done (null);
					return;
				}
				CopyClipBoardPlugin.SetClipBoard (jsonMultiCreate_.message);
				SimSNSHandler.restart = false;
				ExternalBrowser.SafeOpenURL( jsonMultiCreate_.line_url );
				++phase;
				break;

			case 2:
				Done (null);
				break;
			}
		}

		/// <summary>
		/// コールバックを追加.
		/// </summary>
		private void addCallback_() {
			// Each += here is paired with a -= in removeCallback_, which cmdInput calls before
			// every exit or wait, so re-entering case 0 does not attach the handlers twice.
			view_.buttonCopy.onPressOn += OnPressCopy;
			view_.buttonLine.onPressOn += OnPressInvite;
			view_.buttonHelp.onPressOn += OnPressHelp;
		}

		/// <summary>
		/// コールバックを削除.
		/// </summary>
		private void removeCallback_() {
			view_.buttonCopy.onPressOn -= OnPressCopy;
			view_.buttonLine.onPressOn -= OnPressInvite;
			view_.buttonHelp.onPressOn -= OnPressHelp;
		}

		/// <summary>
		/// OnPressCopyイベントハンドラ.
		/// </summary>
		private void OnPressCopy( int buttonNo ){
			cmdRequest_ = SelfCommandParallel (cmdCopy);
		}

		/// <summary>
		/// OnPressInviteイベントハンドラ.
		/// </summary>
		private void OnPressInvite( int buttonNo ){
			cmdRequest_ = SelfCommandParallel (cmdInvite);
		}

		/// <summary>
		/// OnPressHelpイベントハンドラ.
		/// </summary>
		private void OnPressHelp( int buttonNo ){
			// Help runs no command; the web view window's result becomes the input result, and
			// cmdInput returns it on its next pass.
			inputResult_ = SimWebViewWindow.Create(41);
		}
	}
}
