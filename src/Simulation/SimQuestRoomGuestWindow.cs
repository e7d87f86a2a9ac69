/*
 * Runs the guest side of a multiplayer quest room: it fills the room view from roomInfo_, joins
 * the room through the RpgNegotiator singleton, and then polls in cmdInput until a negotiator or
 * button callback stores inputResult_. When the battle starts, it requests battle parameters,
 * writes them to SimParamManager and exits; kicks, cancels and errors show a dialog and pick a
 * screen to return to. A parallel cmdStamp command opens a stamp picker, sends the chosen stamp
 * and keeps a most-recent-first history, persisted as a comma-separated string. While the picker
 * is open, the room's button handlers are detached, and setCallback_ makes attaching and detaching
 * them idempotent.
 */
using DRAROTEC;
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using DalreNor;
using Rpg;

namespace Simulation
{
	public class SimQuestRoomGuestWindow : SimWindowBase
	{
		SimQuestRoomView view_;
		/// <summary>
		/// Stays null while the guest waits; callbacks set it, and cmdInput phase 1 polls it to
		/// know when to leave the room.
		/// </summary>
		SimWindowInputResult inputResult_;
		SimJsonQuestRoomData roomInfo_;
		int deckId_;
		bool setCallback_;
		/// <summary>
		/// Set true only by OnBattleStart; it decides whether cmdInput phase 1 fetches battle
		/// parameters or finishes at once with inputResult_.
		/// </summary>
		bool battleStart_;
		int keyword_;
		bool isURLMulti_;
		SimSeqHttpRequestQuestMultiBattleParameter reqBattleParameter_;
		SimSeqHttpRequestStampList stampList_;
		SimCallFrom callFrom_;
		int parameterId_;
		SimSeqWebViewDialog webviewDialog_;

		// スタンプ
		const int NUM_HISTORY_STAMPS = 8;
		/// <summary>
		/// Full stamp list, fetched by cmdStamp the first time the picker opens and reused after
		/// that.
		/// </summary>
		int[] stampIds_;
		/// <summary>
		/// 0 while the picker waits for a choice, -1 when it is closed or aborted, otherwise the
		/// value passed by the clicked stamp icon.
		/// </summary>
		int stampId_;
		/// <summary>
		/// Most recent first with no duplicates; only the first NUM_HISTORY_STAMPS entries are
		/// saved or shown.
		/// </summary>
		List<int> stampHistories_ = new List<int>(); // スタンプ履歴
		bool isHistory_;

		public SimQuestRoomGuestWindow(SimJsonQuestRoomData roomInfo, int deckId, int keyword, bool isURLMulti, SimCallFrom callFrom = SimCallFrom.Home)
		{
			roomInfo_ = roomInfo;
			deckId_ = deckId;
			keyword_ = keyword;
			isURLMulti_ = isURLMulti;
			callFrom_ = callFrom;
			// The history is loaded at construction so the picker's history tab and the first
			// save_ start from the stored list.
			load_(); // スタンプ
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SimQuestUtil.GetQuestTitleOneLine(roomInfo_.questId);
			hideBack = true;

			view_ = new SimQuestRoomView();

			return view_;
		}

		public override void cmdCreate()
		{
			// Phase 0 runs the base create; phase 1 configures the guest-specific view.
			switch(phase) {
			case 0:
				SelfCommand(base.cmdCreate, args);
				++phase;
				break;
			case 1:
				view_.buttonStart.isDisplay = false;
				view_.questRoom.showRec = false;
				view_.SetupQuestLimitation(roomInfo_.QuestQualifyData);

				SimJsonQuestBaseData questBaseData = SimBaseDataUtil.GetQuestBaseData(roomInfo_.questId);
				view_.buttonGearBonus.isEnable = !questBaseData.noGearBonus;
				// Cancel stays disabled until the negotiator reports IsEnableCancel in cmdInput
				// phase 1.
				view_.buttonCancel.isEnable = false;
				foreach (var member in view_.questRoom.members) {
					member.matchingNear = !isURLMulti_;
					member.detail = DRAROTEC.SysTextData.GetText(roomInfo_.isPassword ? "quest_room_detail_lock" : "quest_room_detail");
					member.isLock = roomInfo_.isPassword;
				}

				SimJsonRequirementBaseData jsonRequirementBaseData = SimBaseDataUtil.GetRequirementBaseData(roomInfo_.requirement);
				view_.SetRequirement(jsonRequirementBaseData);
				view_.comment = roomInfo_.comment;
				view_.questRoom.auto = roomInfo_.auto;
				view_.questRoom.continueLimit = roomInfo_.continueLimit;
				view_.questRoom.superMulti = roomInfo_.superMulti;
				goMenuTitle = view_.GetTitle(menuTitle, roomInfo_.superMultiMessage);

				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			// Global menu and support buttons are disabled while in the room; cmdHide turns them
			// back on.
			SimUIManager.menuButtons.isEnable = false;
			SimUIManager.resources.buttonSupport.isEnable = false;

			SelfCommand(base.cmdShow, args);
			Done();
		}

		public override void cmdHide()
		{
			// A gear-bonus web dialog still open is destroyed, so it does not outlive the window.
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
				// The result is cleared and handlers are attached before Connect, because the
				// callbacks passed here write inputResult_ and battleStart_.
				inputResult_ = null;
				addCallback_();

				SysSingletonBase<RpgNegotiator>.instance.Connect(roomInfo_,
					deckId_,
					keyword_,
					OnUpdateQuestRoom,
					() => { OnBattleStart(); },
					OnBattleCancel,
					OnBattleError, OnReceiveStamp); // スタンプ

				++phase;
				break;

			case 1:
				// Runs on every pass of phase 1, so the buttons track the negotiator's current
				// state while waiting.
				if (SysSingletonBase<RpgNegotiator>.instance.IsEnableCancel) {
					view_.buttonCancel.isEnable = true;
				}
				if (SysSingletonBase<RpgNegotiator>.instance.IsEnableClose)
				{
					SysSingletonBase<RpgNegotiator>.instance.Close();
				}

				if (inputResult_ == null) {
					return;
				}
				// Room handlers are detached once a result exists, so later presses cannot
				// overwrite it.
				removeCallback_();

				if (!battleStart_) {
					Done(inputResult_);
					break;
				}

				// Battle start: the parameters must be fetched before the window can exit into
				// battle.
				reqBattleParameter_ = new SimSeqHttpRequestQuestMultiBattleParameter();
				WaitSequence(reqBattleParameter_);
				++phase;
				break;

			case 2:
				const int MULTI_ERROR_KICKED_FROM_GUILD = 160004; //マルチの挑戦補足画面でギルドから追い出された時

				// Three outcomes: kicked from the guild goes to the guild home, other failures
				// rejoin, success stores battle data and exits.
				if (SimHttpUtil.GetResCode(reqBattleParameter_.request) == MULTI_ERROR_KICKED_FROM_GUILD) {
					Done(new SimWindowInputResult {
						changeType = SimWindowChangeType.Top,
						nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, false)
					});
				} else if (SimHttpUtil.IsFail(reqBattleParameter_.request)) {
					// Going back to phase 0 reruns Connect with a cleared inputResult_ on the next
					// pass.
					SysSingletonBase<RpgNegotiator>.instance.Disconnect();
					view_.buttonCancel.isEnable = false;
					battleStart_ = false;
					phase = 0;
				} else {
					SimJsonQuestMultiBattleParameter battleParameter = reqBattleParameter_.jsonResult;
					SimJsonQuestBaseData questBaseData = SimBaseDataUtil.GetQuestBaseData(roomInfo_.questId);
					// Difficulty is fixed to 1 and isMulti to true for every battle started from
					// this window.
					SimParamManager.battleParameter = new SimBattleParameter {
						battleData = battleParameter.battleParameter,
						difficulty = 1,
						cp = battleParameter.cp,
						questName = SimQuestUtil.GetQuestTitleTwoLine(questBaseData),
						isMulti = true
					};
					SimParamManager.callOtherScene = new SimCallOtherScene {
						callFrom = callFrom_,
						questId = roomInfo_.questId
					};

					// If the stamp picker is open, -1 lets cmdStamp phase 51 advance and phase 52
					// jump to case 100, closing it without sending.
					stampId_ = -1; // スタンプ
					Done(inputResult_);
				}
				break;
			}
		}

		// スタンプ
		public void cmdStamp()
		{
			// Phases 0–1 fetch the stamp list if needed, 50–51 show the picker and wait, 52–53
			// send and record, and 100 closes.
			switch(phase) {
			case 0:
				removeCallback_();
				if (stampIds_ == null || stampIds_.Length <= 0) {
					stampList_ = new SimSeqHttpRequestStampList();
					++phase;
				} else {
					// A goto runs case 50 in the same pass; case 50 then sets phase itself, since
					// phase is still 0 or 1 at that point.
					goto case 50; // 50以降に飛ぶ
				}
				break;

			case 1:
				if (!stampList_.request.isDone) {
					break;
				}

				// On failure a new request replaces the old one and phase stays 1, so fetching
				// repeats until it succeeds.
				if (stampList_.isFail) { // 失敗したらリトライ
					stampList_ = new SimSeqHttpRequestStampList();
				} else {
					stampIds_ = stampList_.jsonResult.stampIds;
					goto case 50; // 50以降に飛ぶ
				}
				break;

			case 50:
				phase = 50;
				setupStamp_();
				view_.boardComment.showStamp = true;
				stampId_ = 0;
				addCallback2_();
				++phase;
				break;

			case 51:
				if (stampId_ == 0) {
					break;
				}
				removeCallback2_();
				++phase;
				break;

			case 52:
				if (stampId_ < 0) {
					goto case 100;
				}

				// スタンプ送信・履歴保存
				SysSingletonBase<RpgNegotiator>.instance.SendStamp(SimParamManager.jsonPlayerData.userId, stampId_);
				// The stamp is moved to the front, e.g. history [3,7,5] and stamp 5 give [5,3,7].
				stampHistories_.RemoveAll(p => p == stampId_);
				stampHistories_.Insert(0, stampId_);
				save_();
				++phase;
				break;

			case 53:
				goto case 100;

			case 100:
				// Needed for the goto paths; the room handlers removed in phase 0 are attached
				// again before Done.
				phase = 100;
				view_.boardComment.showStamp = false;
				addCallback_();
				Done();
				break;
			}
		}

		void addCallback_()
		{
			if (setCallback_) {
				return;
			}
			setCallback_ = true;

			view_.buttonGearBonus.onPressOn += OnPressGearBonus;
			view_.buttonStart.onPressOn += OnPressStart;
			view_.buttonCancel.onPressOn += OnPressCancel;

			foreach (var member in view_.questRoom.members) {
				member.buttonBG.onPressOn += OnPressReload;
				member.buttonStamp.onPressOn += OnPressStamp; // スタンプ
			}
		}

		void removeCallback_()
		{
			if (!setCallback_) {
				return;
			}
			setCallback_ = false;

			view_.buttonGearBonus.onPressOn -= OnPressGearBonus;
			view_.buttonStart.onPressOn -= OnPressStart;
			view_.buttonCancel.onPressOn -= OnPressCancel;

			foreach (var member in view_.questRoom.members) {
				member.buttonBG.onPressOn -= OnPressReload;
				member.buttonStamp.onPressOn -= OnPressStamp; // スタンプ
			}
		}

		void OnPressReload(int buttonNo)
		{
			// Cycles 0,1,2,3,0 on each press, and every member shows the same parameter.
			parameterId_ = (parameterId_ + 1) % 4;

			foreach (var member in view_.questRoom.members) {
				member.parameter = parameterId_;
			}
		}

		void OnPressStart(int buttonNo)
		{
		}

		// スタンプ
		void OnPressStamp(int buttonNo)
		{
			// Runs cmdStamp alongside cmdInput, which keeps polling while the picker is open.
			SelfCommandParallel(cmdStamp);
		}

		void OnBattleStart()
		{
			// Exit plus battleStart_ makes cmdInput phase 1 request battle parameters instead of
			// finishing.
			removeCallback_();
			inputResult_ = new SimWindowInputResult {
				changeType = SimWindowChangeType.Exit
			};

			battleStart_ = true;
		}

		/// <summary>
		/// isReject only chooses the kicked or the canceled dialog; both return to Bookmark.
		/// </summary>
		void OnBattleCancel(bool isReject)
		{
			SysSingletonBase<RpgNegotiator>.instance.Disconnect();

			if (isReject) {
				WaitSequence(SimSeqMessageDialog.CreateError(DRAROTEC.SysTextData.GetText("quest_matching_error_room_kicked_title"),
					DRAROTEC.SysTextData.GetText("quest_matching_error_room_kicked"),
					SysUIPanelId.System));
			} else {
				WaitSequence(SimSeqMessageDialog.CreateError(DRAROTEC.SysTextData.GetText("quest_matching_error_room_canceled"),
					SysUIPanelId.System));
			}

			inputResult_ = new SimWindowInputResult {
				changeType = SimWindowChangeType.Bookmark
			};
		}

		void OnBattleError(int errCode, int resCode, uint gsResCode)
		{
			SysSingletonBase<RpgNegotiator>.instance.Disconnect();

			DRAROTEC.SysDebug.Log("[Dorbetor.NativeConstants]{0}", resCode);

			// A nonzero gsResCode takes priority and its message is used; otherwise resCode
			// selects the dialog text.
			if (gsResCode != 0) {
				WaitSequence(SimSeqMessageDialog.CreateError(Utils.GetResCodeMessage(gsResCode,
						"quest_matching_error_guest"),
					SysUIPanelId.System));
				inputResult_ = new SimWindowInputResult {
					changeType = SimWindowChangeType.Bookmark
				};
			} else {
				switch (resCode) {
				case 5:
					WaitSequence(SimSeqMessageDialog.CreateError(DRAROTEC.SysTextData.GetText("quest_matching_error_keyword"),
						SysUIPanelId.System));
					// Only the keyword error returns with Back; every other error case goes to
					// Bookmark.
					inputResult_ = new SimWindowInputResult {
						changeType = SimWindowChangeType.Back
					};
					break;

				case 3:
					WaitSequence(SimSeqMessageDialog.CreateError(DRAROTEC.SysTextData.GetText("quest_matching_error_max_user"),
						SysUIPanelId.System));
					inputResult_ = new SimWindowInputResult {
						changeType = SimWindowChangeType.Bookmark
					};
					break;

				case 16:
					WaitSequence(SimSeqMessageDialog.CreateError(DRAROTEC.SysTextData.GetText("quest_matching_error_room_not_found"),
						SysUIPanelId.System));
					inputResult_ = new SimWindowInputResult {
						changeType = SimWindowChangeType.Bookmark
					};
					break;

				case 1:
					WaitSequence(SimSeqMessageDialog.CreateError(DRAROTEC.SysTextData.GetText("quest_matching_error_closed"),
						SysUIPanelId.System));
					inputResult_ = new SimWindowInputResult {
						changeType = SimWindowChangeType.Bookmark
					};
					break;

				default:
					WaitSequence(SimSeqMessageDialog.CreateError(DRAROTEC.SysTextData.GetText("quest_matching_error_guest"),
						SysUIPanelId.System));
					inputResult_ = new SimWindowInputResult {
						changeType = SimWindowChangeType.Bookmark
					};
					break;
				}
			}

			battleStart_ = false;
		}

		void OnPressCancel(int buttonNo)
		{
			SysSingletonBase<RpgNegotiator>.instance.Disconnect();
			inputResult_ = new SimWindowInputResult {
				changeType = SimWindowChangeType.Bookmark
			};

			battleStart_ = false;
		}

		void OnUpdateQuestRoom(RpgNegotiator.PacketUserProperty[] userPropList)
		{
			int updateCount = 0;
			// Extra entries on either side are ignored, e.g. 3 properties and 4 slots update slots
			// 0–2 and leave slot 3 as it was.
			int end = Mathf.Min(userPropList.Length, view_.questRoom.members.Length);
			for (int i = 0; i < end; ++i) {
				if (RpgNegotiator.UpdateMemberInfo(userPropList[i], view_.questRoom.members[i])) {
					++updateCount;
				}

				view_.questRoom.members[i].userId = userPropList[i].userId;
				// Only the local player's own slot shows the stamp button.
				view_.questRoom.members[i].buttonStamp.isDisplay = (userPropList[i].userId == SimParamManager.jsonPlayerData.userId); // スタンプ
			}
		}

		void OnReceiveStamp(int senderId, int stampId)
		{
			// Only the first slot whose userId matches plays the stamp; null slots are skipped.
			for (int i = 0; i < view_.questRoom.members.Length; ++i) {
				var member = view_.questRoom.members[i];
				if (member != null && member.userId == senderId) {
					member.textureLoaderStamp.filename = SimIconUtil.GetItemIconFilename(stampId);
					member.animationStamp.Play();
					break;
				}
			}
		}

		void OnPressGearBonus(int buttonNo)
		{
			// A missing web entry only logs an error, and no dialog opens.
			SimJsonWebBaseData webBaseData = SimBaseDataUtil.GetWebBaseData(57);
			if (webBaseData == null) {
				SysDebug.LogError("URLが未設定です");
				return;
			}

			// While the previous dialog's request is still loading, presses are ignored; after
			// that, it is replaced.
			if (webviewDialog_ != null) {
				if (!webviewDialog_.request.isDone) {
					return;
				}
				webviewDialog_.Destroy();
				webviewDialog_ = null;
			}

			webviewDialog_ = new SimSeqWebViewDialog(webBaseData.title, webBaseData.url, WebViewSize.Dialog, null);
		}

		// スタンプ
		void setupStamp_()
		{
			// The history view shows at most NUM_HISTORY_STAMPS stamps; the other view shows the
			// whole fetched list.
			if (isHistory_) {
				view_.SetStampHistory(true);
				view_.SetupStamp(stampHistories_.Take(NUM_HISTORY_STAMPS).ToArray());
			} else {
				view_.SetStampHistory(false);
				view_.SetupStamp(stampIds_);
			}
		}

		void addCallback2_()
		{
			// Unlike addCallback_, this has no guard, so every call must be paired with
			// removeCallback2_.
			foreach (var icon in view_.stamps) {
				icon.button.onClick += onClickStamp;
			}

			view_.boardComment.buttonStampClose.onClick += onClickStampClose;
			view_.boardComment.buttonAll.onClick += onClickAll;
			view_.boardComment.buttonHistory.onClick += onClickHistory;
		}

		void removeCallback2_()
		{
			foreach (var icon in view_.stamps) {
				icon.button.onClick -= onClickStamp;
			}

			view_.boardComment.buttonStampClose.onClick -= onClickStampClose;
			view_.boardComment.buttonAll.onClick -= onClickAll;
			view_.boardComment.buttonHistory.onClick -= onClickHistory;
		}

		void onClickStampClose(int buttonNo)
		{
			stampId_ = -1;
		}

		void onClickStamp(int buttonNo)
		{
			stampId_ = buttonNo;
		}

		void onClickAll(int buttonNo)
		{
			// Handlers come off the current icons before setupStamp_ and go onto view_.stamps
			// afterwards, so each icon present after the switch has exactly one handler.
			removeCallback2_();
			isHistory_ = false;
			setupStamp_();
			addCallback2_();
		}

		void onClickHistory(int buttonNo)
		{
			removeCallback2_();
			isHistory_ = true;
			setupStamp_();
			addCallback2_();
		}

		void save_()
		{
			// Up to eight ids are joined, e.g. [5,3,7] gives "5,3,7".
			string t = string.Join(",", stampHistories_.Take(NUM_HISTORY_STAMPS).Select(p => p.ToString()).ToArray());
			SysUserSaveData.SetString("guild_board_stamp_history", t);
		}

		void load_()
		{
			string t = SysUserSaveData.GetString("guild_board_stamp_history", string.Empty);
			// An empty save splits into one empty entry that is filtered out, giving an empty
			// list; a non-numeric entry makes int.Parse throw.
			stampHistories_ = t.Split(',').Where(p => !p.IsNullOrEmpty()).Select(p => int.Parse(p)).ToList();
		}
	}
}
