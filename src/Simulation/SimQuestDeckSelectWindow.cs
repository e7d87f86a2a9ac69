/*
 * Runs the deck selection screen that comes before a quest, a breed simulation battle or a PvP
 * battle, as a phase-driven state machine. cmdCreate sets which buttons are enabled from the quest
 * base data and the tutorial state. cmdShow loads the deck list from the server into
 * SimParamManager.jsonDeckDatas. cmdInput then waits for button handlers, which only set fields
 * (inputResult_, battleStart_, cmdRequest_, isClose, requestChangeDeck_) that the next cmdInput
 * tick reads to choose a branch. Edited decks are flagged per index and sent in one change-equip
 * request, and a battle start stores the server's battle parameters in
 * SimParamManager.battleParameter.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimQuestDeckSelectWindow : SimWindowBase
	{
		private SimQuestDeckSelectView view_;
		private SimWindowInputResult inputResult_;
		private SysCommandRequest cmdRequest_;
		/// <summary>
		/// Helper player whose userId goes into the battle requests; only the solo-quest path
		/// checks it for null and sends 0 instead.
		/// </summary>
		private SimJsonPlayerData helper_;
		private SimJsonQuestData questData_;
		private SimJsonQuestBaseData questBaseData_;
		/// <summary>
		/// Set by OnPressOK; case 102 uses it to tell a battle start apart from the other ways of
		/// leaving input.
		/// </summary>
		private bool battleStart_;
		/// <summary>
		/// Limits the fixed-deck reload in cases 100 and 101 to the first input round.
		/// </summary>
		private bool updateOnce = true;

		private SimSeqScenario tutorialScenario_;

		private SimSeqHttpRequestGetDeckData deckDataRequest_;

		private SimSeqHttpRequestChangeEquip changeRequest_;

		/// <summary>
		/// One flag per deck index (deckId - 1), set when that deck is edited locally;
		/// requestChangeEquip clears each flag it serializes.
		/// </summary>
		private List<bool> requestChangeDeck_ = new List<bool>();
		/// <summary>
		/// Set by InitEquipChangeReset; case 102 then sends the change right away through case 600.
		/// </summary>
		private bool isInitTrade_;			// クエスト突入時に装備画面を再度設定せず開始する場合

		int breedId_;	// インゲーム生態ID
		int ownerId_;	// インゲーム生態所有プレイヤーID
		/// <summary>
		/// Set when the AI type dialog is opened, so the next cmdInput entry refreshes that deck
		/// and sends its change.
		/// </summary>
		private bool isClose;

		/// <summary>
		/// Routes case 300 to the PvP request in case 700.
		/// </summary>
		private bool isPvP_;

		private int rivalId_;

		/// <summary>
		/// position_ and isTeam_ are only forwarded in the simulation battle request of case 350.
		/// </summary>
		private int position_;

		private bool isTeam_;

		public SimQuestDeckSelectWindow(SimJsonQuestData questData, SimJsonPlayerData helper, int breedId = 0, int ownerId = 0, bool isPvP = false, int rivalId = 0, int position = 0, bool isTeam = false)
		{
			questData_ = questData;
			breedId_ = breedId;
			ownerId_ = ownerId;
			isPvP_ = isPvP;
			rivalId_ = rivalId;
			position_ = position;
			isTeam_ = isTeam;

			// A breedId of 0 means a normal quest with server base data; any other value builds a
			// bare base data carrying only a title.
			if (breedId_ == 0)
			{
				questBaseData_ = SimBaseDataUtil.GetBaseData(questData);
			}
			else
			{
				questBaseData_ = new SimJsonQuestBaseData();
				questBaseData_.title = SysTextData.GetText("breed_simulation_battle_title");
			}

			helper_ = helper;
		}

		public override SimViewBase OnInitialize()
		{
			// Resets isInitTrade_ and isClose so a new view starts with no pending swap and no
			// dialog return.
			menuTitle = SysTextData.GetText("title_quest_deck_select");

			view_ = new SimQuestDeckSelectView(questData_, helper_);
			isInitTrade_ = false;
			isClose = false;
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				SelfCommand(base.cmdCreate, args);
				phase++;
				break;
			case 1:
				// Gear bonus stays enabled unless the quest's base data sets noGearBonus.
				view_.buttonGearBonus.isEnable = !questBaseData_.noGearBonus;
				// While the view reports a locked state, the OK button is disabled.
				view_.cbLocked += (flag) => { view_.questButtonOK.isEnable = !flag; };
                view_.SetupQuestLimitation(questData_.QuestQualifyData);

                // Only quests whose kind has questType 8 show the equip button.
                if(SimParamManager.GetQuestKind(questData_.questId).questType == 8)
                {
					view_.questButtonEquip.isDisplay = true;
                }
                else
                {
					view_.questButtonEquip.isDisplay = false;
                }

				if (SimParamManager.jsonLoginData.nextTutorialId != 0)		// チュートリアルパート時変更不可
				{
					view_.questDeckSelect.buttonChange1.isEnable = false;
					view_.questDeckSelect.buttonChange2.isEnable = false;
					view_.buttonAiType.isEnable = false;
					view_.questButtonEquip.isEnable = false;
				}

				// Fixed decks cannot swap hunters, but the AI type button is handled separately in
				// cmdShow.
				if (questBaseData_.fixedDeck)
				{
					view_.questDeckSelect.buttonChange1.isEnable = false;
					view_.questDeckSelect.buttonChange2.isEnable = false;
				}

				// Builds one flag per deck currently in jsonDeckDatas, indexed like that array.
				for (int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++)
				{
					requestChangeDeck_.Add(false);
				}

				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			switch (phase)
			{
			case 0:
				// Deck data is fetched for this quest's id; case 1 reads the result after
				// WaitSequence finishes.
				deckDataRequest_ = new SimSeqHttpRequestGetDeckData();
				deckDataRequest_.questId = questData_.questId;

				WaitSequence(deckDataRequest_);
				phase++;
				break;

			case 1:
				SimParamManager.jsonDeckDatas = deckDataRequest_.jsonResult.deckData;
				// With a fixed deck whose first deck has fewer than three hunters, the AI type
				// button is disabled.
				if (questBaseData_.fixedDeck && deckDataRequest_.jsonResult.deckData[0].hunterData.Length < 3)
				{
					view_.buttonAiType.isEnable = false;
				}
				SimParamManager.mainDeckNo = deckDataRequest_.jsonResult.mainDeckNo;
				// Cleared so case 100 can reuse the field for the fixed-deck reload.
				deckDataRequest_ = null;

				// Setup runs only after jsonDeckDatas and mainDeckNo have been replaced with the
				// server data.
				view_.Setup();
				SelfCommand(base.cmdShow, args);
				phase++;
				break;
			case 2:
				Done();
				break;
			}
		}

		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
                phase = 0;
				// At tutorial steps 9 and 10 an arrow is placed 300 units below the OK button and
				// four 150x250 tap areas are registered, offset from the first deck cell.
				if (SimParamManager.jsonLoginData.nextTutorialId == 9 ||
					SimParamManager.jsonLoginData.nextTutorialId == 10) {
						
					Vector2 pos = new Vector2 (
						view_.questButtonOK.gameObject.transform.localPosition.x,
						view_.questButtonOK.gameObject.transform.localPosition.y - 300);
					
					WaitCommand (SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreate, SysUIAnchorType.CenterScale, pos, false);

					Vector2 vec = Vector2.zero;
					// ラインボーダー　タップ禁止
					vec = Vector2.zero;
					SimUIManager.tutorialArea.setSave (0, view_.questDeckSelect.cellDecks[0].transform, 150, 250, vec);

					// 中央の空欄 
					vec = new Vector2(-158.0f,68.0f);
					SimUIManager.tutorialArea.setSave (1, view_.questDeckSelect.cellDecks[0].transform, 150, 250, vec);

					// 右側の空欄タップ禁止
					vec = new Vector2(158.0f, 68.0f);
					SimUIManager.tutorialArea.setSave (2, view_.questDeckSelect.cellDecks[0].transform, 150, 250, vec);

					// 完成版の変更ボタンのヒットエリア タップ禁止
					vec = new Vector2(314.0f,0);
					SimUIManager.tutorialArea.setSave (3, view_.questDeckSelect.cellDecks[0].transform, 150, 250, vec);
				}

				// Entering with isClose set means the AI type dialog has closed: the deck's AI
				// display is refreshed and its flagged change is sent.
				if (isClose)
				{
					isClose = false;
					view_.questDeckSelect.updateDeckAiType_(SimParamManager.jsonDeckDatas[view_.questDeckSelect.deckId - 1]);

					// リクエスト変更処理
					requestChangeDeck_[(view_.questDeckSelect.deckId - 1)] = true;
					requestChangeEquip(view_.questDeckSelect.deckId);

					WaitSequence(changeRequest_);
				}

				if (SimParamManager.jsonLoginData.nextTutorialId == 9)	// チュートリアルでデッキ選択は実装前はスキップする
				{
					// Step 9 plays the scenario with id 10014, and case 400 waits for it to end.
					tutorialScenario_ = new SimSeqScenario(10014);
					goto case 400;
				}
				else
				{
					goto case 100;
				}
			case 100:
				// Start of each input round: per-round state is cleared and the handlers are
				// attached again.
				phase = 100;
				inputResult_ = null;
				battleStart_ = false;
				cmdRequest_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				// For fixed-deck quests, the deck list is fetched once more with questId 0, and
				// only the first time this case runs.
				if(questBaseData_.fixedDeck && updateOnce)
				{
					deckDataRequest_ = new SimSeqHttpRequestGetDeckData();
					deckDataRequest_.questId = 0;

					WaitSequence(deckDataRequest_);
				}
				phase++;
				break;
			case 101:
				if (questBaseData_.fixedDeck && updateOnce)
				{
					SimParamManager.jsonDeckDatas = deckDataRequest_.jsonResult.deckData;
					updateOnce = false;
				}
				phase++;
				break;

			// Polled every tick in this order: a pending initial-weapon swap (600), then a dialog
			// request (800), then a result from a handler or from SimUIManager. It returns early
			// while none exists.
			case 102:
				if (isInitTrade_)
				{
					goto case 600;
				}
				else if(cmdRequest_ != null)
				{
					goto case 800;
				}

				if (inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult; if (inputResult_ == null) return;
				}

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				// Every exit other than the OK button builds any flagged deck changes into
				// changeRequest_ and finishes with the chosen result.
				if (!battleStart_)
				{
					requestChangeEquip(view_.questDeckSelect.deckId);
					Done(inputResult_);
					return;
				}
				battleStart_ = false;

				// On battle start, flagged deck changes go first (case 500), and the power check
				// runs only once they succeed.
				requestChangeEquip(view_.questDeckSelect.deckId);
				if (changeRequest_ != null)
				{
					goto case 500;
				}
				else
				{
					goto case 200;
				}

			case 200:
                phase = 200;
				// The deck whose deckId matches the view's is found, and its first hunter's
				// totalPower is compared with recommend: with recommend 5000, a power of 4200
				// shows the yes/no warning and 6000 goes straight to case 300.
				if (SimParamManager.jsonDeckDatas.Find(p => p.deckId == view_.deckId).hunterData[0].totalPower < questBaseData_.recommend)
				{
					WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("quest_attention_title"),
																 SysTextData.GetText("quest_attention_message"),
																 SysUIPanelId.Dialog));
					phase++;
				}
				else
				{
					goto case 300;
				}
				break;
			case 201:
				// A dialog result of 2 continues to the battle request; any other value returns to
				// input.
				if ((int)lastRequest.result == 2)
				{
					goto case 300;
				}
				else
				{
					goto case 100;
				}

			case 300:
                phase=300;
                // Routing: PvP goes to 700, breedId 0 to the solo quest request, any other breedId
                // to the simulation request in 350.
                if (isPvP_)
                {
                    goto case 700;
                }
                else if (breedId_ == 0)
				{
					// Quest, helper and deck are stored globally before the request, for use by
					// later screens.
					SimParamManager.jsonQuestData = questData_; 
					SimParamManager.questHelper = helper_;
					SimParamManager.questDeckId = view_.deckId;

					if (helper_ != null)
					{
						WaitSequence(new SimSeqHttpRequestQuestSoloBattleParameter() { questId = questData_.questId, helperUserId = helper_.userId, deckNo = view_.deckId });
					}
					else
					{
						WaitSequence(new SimSeqHttpRequestQuestSoloBattleParameter() { questId = questData_.questId, helperUserId = 0, deckNo = view_.deckId });
					}

					phase++;
				}
				else
				{
					goto case 350;
				}
				break;
			case 301:
				if (SimHttpUtil.GetResCode(lastRequest) == 160004)	// InvalidRequestGuildHuntTimeIsPassed(160004): ギルド集会場が閉鎖されているためエラー
				{
					Done(new SimWindowInputResult() { changeType = SimWindowChangeType.Top, nextWindow = new SimGuildWindow(null) });
					return;
				}
				else if (SimHttpUtil.IsFail(lastRequest))
				{
					goto case 100;
				}

				{
					var result = (SimJsonQuestSoloBattleParameter)lastRequest.result;
					var parameter = new SimBattleParameter();
					parameter.battleData = result.battleParameter;
					// The solo quest parameters always use difficulty 1; isContest is set for
					// questType 11.
					parameter.difficulty = 1;
					parameter.cp = result.cp;
					parameter.questName = questBaseData_ != null ? SimQuestUtil.GetQuestTitleTwoLine(questBaseData_) : string.Empty;
					parameter.isMulti = false;
					parameter.isContest = SimParamManager.GetQuestKind(questData_.questId).questType == 11;
					parameter.contestEventType = result.contestEventType;
					SimParamManager.battleParameter = parameter;
					SimParamManager.callOtherScene.questId = questData_.questId;
					// isNewQuest is true only when a quest list exists, this quest is its
					// newQuestId and it has never been cleared.
					SimParamManager.callOtherScene.isNewQuest = SimParamManager.jsonQuestList != null && SimParamManager.jsonQuestList.newQuestId == questData_.questId && questData_.numClear == 0;

					// クライアント側でアタック消費を先行して反映
					SimParamManager.jsonHome.userParam.stamina -= questData_.stamina;
					// Refreshes the UI so the lowered stamina shows before the battle starts.
					SimUserParamUtil.ApplyToUI();
				}
				Done(inputResult_);
				break;

			case 350:
				phase=350;
				// The simulation battle request forwards the breed, owner, helper, deck, position
				// and team flag given to the constructor.
				WaitSequence(new SimSeqHttpRequestSimulationBattle()
				{
					breedId = breedId_,
					ownerId = ownerId_,
					helperUserId = helper_.userId,
					deckNo = view_.deckId,
					position = position_,
					isTeam = isTeam_, 
				});
				phase++;
				break;
			case 351:
				// Same flow as the solo quest, but without contest fields, other-scene data or a
				// stamina deduction.
				if (SimHttpUtil.IsFail(lastRequest))
				{
					goto case 100;
				}

				{
					var result = (SimJsonSimulationBattle)lastRequest.result;
					var parameter = new SimBattleParameter();
					parameter.battleData = result.battleParameter;
					parameter.difficulty = 1;
					parameter.cp = result.cp;
					parameter.questName = questBaseData_ != null ? SimQuestUtil.GetQuestTitleTwoLine(questBaseData_) : string.Empty;
					parameter.isMulti = false;
					SimParamManager.battleParameter = parameter;
				}
				Done(inputResult_);
				break;

			case 400:
				phase = 400;
				// Stays in case 400, polling each tick, until the tutorial scenario is destroyed
				// and the arrow exists; then it shows the arrow and opens input.
				if (tutorialScenario_ != null && SimUIManager.tutorialArrow != null && tutorialScenario_.isDestroyed)
				{
					SimUIManager.tutorialArrow.isDisplay = true;
					goto case 100;
				}
				break;
				
			case 500:
				phase=500;
				// Polls changeRequest_ until its request is done. Success replaces the deck list
				// with the server's reply, redraws the selected deck and moves on to the power
				// check. Failure drops the request and returns to input without starting the
				// battle.
				if(!changeRequest_.request.isDone)
				{
					break;
				}

				if (changeRequest_.resCode == 0)
				{
					SimParamManager.jsonDeckDatas = changeRequest_.jsonResult.deckData;
					changeRequest_ = null;
					//装備交換が終わった際に変更したデッキを再描画するために保持しておく
					int selectNo;
					selectNo = view_.questDeckSelect.deckId - 1;
					view_.questDeckSelect.changeDeckDisplay_(SimParamManager.jsonDeckDatas[selectNo]);
					goto case 200;
				}
				else
				{
					changeRequest_ = null;
				}
				goto case 100;

			case 600:
				phase=600;
				// Input is detached before the immediate swap request, so no button can fire while
				// it is pending.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				requestChangeEquip(0);
				WaitSequence(changeRequest_);
				// Cleared so case 102 does not route here again next round.
				isInitTrade_ = false;
				phase++;
				break;
			case 601:
				// Same handling as case 500, except that both success and failure go back to input
				// and not to the battle.
				if(!changeRequest_.request.isDone)
				{
					break;
				}

				if (changeRequest_.resCode == 0)
				{
					SimParamManager.jsonDeckDatas = changeRequest_.jsonResult.deckData;
					changeRequest_ = null;
					//装備交換が終わった際に変更したデッキを再描画するために保持しておく
					int selectNo;
					selectNo = view_.questDeckSelect.deckId - 1;
					view_.questDeckSelect.changeDeckDisplay_(SimParamManager.jsonDeckDatas[selectNo]);
				}
				else
				{
					changeRequest_ = null;
				}
				goto case 100;

            case 700:
                phase = 700;
                // The PvP request adds rivalId_ as the rival user.
                WaitSequence(new SimSeqHttpRequestPvPBattleParameter() { helperUserId = helper_.userId, deckNo = view_.deckId, rivalUserId = rivalId_ });
                phase++;
                break;
            case 701:
                if (SimHttpUtil.GetResCode(lastRequest) == 180001)	// pvp is closing
                {
                    Done(new SimWindowInputResult() { changeType = SimWindowChangeType.Top, nextWindow = new SimPvpWindow() });
                    return;
                }
                else if (SimHttpUtil.IsFail(lastRequest))
                {
                    goto case 100;
                }

                {
                    var result = (SimJsonPvPBattleParameter)lastRequest.result;
                    var parameter = new SimBattleParameter();
                    parameter.battleData = result.battleParameter;
                    parameter.difficulty = 1;
                    parameter.cp = result.cp;
                    parameter.questName = questBaseData_ != null ? SimQuestUtil.GetQuestTitleTwoLine(questBaseData_) : string.Empty;
                    parameter.isMulti = false;
                    // isCompe is set only on the PvP path.
                    parameter.isCompe = true;
                    SimParamManager.battleParameter = parameter;
                }
                Done(inputResult_);
                break;

            case 800:
				phase=800;
				// Runs the dialog request created by OnPressGearCategoryBonus with button input
				// closed.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdRequest_);
				phase++;
				break;
			case 801:
				// A dialog that returns a window result ends this window; any other result reopens
				// input.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null)
				{
					Done(inputResult_);
				}
				else
				{
					goto case 100;
				}
				break;
			}
		}

		/// <summary>
		/// Every path out of case 102 calls removeCallback_ before case 100 calls this again, so
		/// each handler stays subscribed once.
		/// </summary>
		private void addCallback_()
		{
			view_.questButtonOK.onPressOn += OnPressOK;
			view_.questButtonEquip.onPressOn += OnPressEquip;
			view_.questDeckSelect.buttonLeft.onPressOn += OnPressLeft;
			view_.questDeckSelect.buttonRight.onPressOn += OnPressRight;
			// Scrolling is enabled only while the window accepts input.
			view_.questDeckSelect.scrollView.enabled = true;

			view_.questDeckSelect.buttonChange1.onPressOn += OnPressChange;
			// buttonNo tells OnPressChange which hunter slot, 1 or 2, to swap with the leader.
			view_.questDeckSelect.buttonChange1.buttonNo = 0;
			view_.questDeckSelect.buttonChange2.onPressOn += OnPressChange;
			view_.questDeckSelect.buttonChange2.buttonNo = 1;

			view_.buttonAiType.onPressOn += OnPressNpcActionDialog;
			view_.buttonGearBonus.onPressOn += OnPressGearCategoryBonus;
		}
		private void removeCallback_()
		{
			view_.questButtonOK.onPressOn -= OnPressOK;
			view_.questButtonEquip.onPressOn -= OnPressEquip;
			view_.questDeckSelect.buttonLeft.onPressOn -= OnPressLeft;
			view_.questDeckSelect.buttonRight.onPressOn -= OnPressRight;
			view_.questDeckSelect.scrollView.enabled = false;
			view_.questDeckSelect.buttonChange1.onPressOn -= OnPressChange;
			view_.questDeckSelect.buttonChange2.onPressOn -= OnPressChange;
			view_.buttonAiType.onPressOn -= OnPressNpcActionDialog;
			view_.buttonGearBonus.onPressOn -= OnPressGearCategoryBonus;
		}

		private void OnPressOK(int buttonNo)
		{
			if (SimUIManager.tutorialArrow != null)
			{
                WaitCommand (SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
			}
			// Only sets state; case 102 reads it on its next tick.
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Exit };
			battleStart_ = true;
		}

		private void OnPressEquip(int buttonNo)
		{
			// Builds any flagged deck changes before the equipment window opens.
			requestChangeEquip(view_.questDeckSelect.deckId);
			inputResult_ = new SimWindowInputResult { changeType = SimWindowChangeType.Next, nextWindow = new SimEquipGearWindow(questData_) };
		}

		private void OnPressLeft(int buttonNo)
		{
			view_.questDeckSelect.Scroll(-1);
		}

		private void OnPressRight(int buttonNo)
		{
			view_.questDeckSelect.Scroll(1);
		}

		/// <summary>
		/// タンに入れ替え
		/// タンのjsonDeviceDatasへ入れ替え
		/// 武器が見つかれば初期武器をタンにする
		/// 装備交換リクエストに渡す値を更新する
		/// </summary>
		/// <param name="buttonNo"></param>
		private void OnPressChange(int buttonNo)
		{
			// Swaps the leader (slot 0) with slot 1 or slot 2 while face and gender stay with the
			// position: with leader face A and slot 1 face B, button 0 moves slot 1's hunter to
			// the leader with face A and the old leader to slot 1 with face B.
			int deckIndex = view_.questDeckSelect.deckId - 1;//交換されるデッキのインデックス

			int faceIndex = SimParamManager.jsonDeckDatas[deckIndex].hunterData[0].face;
			int genderIndex = SimParamManager.jsonDeckDatas[deckIndex].hunterData[0].gender;

			int exchangeFaceIndex = 0;
			int exchangeGenderIndex = 0;
			SimJsonHunterData backupHunter = null;


			if (buttonNo == 0)//1の位置からタン
			{
				// 顔を含めたdeviceDataを入れ替える
				backupHunter = SimParamManager.jsonDeckDatas[deckIndex].hunterData[0];
				exchangeFaceIndex = SimParamManager.jsonDeckDatas[deckIndex].hunterData[1].face;
				exchangeGenderIndex = SimParamManager.jsonDeckDatas[deckIndex].hunterData[1].gender;

				SimParamManager.jsonDeckDatas[deckIndex].hunterData[0] = SimParamManager.jsonDeckDatas[deckIndex].hunterData[1];
				SimParamManager.jsonDeckDatas[deckIndex].hunterData[0].face = faceIndex;
				SimParamManager.jsonDeckDatas[deckIndex].hunterData[0].gender = genderIndex;
				SimParamManager.jsonDeckDatas[deckIndex].hunterData[1] = backupHunter;
				SimParamManager.jsonDeckDatas[deckIndex].hunterData[1].face = exchangeFaceIndex;
				SimParamManager.jsonDeckDatas[deckIndex].hunterData[1].gender = exchangeGenderIndex;
			}
			else if (buttonNo == 1)//3の位置からタン
			{
				// 顔を含めたdeviceDataを入れ替える
				backupHunter = SimParamManager.jsonDeckDatas[deckIndex].hunterData[0];
				exchangeFaceIndex = SimParamManager.jsonDeckDatas[deckIndex].hunterData[2].face;
				exchangeGenderIndex = SimParamManager.jsonDeckDatas[deckIndex].hunterData[2].gender;

				SimParamManager.jsonDeckDatas[deckIndex].hunterData[0] = SimParamManager.jsonDeckDatas[deckIndex].hunterData[2];
				SimParamManager.jsonDeckDatas[deckIndex].hunterData[0].face = faceIndex;
				SimParamManager.jsonDeckDatas[deckIndex].hunterData[0].gender = genderIndex;
				SimParamManager.jsonDeckDatas[deckIndex].hunterData[2] = backupHunter;
				SimParamManager.jsonDeckDatas[deckIndex].hunterData[2].face = exchangeFaceIndex;
				SimParamManager.jsonDeckDatas[deckIndex].hunterData[2].gender = exchangeGenderIndex;
			}


			//交換したデッキをリクエストを送る
			requestChangeDeck_[deckIndex] = true;
			weaponsCheck();
			isInitTrade_ = false;
			InitEquipChangeReset(buttonNo);
			//装備交換が終わった際に変更したデッキを再描画するために保持しておく
			SimParamManager.jsonDeckDatas[deckIndex].deckId = view_.questDeckSelect.deckId;

			// When isInitTrade_ is set, the redraw waits for case 601 to run after the server
			// replies.
			if (!isInitTrade_) {
				view_.questDeckSelect.changeDeckDisplay_ (SimParamManager.jsonDeckDatas [deckIndex]);
			}
		}

		private void weaponsCheck()
		{
			// For each position 0 to 2 whose weapon is one of the three ids in isInitWeapons, a
			// level-1 weapon with that position's id is created and its power copied: a leader
			// holding 1130000000 is given a new 1110000000. Positions past 2 are not changed.
			int selectNo = view_.questDeckSelect.deckId - 1;//現在表示中のデッキのインデックス
			int deckMemberCount = 0;
			foreach (var weaponsId in SimParamManager.jsonDeckDatas[selectNo].hunterData)
			{
				if (isInitWeapons(weaponsId.weapon.id) && deckMemberCount == 0)
				{
					SimJsonGearData data = SimGearLevelUtil.CreateGearData(1110000000, 1);
					SimParamManager.jsonDeckDatas[selectNo].hunterData[0].weapon = data;
					SimParamManager.jsonDeckDatas[selectNo].hunterData[0].power = data.power;
				}
				else if(isInitWeapons(weaponsId.weapon.id) && deckMemberCount == 1)
				{
					SimJsonGearData data = SimGearLevelUtil.CreateGearData(1130000000, 1);
					SimParamManager.jsonDeckDatas[selectNo].hunterData[1].weapon = data;
					SimParamManager.jsonDeckDatas[selectNo].hunterData[1].power = data.power;
				}
				else if (isInitWeapons(weaponsId.weapon.id) && deckMemberCount == 2)
				{
					SimJsonGearData data = SimGearLevelUtil.CreateGearData(1140000000, 1);
					SimParamManager.jsonDeckDatas[selectNo].hunterData[2].weapon = data;
					SimParamManager.jsonDeckDatas[selectNo].hunterData[2].power = data.power;
				}
				deckMemberCount++;
			}
		}

		private void InitEquipChangeReset(int buttonNo)
		{
			// Sets isInitTrade_ when the leader holds 1110000000 or the swapped slot holds its own
			// position's id (1130000000 for button 0, 1140000000 for button 1). Any other buttonNo
			// checks slot 1.
			int deckIndex = view_.questDeckSelect.deckId - 1;
			int exchangeType = 1;

			SimJsonGearBaseData baseData = SimParamManager.jsonGameBaseData.GetGearBaseData(1110000000);
			SimJsonGearBaseData exchangeBaseData = SimParamManager.jsonGameBaseData.GetGearBaseData(1130000000);
			SimJsonDeckData deckData = SimParamManager.jsonDeckDatas[deckIndex];

			if(buttonNo == 0)
			{
				exchangeType = 1;
				exchangeBaseData = SimParamManager.jsonGameBaseData.GetGearBaseData(1130000000);
			}
			else if(buttonNo == 1)
			{
				exchangeType = 2;
				exchangeBaseData = SimParamManager.jsonGameBaseData.GetGearBaseData(1140000000);
			}

			if (deckData.hunterData[0].weapon.id == baseData.id || deckData.hunterData[exchangeType].weapon.id == exchangeBaseData.id) {
				isInitTrade_ = true;
			}
		}

		private bool isInitWeapons(int id)
		{
			if (id == 1110000000 || id == 1130000000 || id == 1140000000)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		private void requestChangeEquip(int deckNo = 0)
		{
			// Cleared first so callers can test for null to see whether anything is pending.
			changeRequest_ = null;
			string equipData = string.Empty;		// 交換時のデータ 装備した装備情報

			// During the tutorial no request is built and the flags stay set.
			if (SimParamManager.jsonLoginData.nextTutorialId != 0)	// チュートリアルパート時は装備不可
			{
				return;
			}

			for (int i = 0; i < requestChangeDeck_.Count; i++)
			{
				if (requestChangeDeck_[i])
				{
					requestChangeDeck_[i] = false;

					if (changeRequest_ == null)
					{
						changeRequest_ = new SimSeqHttpRequestChangeEquip();
					}
					// Format per flagged deck: the deck number, then for each hunter gender, four
					// gear uniqueIds, npcAiType, a moncore count n and n groups of four moncore
					// ids with 0 for missing ones. A hunter with one weapon moncore gives
					// "g,w,h,a,gt,ai,1,m,0,0,0,".
					equipData += (i + 1).ToString() + ",";
					foreach (var deviceData in SimParamManager.jsonDeckDatas[i].hunterData)
					{
						equipData += deviceData.gender.ToString() + ",";
						equipData += deviceData.weapon.uniqueId.ToString() + ",";

						equipData += deviceData.helmet.uniqueId.ToString() + ",";
						equipData += deviceData.armor.uniqueId.ToString() + ",";
						equipData += deviceData.gauntlet.uniqueId.ToString() + ",";

						equipData += deviceData.npcAiType.ToString() + ",";	// out:[Body.Deck[].DeckHunter[].NpcAiType]　デッキハンターが装備しているモドキアクションタイプ ※モドキ未装備時：0
						int moncoreCount = SimParamManager.Max(deviceData.moncoreWeapon.Length, deviceData.moncoreHelmet.Length, deviceData.moncoreArmor.Length, deviceData.moncoreGauntlet.Length);
						equipData += moncoreCount + ",";
						for (int j = 0; j < moncoreCount; j++)
						{
							equipData += (deviceData.moncoreWeapon.Length > j ? deviceData.moncoreWeapon[j].uniqueId.ToString() + "," : "0,");
							equipData += (deviceData.moncoreHelmet.Length > j ? deviceData.moncoreHelmet[j].uniqueId.ToString() + "," : "0,");
							equipData += (deviceData.moncoreArmor.Length > j ? deviceData.moncoreArmor[j].uniqueId.ToString() + "," : "0,");
							equipData += (deviceData.moncoreGauntlet.Length > j ? deviceData.moncoreGauntlet[j].uniqueId.ToString() + "," : "0,");
						}
					}
				}
			}

			if (changeRequest_ != null)
			{
				changeRequest_.equip = equipData;
				//名前指定するときにずらしてしまった部分を戻すためにループ
				for (int k = 0; k < SimParamManager.jsonDeckDatas.Length; k++)
				{
					changeRequest_.AddField("deckName", ((k+1).ToString() + "," + SimParamManager.jsonDeckDatas[k].name));
				}
			}
		}

		private void OnPressNpcActionDialog(int buttonNo)
		{
			int i = view_.questDeckSelect.deckId - 1;

			// The dialog result is handed to the window system by case 102, and the raycast
			// priority is raised to the dialog layer.
			inputResult_ = new SimWindowInputResult()
			{
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimDeckNpcActionDialogWindow(SimParamManager.jsonDeckDatas[i])
			};

			SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);

			isClose = true;

			// The deck is flagged now, and it is sent when cmdInput starts again with isClose set.
			requestChangeDeck_[i] = true;
		}

		private void OnPressGearCategoryBonus(int buttonNo)
		{
			int deckNo;
			deckNo = view_.questDeckSelect.deckId;
			// Only the dialog's request is kept; case 102 sends it to case 800, which waits on it.
			cmdRequest_ = new SimSeqGearCategoryBonusDetailDialog(SimParamManager.jsonDeckDatas[deckNo - 1].hunterData).request;
		}
	}
}
