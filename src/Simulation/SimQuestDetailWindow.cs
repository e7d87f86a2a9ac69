/*
 * Drives the quest detail screen: it fetches or accepts the quest data, creates a
 * SimQuestDetailView, plays any unread scenario, and then waits for a button press that decides
 * the next window. When built from a quest id alone, cmdCreate repeats the quest list request
 * until it succeeds before creating the view. Button handlers only record inputResult_ and set
 * battleStart_. cmdInput reads these, and when a battle was chosen it runs a stamina check before
 * giving up the result. The tutorial state shared through SimParamManager decides which buttons
 * are enabled and whether a guide arrow or tutorial window appears.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimQuestDetailWindow : SimWindowBase 
	{
		private SimJsonQuestData questData_;

		private SimJsonQuestBaseData questBaseData_;

		private int questId_;

		/// <summary>
		/// Public auto-property, not read anywhere in this class.
		/// </summary>
		public SimJsonTowerQuestData towerQuestData{ get; set;}

		private SimSeqHttpRequestQuestDataList httpRequest_;

		private SimQuestDetailView view_;
		private SimWindowInputResult inputResult_;

		private bool battleStart_ = false;
		private bool battleExit_ = false;

		/// <summary>
		/// Used when the quest data is already at hand: no request is made, and questBaseData_ is
		/// looked up by the data's questId.
		/// </summary>
		public SimQuestDetailWindow(SimJsonQuestData questData, SimCallFrom callForm)
		{
			questData_ = questData;
			questId_ = questData_.questId;
			httpRequest_ = null;
			questBaseData_ = SimParamManager.jsonQuestBaseDatas[questId_];
			// ブックマークして FromMenu するようにしておく.
			bookmark = true;
			SimParamManager.callOtherScene.callFrom = callForm;
		}

		/// <summary>
		/// Used when only the id is known: httpRequest_ is set here, and cmdCreate waits on it
		/// before the view can be created.
		/// </summary>
		public SimQuestDetailWindow(int questId, SimCallFrom callForm)
		{
			questData_ = null;
			questId_ = questId;
			httpRequest_ = new SimSeqHttpRequestQuestDataList { questId = questId_ };
			questBaseData_ = SimParamManager.jsonQuestBaseDatas[questId_];
			// ブックマークして FromMenu するようにしておく.
			bookmark = true;
			SimParamManager.callOtherScene.callFrom = callForm;
		}		

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_quest_detail");
			view_ = new SimQuestDetailView(null, null);
			return view_;
		}

		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				// httpRequest_ is non-null only for the id-only constructor, so the data-supplied
				// path goes straight to creating the view.
				if (httpRequest_ != null)
				{
					if (!httpRequest_.request.isDone) return ;
					SimJsonQuestDataList result = httpRequest_.jsonResult;
					if (result.res != (int)SimHttpResflag.SUCCESS) 
					{
						// 失敗した場合は取り直すっきゃない
						this.httpRequest_ = new SimSeqHttpRequestQuestDataList { questId = questId_ };
						return;
					}
					// Uses only the first quest of a successful result, then clears httpRequest_
					// so this fetch is not repeated.
					questData_ = result.quest[0];
					httpRequest_ = null;
				}
				// Hands the fetched or supplied data to the view, which reads them from its args
				// instead of the constructor.
				WaitCommand(view_, view_.cmdCreate, questData_, questBaseData_);
				phase++;
				break;

			case 1:
				// モード変更用の選択タワーの非表示（SimQuestTowerDataListWindow専用措置）
				view_.buttonReset.isDisplay = false;
				// ロビーレックスの表示
				goMenuTitle = view_.lobiRecButton.gameObject;
				showBothTitle = true;
				Done();
				break;
			}				
		}

		public override void cmdShow()
		{
			switch(phase)
			{
			case 0:
				SimUIManager.ticker.Setup(10024);
				// Phase 0 starts the scenario sequence. Phase 1 checks the same field again, which
				// is still non-empty at that point, then clears it and reports the read so that
				// the scenario plays only once.
				if (!questData_.scenario.IsNullOrEmpty())
				{
					WaitSequence(new SimSeqScenario(questData_.scenario));
				}
				phase++;
				break;

			case 1:
				if (!questData_.scenario.IsNullOrEmpty())
				{
					// 一度見たらシナリオを消す
					questData_.scenario = string.Empty; 
					WaitSequence(new SimSeqHttpRequestQuestScenarioRead { questId = questData_.questId });
				}
				TutorialLayout();
				SelfCommand(base.cmdShow, args);
				Done();
				return ;
			}	
		}

		public override void cmdInput()
		{
			switch(phase)
			{
			case 0:
                // チュートリアルなら説明ウィンドウを挟む
                if (SimParamManager.jsonLoginData.nextTutorialId == 9 || SimParamManager.jsonLoginData.nextTutorialId == 10)
                {
                    inputResult_ = new SimWindowInputResult
                    {
                        changeType = SimWindowChangeType.Open,
                        nextWindow = new SimQuestDetailTutorialWindow(view_,questData_),
                    };
                    Done(inputResult_);
                    break;
                }
                phase++;
				break;
			case 1:
				// Clears any earlier result before the callbacks are attached, so phase 2 only
				// acts on a press made after this point.
				inputResult_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;

			case 2:
				// A result set by one of the OnPress handlers takes priority. Otherwise the shared
				// SimUIManager.inputResult is polled, and the method returns while both are null.
				if (inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) return;
				}
				MultiTutorialBack(); //チュートリアルフラグを戻す
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				if (SimUIManager.tutorialArrow != null)
				{
					WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
				}
				// Presses that do not start a battle, such as reset or non-button results, finish
				// right away. The battle buttons first need the stamina check for
				// questData_.stamina.
				if (!battleStart_)
				{
					Done(inputResult_);
				}
				else
				{
					WaitSequence(new SimSeqConsumeCheck(SimConsumeType.Stamina, questData_.stamina));
					phase++;
				}
				break;
			case 3:
				// The check can return a window result, which replaces the chosen one, or a bool.
				// False clears battleStart_ and returns to phase 1, so the callbacks are attached
				// again and a new press is awaited. True finishes with the window the press chose.
				if (lastRequest.result is SimWindowInputResult)
				{
					battleStart_ = false; // 行動終了状態へ
					Done(lastRequest.result as SimWindowInputResult);
				}
				else if (!(bool)lastRequest.result)
				{
					battleStart_ = false; // 行動終了状態へ
					phase = 1; // Imputを再度戻っておく
				}
				else
				{
					Done(inputResult_);
				}
				break;
			}
		}

		public override void cmdRelease()
		{
			Done();
		}

		private void cmdFixedDeck()
		{
			switch (phase)
			{
			case 0:
				// Runs the same stamina check as cmdInput, and then asks for confirmation of a
				// fixed-deck battle before requesting battle parameters.
				WaitSequence(new SimSeqConsumeCheck(SimConsumeType.Stamina, questData_.stamina));
				phase++;
				break;

			case 1:
				inputResult_ = lastRequest.result as SimWindowInputResult;
				if (inputResult_ != null)
				{
					Done();
				}
				else if (!(bool)lastRequest.result)
				{
					Done();
				}
				else
				{
					WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("quest_fixed_deck_battle"), SysUIPanelId.Dialog));
					phase++;
				}
				break;

			case 2:
				WaitSequence(new SimSeqHttpRequestQuestSoloBattleParameter { questId = questData_.questId });
				phase++;
				break;

			case 3:
				if (SimHttpUtil.IsFail(lastRequest))
				{
					Done();
				}
				else
				{
					var result = (SimJsonQuestSoloBattleParameter)lastRequest.result;
					var battleParameter = new SimBattleParameter();
					battleParameter.battleData = result.battleParameter;
					// Builds a solo, non-multi battle with difficulty 1. The quest counts as new
					// only when it is the quest list's newQuestId and has never been cleared.
					// Stamina is then taken from the local user data and the UI is refreshed.
					battleParameter.difficulty = 1;
					battleParameter.cp = result.cp;
					battleParameter.questName = (questBaseData_ != null) ? SimQuestUtil.GetQuestTitleTwoLine(questBaseData_) : string.Empty;
					battleParameter.isMulti = false;
					SimParamManager.battleParameter = battleParameter;
					SimParamManager.callOtherScene.questId = questData_.questId;
					SimParamManager.callOtherScene.isNewQuest = ((SimParamManager.jsonQuestList != null) &&
						(SimParamManager.jsonQuestList.newQuestId == questData_.questId) && (questData_.numClear == 0));
					SimParamManager.jsonHome.userParam.stamina -= questData_.stamina;
					SimUserParamUtil.ApplyToUI();
					inputResult_ = SimWindowInputResult.Exit;
					Done();
				}
				break;
			}
		}

		public override void Update()
		{
		}

		private void addCallback_()
		{
			if (view_.questDetail.buttonSolo != null)
			{
				view_.questDetail.buttonSolo.onPressOn += OnPressSolo;
			}
			if (view_.questDetail.buttonMulti != null)
			{
				view_.questDetail.buttonMulti.onPressOn += OnPressMulti;
			}
			if (view_.questDetail.buttonMultiFriend != null)
			{
				view_.questDetail.buttonMultiFriend.onPressOn += OnPressMultiFriend;
			}
			if (view_.questDetail.buttonSolo != null)
			{
				view_.questDetail.buttonSolo.onPressOnDisable += OnPressSoloDisable;
			}
			// The multi disable handler is added only when nextTutorialId is 0. removeCallback_
			// checks the same condition, so the add and the remove stay paired only if
			// nextTutorialId does not change in between.
			if (SimParamManager.jsonLoginData.nextTutorialId == 0 && view_.questDetail.buttonMulti != null)
			{
				view_.questDetail.buttonMulti.onPressOnDisable += OnPressMultiDisable;
			}
			if (view_.questDetail.buttonMultiFriend != null)
			{
				view_.questDetail.buttonMultiFriend.onPressOnDisable += OnPressMultiDisable;
			}
			// buttonReset is not null-checked here, unlike the quest detail buttons.
			view_.buttonReset.onPressOn += OnPressReset;
		}

		private void removeCallback_()
		{
			if (view_.questDetail.buttonSolo != null)
			{
				view_.questDetail.buttonSolo.onPressOn -= OnPressSolo;
			}
			if (view_.questDetail.buttonMulti != null)
			{
				view_.questDetail.buttonMulti.onPressOn -= OnPressMulti;
			}
			if (view_.questDetail.buttonMultiFriend != null)
			{
				view_.questDetail.buttonMultiFriend.onPressOn -= OnPressMultiFriend;
			}
			if (view_.questDetail.buttonSolo != null)
			{
				view_.questDetail.buttonSolo.onPressOnDisable -= OnPressSoloDisable;
			}
			if (SimParamManager.jsonLoginData.nextTutorialId == 0 && view_.questDetail.buttonMulti != null)
			{
				view_.questDetail.buttonMulti.onPressOnDisable -= OnPressMultiDisable;
			}
			if (view_.questDetail.buttonMultiFriend != null)
			{
				view_.questDetail.buttonMultiFriend.onPressOnDisable -= OnPressMultiDisable;
			}
			view_.buttonReset.onPressOn -= OnPressReset;
		}

		/// <summary>
		/// Sets battleStart_ on both paths, so cmdInput runs the stamina check before the next
		/// window opens.
		/// </summary>
		private void OnPressSolo(int buttonNo)
		{
			// 固定デッキ戦か?
			if (!questData_.isSetDummyHelper && questBaseData_.fixedDeck)
			{
				inputResult_ = new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimQuestDeckSelectWindow(questData_, null, 0, 0),
				};
				battleStart_ = true;
				return;
			}
			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimQuestHelperListWindow(questData_),
			};
			battleStart_ = true;
		}

		private void OnPressMulti(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult
			{
                changeType = SimWindowChangeType.Next,
				nextWindow = new SimQuestDeckSelectMultiWindow(questData_)
			};
			// Sets bookmark again on both multi paths, together with battleStart_.
			bookmark = true;
			battleStart_ = true;
		}

		private void OnPressMultiFriend(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult
			{
                changeType = SimWindowChangeType.Next,
				nextWindow = new SimQuestDeckSelectMultiWindow(questData_, true)
			};
			bookmark = true;
			battleStart_ = true;
		}

		/// <summary>
		/// These run when a button is pressed while disabled, and only show a confirm dialog. They
		/// do not set inputResult_, so cmdInput keeps waiting.
		/// </summary>
		private void OnPressSoloDisable(int buttonNo)
		{
			WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("quest_limit_multi"), SysUIPanelId.Dialog));
		}

		private void OnPressMultiDisable(int buttonNo)
		{
			WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("quest_limit_solo"), SysUIPanelId.Dialog));
		}

        private void TutorialLayout()
        {
            // Any tutorial step above 0 disables both multi buttons, leaving only solo play.
            if (SimParamManager.jsonLoginData.nextTutorialId > 0)
            {
                //一人用のみ
                if (view_.questDetail.buttonMulti != null) { view_.questDetail.buttonMulti.isEnable = false; }
                if (view_.questDetail.buttonMultiFriend != null) { view_.questDetail.buttonMultiFriend.isEnable = false; }
            }

            //一人用・マルチ用の選択画面で説明を出させるコード
            if (SimParamManager.isSelectMultiMission == null) { return; }
            if (SimParamManager.isSelectMultiMission[0])
            {
                if (questData_.questId == SimMissionUtil.GetTransitionParam(9))
                {
                    //座標指定
                    Vector2 arrowPosition = new Vector2(0.0f, 0.0f);
                    WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, view_.questDetail.buttonMulti.transform, true, arrowPosition);
                }
            }
        }

        private void MultiTutorialBack()
        {
            if (inputResult_ == null) return;
            // Any result other than Next, such as going back, clears the multi-mission flag.
            // Moving forward to another window keeps it.
            if (inputResult_.changeType != SimWindowChangeType.Next)
            {
                if (SimParamManager.isSelectMultiMission == null) return;
                SimParamManager.isSelectMultiMission[0] = false; //一人で遊ぶに戻ったときはマルチミッションを外す
            }
        }

		/// <summary>
		/// Does not set battleStart_, so cmdInput finishes with the gear select window and skips
		/// the stamina check.
		/// </summary>
		private void OnPressReset(int buttonNo)
		{
            inputResult_ = new SimWindowInputResult
			{
                changeType = SimWindowChangeType.Next,
				nextWindow = new SimGearSelectWindow(0, questData_)
			};
		}
	}
}
