/*
 * Runs a multiplayer quest room: it connects to the room through the RpgNegotiator singleton,
 * copies member updates into the view, and turns negotiator callbacks and button presses into a
 * status value that cmdInput polls. cmdCreate first refreshes the quest list if none is cached,
 * then fills the view from the room info and requirement data. cmdInput registers the room
 * callbacks and connects, then waits in phase 200 for a status. That status leads to fetching
 * battle parameters and exiting, a kick confirmation, or leaving on cancel or error. cmdStamp runs
 * in parallel, swapping room callbacks for stamp-panel callbacks while a stamp is picked, and
 * keeps a saved recent-use history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using DRAROTEC;
using Rpg;
using DalreNor;

namespace Simulation
{
	public class SimQuestRoomWindow : SimWindowBase
	{
		/// <summary>
		/// Written by the callbacks (the OnStart delegate, OnPressKick, OnPressCancel,
		/// OnBattleError) and read in cmdInput phase 200 to choose the next phase; None means keep
		/// waiting.
		/// </summary>
		private enum InputStatus
		{
			None,
			Start,
			Kick,
			Cancel,
			Error,
		}

		/// <summary>
		/// The history list itself may grow, but only this many entries are shown on the history
		/// tab and written by save_.
		/// </summary>
		private const int NUM_HISTORY_STAMPS = 8;

		private InputStatus			status_;
		private string				status_message_;
		/// <summary>
		/// Member slot of the pending kick, shown 1-based in the dialog; status_spid_ holds that
		/// member's spid as captured when the button was pressed.
		/// </summary>
		private int					status_id_;
		private uint				status_spid_;
		
		private SimQuestRoomView		view_;
		private SimWindowInputResult	inputResult_;
		private bool					goHomeOnCancel_;
		
		private SimQuestRoomInfo						roomInfo_;
		/// <summary>
		/// Guards addCallback_ and removeCallback_ so room handlers are never subscribed twice or
		/// removed when absent.
		/// </summary>
		private bool									setCallback_;
		private bool									battleStart_;
		private SimJsonQuestData						questData_;
		private SimSeqHttpRequestQuestMultiBattleParameter	reqBattleParameter_;
		private SimSeqHttpRequestQuestList				questList_;
		private SimSeqHttpRequestStampList				stampList_;
		private int										parameterId_;
		private SimSeqMessageDialog						kickDialog_;
		private SimSeqWebViewDialog						webviewDialog_;
		private int[]									stampIds_;
		/// <summary>
		/// Stamp panel state: 0 while waiting for a choice, -1 when the panel was closed, otherwise
		/// the number of the pressed stamp button.
		/// </summary>
		private int										stampId_;
		private bool									isHistory_;
		/// <summary>
		/// Most recent first with no duplicates, because cmdStamp removes a stamp before inserting
		/// it at the front.
		/// </summary>
		private List<int>								stampHistories_ = new List<int>();

		public SimQuestRoomWindow(SimJsonQuestData questData, SimQuestRoomInfo roomInfo, bool goHomeOnCancel = false)
		{
			questData_    = questData;
			roomInfo_     = roomInfo;
			goHomeOnCancel_ = goHomeOnCancel;
			// History is read in the constructor, so the history tab has data before the panel is
			// first opened.
			load_();
		}

		public override SimViewBase OnInitialize()
		{
			SetBGM("bgm_sim_quest");

			// メニューの設定
			menuTitle    = SimQuestUtil.GetQuestTitleOneLine(questData_.questId);
			hideBack     = true;

			// 独自描画作成
			view_         = new SimQuestRoomView();

  			// The quest list is fetched only when none is cached; cmdCreate phase 0 waits for it.
  			if (SimParamManager.jsonQuestList == null) {
  				questList_ = new SimSeqHttpRequestQuestList { potato = SysAccount.accountId };
  			}

			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase) {
			case 0:
				// 受注一覧 最新のデータを取得しなおす
				if (questList_ != null) {
					// Polled each frame; returning keeps phase 0 until the request finishes.
					if (!questList_.request.isDone) return;
					if (questList_.isFail) {
						// データ取得失敗 リトライ
						questList_ = new SimSeqHttpRequestQuestList { potato = SysAccount.accountId };
						return;
					} else {
						// Cached for later use, including the isNewQuest check in cmdInput phase
						// 301.
						SimParamManager.jsonQuestList = questList_.jsonResult;
						questList_ = null;
					}
				}
				SelfCommand(base.cmdCreate, args);
				phase++;
				break;
			case 1:
				// 表示の初期化
				view_.buttonStart.isEnable = false;
				view_.SetupQuestLimitation(questData_.QuestQualifyData);
				view_.buttonGearBonus.isEnable = !SimBaseDataUtil.GetBaseData(questData_).noGearBonus;

				view_.buttonCancel.isEnable = false;
				foreach (SimUIQuestRoomMember member in view_.questRoom.members) {
					member.matchingNear = !roomInfo_.isURLMulti;
					member.detail = SysTextData.GetText(roomInfo_.isLocked ? "quest_room_detail_lock" : "quest_room_detail");
					member.isLock = roomInfo_.isLocked;
				}

				SimJsonRequirementBaseData si = SimBaseDataUtil.GetRequirementBaseData(roomInfo_.requirementId);
				bool kickEnable = false;
				view_.SetRequirement(si);
				kickEnable = si.kick;
				for (int j = 0; j < view_.questRoom.members.Length; j++) {
					// Slot 0 never gets a kick button; with four slots and kicking allowed, slots
					// 1 to 3 do.
					view_.questRoom.members[j].enableKick = kickEnable && j != 0;
				}
				
				view_.comment = roomInfo_.comment;
				
				view_.questRoom.auto          = roomInfo_.auto;
				view_.questRoom.continueLimit = roomInfo_.continueLimit;
				view_.questRoom.superMulti    = roomInfo_.superMulti;

				goMenuTitle = view_.GetTitle(menuTitle, roomInfo_.superMultiMessage);

				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			// ティッカーを更新
			if (roomInfo_.isURLMulti) {
				// URL-based rooms use a different ticker from other rooms.
				SimUIManager.ticker.Setup(10070);
			} else {
				SimUIManager.ticker.Setup(10027);
			}
			// Disabled while the room is shown and re-enabled in cmdHide.
			SimUIManager.menuButtons.isEnable = false;
			SimUIManager.resources.buttonSupport.isEnable = false;
			
			SelfCommand(base.cmdShow, args);
			
			Done();
		}

		public override void cmdHide()
		{
			// An open web view dialog is destroyed so it does not stay up after the window hides.
			if (webviewDialog_ != null) {
				webviewDialog_.Destroy();
				webviewDialog_ = null;
			}
			SimUIManager.menuButtons.isEnable = true;
			SimUIManager.resources.buttonSupport.isEnable = true;
			
			SelfCommand(base.cmdHide, args);
			Done();
		}

		public override void cmdInput()
		{
			switch (phase) {
			case 0:
				// Phase 0 only handles the optional tutorial scenario, then falls through to the
				// connect step.
				phase = 0;
				if (SimParamManager.isSelectMultiMission != null) {
					if (SimParamManager.isSelectMultiMission[0]) {
						if (questData_.questId == SimMissionUtil.GetTransitionParam(9)) {	// 報酬マルチミッションチュートリアル開始ID
							WaitSequence(new SimSeqScenario(300000));
						}
					}
				}
				goto case 100;
			case 100:
				phase = 100;
				// Status is cleared before connecting so a value left from an earlier round does
				// not trigger a transition; phase 301 also comes back here after a failed request.
				status_ = InputStatus.None;
				// 初期化 コールバック登録
				addCallback_();

				// The negotiator reports member lists, game start, errors and received stamps
				// through these callbacks, which only set fields that phase 200 polls.
				SysSingletonBase<RpgNegotiator>.instance.Connect(roomInfo_, OnUpdateQuestRoom,
					/* OnStart */			delegate() { this.status_ = InputStatus.Start;  },
					/* OnBattleError */		OnBattleError,
					/* OnReceiveStamp */	OnReceiveStamp
				);
				goto case 200;
			case 200:
				phase = 200;
				// キャンセルボタンの入力受付開始
				if (SysSingletonBase<RpgNegotiator>.instance.IsEnableCancel) {
					view_.buttonCancel.isEnable = true;
				}
				// 遷移できるように
				switch (status_) {
				case InputStatus.None:
				default:
					break;
				case InputStatus.Start:
					phase = 300;
					break;
				case InputStatus.Kick:
					phase = 400;
					break;
				case InputStatus.Cancel:
					phase = 500;
					break;
				case InputStatus.Error:
					phase = 600;
					break;
				}
				break;
			case 300:
				// 通信が成功するか失敗するまで待機する
				phase = 300;
				SimParamManager.jsonQuestData = questData_;		// ナビ演出用にクエストデータを引き継いでおく
				SimParamManager.questRoomInfo = roomInfo_;
				reqBattleParameter_ = new SimSeqHttpRequestQuestMultiBattleParameter();
				WaitSequence(reqBattleParameter_);
				++phase;
				break;
			case 301:
				if (SimHttpUtil.GetResCode(reqBattleParameter_.request) == 160004) {
					// 団が解散されていた
					Done(new SimWindowInputResult {
						changeType	= SimWindowChangeType.Top,
						nextWindow	= new SimGuildWindow(null, SimGuildWinodwType.Home, false)
					});
				} else if (SimHttpUtil.IsFail(reqBattleParameter_.request)) {
					// 戦闘用のパラメータの取得に失敗したので部屋情報を送る通信を切断、ルーム作成前の状態に戻して入力を再開する。
					SysSingletonBase<RpgNegotiator>.instance.Disconnect();
	
					// After disconnecting, phase 100 re-registers callbacks and reconnects as a
					// fresh room.
					view_.buttonStart.isEnable	= false;
					view_.buttonCancel.isEnable	= false;
					goto case 100;
				} else {
					SimJsonQuestMultiBattleParameter jsonBattleParam = reqBattleParameter_.jsonResult;
					SimJsonQuestBaseData baseData = SimBaseDataUtil.GetQuestBaseData(roomInfo_.questId);
					SimParamManager.battleParameter = new SimBattleParameter {
						battleData		= jsonBattleParam.battleParameter,
						difficulty		= 1,
						cp				= jsonBattleParam.cp,
						questName		= SimQuestUtil.GetQuestTitleTwoLine(baseData),
						isMulti			= true
					};

					SimParamManager.callOtherScene.questId = roomInfo_.questId;
					// Treated as new only if it is the list's newQuestId and has no clears yet.
					SimParamManager.callOtherScene.isNewQuest = SimParamManager.jsonQuestList.newQuestId == questData_.questId && questData_.numClear == 0;

					// 消費スタミナ分減算しておく
					SimParamManager.jsonHome.userParam.stamina -= questData_.stamina;
					SimUserParamUtil.ApplyToUI();

					// Setting -1 ends any open stamp selection: phase 51 sees a non-zero value and
					// phase 52 skips sending.
					stampId_ = -1;
					Done(new SimWindowInputResult { changeType = SimWindowChangeType.Exit });
				}
				break;
			case 400:
				// キック要求された
				phase = 400;
				// Cleared so phase 401 can tell when another status arrives while the dialog is
				// open.
				status_ = InputStatus.None;
				kickDialog_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("quest_matching_kick_title"), SysTextData.GetText("quest_matching_kick_detail", status_id_ + 1), SysUIPanelId.Dialog);
				phase++;
				break;
			case 401:
				// The dialog is dropped if a new status arrives or the slot now holds a different
				// spid, so the confirmation cannot apply to a member who has left or been
				// replaced.
				if (status_ != InputStatus.None || status_spid_ != view_.questRoom.members[status_id_].spid) {
					// 他のダイアログが空き次第閉じる
					kickDialog_.SuspendDialog();
					kickDialog_ = null;
					goto case 200;
				} else {
					if (!kickDialog_.request.isDone) return;
					if (kickDialog_.request.result == SysCommandResult.Yes) {
						// Rejects by the spid captured when the kick was pressed, not by the
						// slot's current occupant.
						SysSingletonBase<RpgNegotiator>.instance.RejectUser(status_spid_);
					}
					// Back to waiting; status_ is still None unless a callback fired during the
					// dialog.
					goto case 200;
				}
			case 500:
				// 選択状態に戻る
				phase = 500;
				Done(cancelResult);
				break;
			case 600:
				// エラー発生
				// ダイアログを表示する
				phase = 600;
				// Phase 601 leaves the room once this dialog finishes.
				WaitSequence(SimSeqMessageDialog.CreateError(status_message_, SysUIPanelId.System));
				phase++;
				break;
			case 601:
				Done(cancelResult);
				break;
			}
		}

		public void cmdStamp()
		{
			switch (phase) {
				case 0:
					// Room buttons are unhooked while the stamp panel is open and re-hooked in
					// case 100.
					removeCallback_();
					// The stamp list is requested only once per window and then reused from
					// stampIds_.
					if (stampIds_ == null || stampIds_.Length <= 0) {
						stampList_ = new SimSeqHttpRequestStampList();
						++phase;
					} else {
						goto case 50;
					}
					break;
				case 1:
					if (!stampList_.request.isDone) return;
					if (stampList_.isFail) {
						// データ取得失敗 リトライ
						stampList_ = new SimSeqHttpRequestStampList();
						return;
					} else {
						stampIds_ = stampList_.jsonResult.stampIds;
						goto case 50;
					}
				case 50:
					phase = 50;
					setupStamp_();
					view_.boardComment.showStamp = true;
					stampId_ = 0;
					addCallback2_();
					++phase;
					break;
				case 51:
					// Polled; break keeps phase 51 until a stamp or the close button changes
					// stampId_.
					if (stampId_ == 0) {
						break;
					} else {
						removeCallback2_();
						++phase;
					}
					break;
				case 52:
					if (stampId_ >= 0) {
						SysSingletonBase<RpgNegotiator>.instance.SendStamp(SimParamManager.jsonPlayerData.userId, stampId_);
						// Moves the stamp to the front; with history [5,3,7], sending 3 gives
						// [3,5,7].
						stampHistories_.RemoveAll( (p) => p == stampId_ );
						stampHistories_.Insert( 0, stampId_ );
						save_();
						++phase;
					} else {
						// -1 means the panel was closed, so nothing is sent.
						goto case 100;
					}
					break;
				case 53:
					goto case 100;
				case 100:
					phase = 100;
					view_.boardComment.showStamp = false;
					// Restores the room handlers; the setCallback_ guard prevents a double
					// subscription if they are already set.
					addCallback_();
					Done();
					break;
				default:
					break;
			}
		}

		private void addCallback_()
		{
			if (setCallback_) return;
			setCallback_ = true;
			
			view_.buttonGearBonus.onPressOn		+= OnPressGearBonus;
			view_.buttonStart.onPressOn			+= OnPressStart;
			view_.buttonCancel.onPressOn		+= OnPressCancel;
			foreach (SimUIQuestRoomMember member in view_.questRoom.members) {
				member.buttonBG.onPressOn		+= OnPressReload;
			}
			for (int j = 0; j < view_.questRoom.members.Length; j++) {
				// Each kick button carries its slot index so OnPressKick knows which member it
				// targets.
				view_.questRoom.members[j].buttonKick.buttonNo		= j;
				view_.questRoom.members[j].buttonKick.onPressOn		+= OnPressKick;
				view_.questRoom.members[j].buttonStamp.onPressOn	+= OnPressStamp;
			}
		}
		
		private void removeCallback_()
		{
			if (!setCallback_) return;
			setCallback_ = false;
			
			view_.buttonGearBonus.onPressOn		-= OnPressGearBonus;
			view_.buttonStart.onPressOn			-= OnPressStart;
			view_.buttonCancel.onPressOn		-= OnPressCancel;
			foreach (SimUIQuestRoomMember member in view_.questRoom.members) {
				member.buttonBG.onPressOn		-= OnPressReload;
			}
			for (int j = 0; j < view_.questRoom.members.Length; j++) 
			{
				view_.questRoom.members[j].buttonKick.onPressOn		-= OnPressKick;
				view_.questRoom.members[j].buttonStamp.onPressOn	-= OnPressStamp;
			}
		}
		
		private void OnPressStart(int buttonNo)
		{
			// Close runs only when the negotiator allows it; the move to phase 300 comes from the
			// OnStart callback given to Connect, not from this method.
			if (SysSingletonBase<RpgNegotiator>.instance.IsEnableClose) {
				removeCallback_();
				// マルチチュートリアルホスト選択解除
				MultiTutorialHostRelease();
				SysSingletonBase<RpgNegotiator>.instance.Close();
			}
		}
		
		private void OnPressCancel(int buttonNo)
		{
			removeCallback_();
			SysSingletonBase<RpgNegotiator>.instance.Disconnect();
			// Picked up by cmdInput phase 200, which goes to phase 500 and leaves with
			// cancelResult.
			status_ = InputStatus.Cancel;
		}

		private void OnPressKick(int buttonNo)
		{
			status_spid_ = view_.questRoom.members[buttonNo].spid;
			// An empty slot has spid 0, so the press is ignored and status_id_ keeps its old
			// value.
			if (status_spid_ == 0) {
				// ボタンが無効になっていた
				return;
			}
			status_id_ = buttonNo;
			status_ = InputStatus.Kick;
		}
		
		private void OnPressStamp(int buttonNo)
		{
			SelfCommandParallel(this.cmdStamp);
		}

		private void OnBattleError(int errCode, int resCode, uint gsResCode)
		{
			removeCallback_();
			SysSingletonBase<RpgNegotiator>.instance.Disconnect();
			// A zero gsResCode is treated as a plain cancel with no dialog; any other code shows
			// status_message_ in phase 600.
			status_ = (gsResCode != 0) ? InputStatus.Error : InputStatus.Cancel;
			status_message_ = Utils.GetResCodeMessage(gsResCode, "quest_matching_error_host");
		}
		
		private void OnPressReload(int buttonNo)
		{
			// Cycles the shown member parameter through 0 to 3; from 3 it wraps to 0.
			parameterId_ = (parameterId_ + 1) % 4;
			foreach (SimUIQuestRoomMember member in view_.questRoom.members) {
				member.parameter = parameterId_;
			}
		}

		private void OnPressGearBonus(int buttonNo)
		{
			var webBaseData = SimBaseDataUtil.GetWebBaseData(57);
			if (webBaseData == null) {
				SysDebug.LogError("URLが未設定です");
				return;
			}
			// While a web view dialog is still open the press is ignored; a finished one is
			// destroyed before a new one opens.
			if (webviewDialog_ != null) {
				if (!webviewDialog_.request.isDone) return;
				webviewDialog_.Destroy();
				webviewDialog_ = null;
			}
			webviewDialog_ = new SimSeqWebViewDialog(webBaseData.title, webBaseData.url, WebViewSize.Dialog);
		}

		private void OnUpdateQuestRoom(RpgNegotiator.PacketUserProperty[] userPropList)
		{
			int hunterNum = 0;
			// Bounded by both lengths, so surplus entries or surplus slots are skipped.
			int n = Mathf.Min(userPropList.Length, view_.questRoom.members.Length);

			for (int j = 0; j < n; j++) {
				// Counts the members for which UpdateMemberInfo reports true.
				if (RpgNegotiator.UpdateMemberInfo(userPropList[j], view_.questRoom.members[j])) {
					++hunterNum;
				}

				view_.questRoom.members[j].userId = userPropList[j].userId;

				// 他人をメニューに表示させない対応
				view_.questRoom.members[j].buttonStamp.isDisplay = (userPropList[j].userId == SimParamManager.jsonPlayerData.userId);
			}
			// 2人以上でマルチ開始ボタンが有効になる
			view_.buttonStart.isEnable = hunterNum > 1;
		}
		
		private void OnReceiveStamp(int senderId, int stampId)
		{
			// Plays the stamp on the first slot whose userId matches the sender; null slots are
			// skipped.
			for (int j = 0; j < view_.questRoom.members.Length; j++) {
				SimUIQuestRoomMember member = view_.questRoom.members[j];
				if (member != null && member.userId == senderId) {
					member.textureLoaderStamp.filename = SimIconUtil.GetItemIconFilename(stampId);
					member.animationStamp.Play();
					break;
				}
			}
		}
		
		// 選択されているホストのフラグを解除する。
		void MultiTutorialHostRelease()
		{
			if( SimParamManager.isSelectMultiMission != null ) {
				SimParamManager.isSelectMultiMission[0] = false;
			}
		}

		private void setupStamp_()
		{
			if (isHistory_) {
				view_.SetStampHistory(true);
				// The history tab shows at most the eight most recent stamps.
				view_.SetupStamp( stampHistories_.Take(NUM_HISTORY_STAMPS).ToArray() );
			} else {
				view_.SetStampHistory(false);
				view_.SetupStamp( stampIds_ );
			}
		}

		// スタンプ関連 コールバック登録
		private void addCallback2_()
		{
			foreach (SimUIItemIcon icon in view_.stamps) {
				icon.button.onClick += onClickStamp;
			}
			view_.boardComment.buttonStampClose.onClick += onClickStampClose;
			view_.boardComment.buttonAll.onClick += onClickAll;
			view_.boardComment.buttonHistory.onClick += onClickHistory;
		}

		// スタンプ関連 コールバック登録解除
		private void removeCallback2_()
		{
			foreach (SimUIItemIcon icon in view_.stamps) {
				icon.button.onClick -= onClickStamp;
			}
			view_.boardComment.buttonStampClose.onClick -= onClickStampClose;
			view_.boardComment.buttonAll.onClick -= onClickAll;
			view_.boardComment.buttonHistory.onClick -= onClickHistory;
		}

		// スタンプのクローズボタン
		private void onClickStampClose(int buttonNo)
		{
			stampId_ = -1;
		}

		// スタンプが押された
		private void onClickStamp(int buttonNo)
		{
			stampId_ = buttonNo;
		}

		// 全てタブが押された
		private void onClickAll(int buttonNo)
		{
			// Handlers are removed before the rebuild and added after it, because addCallback2_
			// has no guard against double subscription.
			removeCallback2_();
			isHistory_ = false;
			setupStamp_();
			addCallback2_();
		}

		// 最近使ったスタンプタブが押された
		private void onClickHistory(int buttonNo)
		{
			removeCallback2_();
			isHistory_ = true;
			setupStamp_();
			addCallback2_();
		}

		private void save_()
		{
			// Writes at most eight ids joined by commas, for example "3,5,7".
			var s = string.Join(",", stampHistories_
						.Take(NUM_HISTORY_STAMPS)
						.Select( (p) => p.ToString() )
						.ToArray() );
			SysUserSaveData.SetString("guild_board_stamp_history", s);
		}

		private void load_()
		{
			var s = SysUserSaveData.GetString("guild_board_stamp_history", string.Empty);
			// Empty pieces are dropped, so an empty saved string yields an empty list.
			stampHistories_ = s.Split(',')
							.Where( (p) => !p.IsNullOrEmpty() )
							.Select( (p) => int.Parse(p) )
							.ToList();
		}

		/// <summary>
		/// With goHomeOnCancel_ set, leaving returns to a new home quest window at the top;
		/// otherwise it returns to the bookmarked window.
		/// </summary>
		private SimWindowInputResult cancelResult
		{
			get {
				if (goHomeOnCancel_) {
					return new SimWindowInputResult {
						changeType	= SimWindowChangeType.Top,
						nextWindow	= new SimHomeQuestWindow(null)
					};
				} else {
					return SimWindowInputResult.Bookmark;
				}
			}
		}
	}
}
