/*
 * Sends the result of the finished battle to the server, then shows the matching result window.
 * The constructor flags choose the path. cmdEntry picks one request command (solo, multi, GvG,
 * PvP, contest or event ranking), then opens the result window. Each request command stores its
 * response in fields that cmdEntry reads afterwards. Apart from the multi GvG and multi normal
 * commands, each builds its request from the battle outcome in SimParamManager.soloBattleResult.
 * Only the normal solo and event ranking commands write back into SimParamManager: the quest
 * result, and any next tutorial id. The multi command also writes back the win flag.
 */
namespace Simulation
{
	using System;
	using System.Linq;
	using DRAROTEC;

	public class SimSeqResult : SysSequenceBase
	{
		/// <summary>
		/// The flags pick both the request and the window. isContest_ is read only when isMulti_ is
		/// false, and contestEventType_ is read only when isContest_ is set.
		/// </summary>
		private bool isMulti_;

		private bool isPvP_;

		private bool isGvG_;

		private bool isContest_;

		private int contestEventType_;

		/// <summary>
		/// Only the fields for the chosen request get filled; the rest stay null. The questId
		/// checks in cmdEntry skip null fields, so only the received result is tested.
		/// </summary>
		private SimJsonQuestResultData questResult_;

		private SimJsonQuestBaseData questBaseData_;

		private SimJsonGvGQuestResultData gvgQuestResult_;

		private SimJsonPvPQuestResultData pvpQuestResult_;

		private SimJsonContestQuestResultData contestQuestResult_;

		private SimJsonEventQuestRankingResultData eventQuestRankingResult_;

		public SimSeqResult(bool isMulti, bool isPvP, bool isGvG, bool isContest = false, int contestEventType = 0) : base()
		{
			isMulti_ = isMulti;
			isPvP_ = isPvP;
			isGvG_ = isGvG;
			isContest_ = isContest;
			contestEventType_ = contestEventType;
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
		}

		/// <summary>
		/// Runs in phases: phase 0 issues the request command, phase 1 checks the result and starts
		/// the result music, and phase 100 opens the window. Phase 99999 restores the composition
		/// type and finishes.
		/// </summary>
		protected override void cmdEntry()
		{
			switch (phase)
			{
			// Flags are tested in a fixed order. In multi play GvG wins over PvP. In single play
			// GvG, then PvP, then contest are checked before falling back to the normal solo
			// request.
			case 0:
				if (isMulti_)
				{
					if (isGvG_)
					{
						SelfCommand(cmdBattleGvGResultMulti);
					}
					else if (isPvP_)
					{
						SelfCommand(cmdBattlePvPResultMulti);
					}
					else
					{
						SelfCommand(cmdBattleResultMulti);
					}
				}
				else if (isGvG_)
				{
					SelfCommand(cmdBattleGvGResultSingle);
				}
				else if (isPvP_)
				{
					SelfCommand(cmdBattlePvPResultSingle);
				}
				else if (isContest_)
				{
					if (contestEventType_ == 1)
					{
						SelfCommand(cmdBattleResultEventQuestRankingSolo);
					}
					else
					{
						SelfCommand(cmdBattleContestResultSingle);
					}
				}
				else
				{
					SelfCommand(cmdBattleResultSingle);
				}
				phase++;
				break;
			case 1:
				// A stored result whose questId is 0 ends the sequence at once, with no music and
				// no window.
				if ((questResult_ != null && questResult_.questId == 0) ||
				    (gvgQuestResult_ != null && gvgQuestResult_.questId == 0) ||
				    (pvpQuestResult_ != null && pvpQuestResult_.questId == 0) ||
				    (contestQuestResult_ != null && contestQuestResult_.questId == 0))
				{
					Done();
					return;
				}
				SysAudioPlayer.PlayBGM("bgm_battle_result");
				// goto case does not update phase, so each case it jumps to assigns phase itself.
				goto case 100;
			case 100:
				phase = 100;
				// FadeBlack is set while the first window is installed, and FadeBG is set once the
				// window request has been issued.
				SimUIManager.compositionType = SimWindowCompositionType.FadeBlack;
				if (isGvG_)
				{
					WaitRequest(SimWindowManager.SetFirstWindow(new SimGvGResultWindow(gvgQuestResult_), SimMenuButtonSelect.NotChange));
				}
				else if (isPvP_)
				{
					// pvpQuestResult_ stays null when the PvP command ended on response code
					// 180001. In that case the sequence ends without a window.
					if (pvpQuestResult_ == null)
					{
						Done();
						return;
					}
					WaitRequest(SimWindowManager.SetFirstWindow(new SimPvpResultWindow(pvpQuestResult_), SimMenuButtonSelect.NotChange));
				}
				else if (isContest_)
				{
					if (contestEventType_ == 1)
					{
						if (eventQuestRankingResult_ == null)
						{
							Done();
							return;
						}
						WaitRequest(SimWindowManager.SetFirstWindow(new SimRankingEventQuestResultWindow(questResult_, questBaseData_, eventQuestRankingResult_), SimMenuButtonSelect.NotChange));
					}
					else
					{
						if (contestQuestResult_ == null)
						{
							Done();
							return;
						}
						WaitRequest(SimWindowManager.SetFirstWindow(new SimContestResultWindow(contestQuestResult_), SimMenuButtonSelect.NotChange));
					}
				}
				else
				{
					WaitRequest(SimWindowManager.SetFirstWindow(new SimResultWindow(questResult_, questBaseData_), SimMenuButtonSelect.NotChange));
				}
				goto case 99999;
			case 99999:
				phase = 99999;
				SimUIManager.compositionType = SimWindowCompositionType.FadeBG;
				Done();
				break;
			}
		}

		/// <summary>
		/// Sends the solo result. A win is sent as 1 and any other outcome as 2. The lists are sent
		/// as comma-joined text, e.g. drop ids {3, 7} become "3,7" and an empty list becomes "".
		/// </summary>
		private void cmdBattleResultSingle()
		{
			switch (phase)
			{
			case 0:
				WaitSequence(new SimSeqHttpRequestResultQuestSoloBattle
				{
					result = SimParamManager.soloBattleResult.isWin ? 1 : 2,
					score = SimParamManager.soloBattleResult.score,
					clearTime = SimParamManager.soloBattleResult.clearTime,
					items = String.Join(",", SimParamManager.soloBattleResult.dropItemIds.Select(p => p.ToString()).ToArray()),
					roundResult = String.Join(",", SimParamManager.soloBattleResult.roundResults.Select(p => p.ToString()).ToArray()),
					isContinue = SimParamManager.soloBattleResult.isContinue ? 1 : 0
				});
				phase++;
				break;
			case 1:
				// On failure phase returns to 0, so the next update sends the same request again.
				// There is no retry limit here.
				if (SimHttpUtil.IsFail(lastRequest))
				{
					phase = 0;
				}
				else
				{
					questResult_ = ((SimJsonResultQuestSoloBattle)lastRequest.result).questResult;
					questBaseData_ = SimBaseDataUtil.GetQuestBaseData(questResult_.questId);
					SimParamManager.jsonQuestResultData = questResult_;
					// A next tutorial id of 0 leaves the stored login data as it was.
					if (((SimJsonResultQuestSoloBattle)lastRequest.result).nextTutorialId != 0)
					{
						SimParamManager.jsonLoginData.nextTutorialId = ((SimJsonResultQuestSoloBattle)lastRequest.result).nextTutorialId;
					}
					Done();
				}
				break;
			}
		}

		/// <summary>
		/// Same request fields and retry as the solo command. It also keeps the ranking part of the
		/// response, which the ranking result window needs.
		/// </summary>
		private void cmdBattleResultEventQuestRankingSolo()
		{
			switch (phase)
			{
			case 0:
				WaitSequence(new SimSeqHttpRequestResultEventQuestRankingSolo
				{
					result = SimParamManager.soloBattleResult.isWin ? 1 : 2,
					score = SimParamManager.soloBattleResult.score,
					clearTime = SimParamManager.soloBattleResult.clearTime,
					items = String.Join(",", SimParamManager.soloBattleResult.dropItemIds.Select(p => p.ToString()).ToArray()),
					roundResult = String.Join(",", SimParamManager.soloBattleResult.roundResults.Select(p => p.ToString()).ToArray()),
					isContinue = SimParamManager.soloBattleResult.isContinue ? 1 : 0
				});
				phase++;
				break;
			case 1:
				if (SimHttpUtil.IsFail(lastRequest))
				{
					phase = 0;
				}
				else
				{
					questResult_ = ((SimJsonResultEventQuestRankingSolo)lastRequest.result).questResult;
					eventQuestRankingResult_ = ((SimJsonResultEventQuestRankingSolo)lastRequest.result).questResultRanking;
					questBaseData_ = SimBaseDataUtil.GetQuestBaseData(questResult_.questId);
					SimParamManager.jsonQuestResultData = questResult_;
					if (((SimJsonResultEventQuestRankingSolo)lastRequest.result).nextTutorialId != 0)
					{
						SimParamManager.jsonLoginData.nextTutorialId = ((SimJsonResultEventQuestRankingSolo)lastRequest.result).nextTutorialId;
					}
					Done();
				}
				break;
			}
		}

		private void cmdBattleResultMulti()
		{
			switch (phase)
			{
			case 0:
				// The multi request is built without any fields from soloBattleResult.
				WaitSequence(new SimSeqHttpRequestResultQuestMultiBattle());
				phase++;
				break;
			case 1:
				if (SimHttpUtil.IsFail(lastRequest))
				{
					phase = 0;
				}
				else
				{
					questResult_ = ((SimJsonResultQuestMultiBattle)lastRequest.result).questResult;
					questBaseData_ = SimBaseDataUtil.GetQuestBaseData(questResult_.questId);
					SimParamManager.jsonQuestResultData = questResult_;
					// The win flag is derived from the response: a questId of 0 counts as a loss,
					// any other id as a win.
					SimParamManager.soloBattleResult.isWin = !(questResult_.questId == 0);
					Done();
				}
				break;
			}
		}

		private void cmdBattlePvPResultSingle()
		{
			switch (phase)
			{
			case 0:
				// PvP sends only the outcome, round results and clear time, with no score or drop
				// items.
				WaitSequence(new SimSeqHttpRequestPvPResultQuestBattle
				{
					result = SimParamManager.soloBattleResult.isWin ? 1 : 2,
					roundResult = String.Join(",", SimParamManager.soloBattleResult.roundResults.Select(p => p.ToString()).ToArray()),
					clearTime = SimParamManager.soloBattleResult.clearTime
				});
				phase++;
				break;
			case 1:
				// Response code 180001 is checked before the failure test. It ends the command
				// without storing a result and without retrying.
				if (SimHttpUtil.GetResCode(lastRequest) == 180001)
				{
					Done();
					return;
				}

				if (SimHttpUtil.IsFail(lastRequest))
				{
					phase = 0;
				}
				else
				{
					pvpQuestResult_ = ((SimJsonPvPResultQuestBattle)lastRequest.result).questResult;
					questBaseData_ = SimBaseDataUtil.GetQuestBaseData(pvpQuestResult_.questId);
					Done();
				}
				break;
			}
		}

		private void cmdBattlePvPResultMulti()
		{
			SysDebug.LogError("Not Implemented");
			Done();
		}

		private void cmdBattleGvGResultSingle()
		{
			switch (phase)
			{
			case 0:
				// Same fields as the PvP request. There is no special response code here, so every
				// failure is retried.
				WaitSequence(new SimSeqHttpRequestGvGResultQuestSoloBattle
				{
					result = SimParamManager.soloBattleResult.isWin ? 1 : 2,
					roundResult = String.Join(",", SimParamManager.soloBattleResult.roundResults.Select(p => p.ToString()).ToArray()),
					clearTime = SimParamManager.soloBattleResult.clearTime
				});
				phase++;
				break;
			case 1:
				if (SimHttpUtil.IsFail(lastRequest))
				{
					phase = 0;
				}
				else
				{
					gvgQuestResult_ = ((SimJsonGvGResultQuestSoloBattle)lastRequest.result).questResult;
					questBaseData_ = SimBaseDataUtil.GetQuestBaseData(gvgQuestResult_.questId);
					Done();
				}
				break;
			}
		}

		private void cmdBattleGvGResultMulti()
		{
			switch (phase)
			{
			case 0:
				// Like the multi normal request, this one carries no fields.
				WaitSequence(new SimSeqHttpRequestGvGResultQuestMultiBattle());
				phase++;
				break;
			case 1:
				if (SimHttpUtil.IsFail(lastRequest))
				{
					phase = 0;
				}
				else
				{
					gvgQuestResult_ = ((SimJsonGvGResultQuestMultiBattle)lastRequest.result).questResult;
					questBaseData_ = SimBaseDataUtil.GetQuestBaseData(gvgQuestResult_.questId);
					Done();
				}
				break;
			}
		}

		private void cmdBattleContestResultSingle()
		{
			switch (phase)
			{
			case 0:
				WaitSequence(new SimSeqHttpRequestContestResultQuestSoloBattle
				{
					result = SimParamManager.soloBattleResult.isWin ? 1 : 2,
					roundResult = String.Join(",", SimParamManager.soloBattleResult.roundResults.Select(p => p.ToString()).ToArray()),
					clearTime = SimParamManager.soloBattleResult.clearTime
				});
				phase++;
				break;
			case 1:
				// As in the PvP command, code 180001 ends the command with contestQuestResult_
				// left null. cmdEntry then closes without a window.
				if (SimHttpUtil.GetResCode(lastRequest) == 180001)
				{
					Done();
					return;
				}

				if (SimHttpUtil.IsFail(lastRequest))
				{
					phase = 0;
				}
				else
				{
					contestQuestResult_ = ((SimJsonContestResultQuestSoloBattle)lastRequest.result).questResult;
					questBaseData_ = SimBaseDataUtil.GetQuestBaseData(contestQuestResult_.questId);
					Done();
				}
				break;
			}
		}

		/// <summary>
		/// Builds a JSON object of text tags describing the quest just played. The quest is looked
		/// up by the battle parameter's quest id. The object holds the quest title, play mode and
		/// weapon gear type, plus clear and boss tags where they apply.
		/// </summary>
		private string getMeta_()
		{
			var Meta = new SysJsonData();

			var BaseQuestResult = SimBaseDataUtil.GetQuestBaseData(SimParamManager.battleParameter.battleData.questId);
			
			Meta["QuestName"] = SimQuestUtil.GetQuestTitleOneLine(BaseQuestResult);
			if (SimParamManager.soloBattleResult.isWin)
			{
				Meta["Clear"] = SysTextData.GetText("lobi_tag_clear");
				
				// The no-continue tag needs a win and a stored questResult_. Results kept only in
				// the PvP, GvG or contest fields never add it.
				if (questResult_ != null && !questResult_.isContinue)
				{
					Meta["Continue"] = SysTextData.GetText("lobi_tag_no_continue");
				}
			}

			Meta["Play"] = isMulti_? SysTextData.GetText("lobi_tag_multi"): SysTextData.GetText("lobi_tag_solo");
			Meta["Weapon"] = SimItemUtil.GetGearType(SimParamManager.jsonPlayerData.hunter.weapon.id);


			var boss = SimBaseDataUtil.GetMonsterBaseData(BaseQuestResult.boss);
			// The Boss key is written only when the monster lookup returns data.
			if (boss != null)
			{
				Meta["Boss"] = boss.name;
			}

			return Meta.ToString(false, true);
		}
	}
}
