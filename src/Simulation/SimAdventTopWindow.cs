/*
 * Drives the ruins quest top screen: it fetches the quest list over HTTP, picks a page, has its
 * view build it, plays a clear animation for a just-cleared quest, then waits for input and
 * reports which window to open next. Each cmd method is a phased command re-entered until it calls
 * Done; steps that hand off to a sub-command or sequence advance phase to resume after it. Button
 * handlers attached during input either set inputResult_, which cmdInput returns on its next call,
 * or start a parallel sub-command in subRequest_, which cmdInput waits on first. questPageData_
 * and currentPage_ track the page shown.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// ウィンドウ.
	/// </summary>
	public class SimAdventTopWindow : SimWindowBase
	{
		private enum ClearCutinType
		{
			None = 0,
			Normal,
			Super,
		}

		const int SCENARIO_CUTIN_TUTORIAL = 400000;
		const int SCENARIO_CUTIN_FIRST_CLEAR = 401000;
		const int SCENARIO_CUTIN_SUPE_NOT_OPEN = 402000;

		/// <summary>
		/// Set by SetupForClearCutin during creation, read by cmdShow and the clear commands, and
		/// reset by cmdShow once the clear animation has played.
		/// </summary>
		ClearCutinType clearCutinType_;
		SimUIAdventCell clearTarget_;
		bool clearMoveCage_;
		bool clearSuperCountUp_;

		/// <summary>
		/// ビュー.
		/// </summary>
		SimAdventTopView view_;

		/// <summary>
		/// 入力が完了された時の結果の保持.
		/// </summary>
		SimWindowInputResult inputResult_;

		/// <summary>
		/// HTTPの送信実体.
		/// </summary>
		SimSeqHttpRequestAdventQuestList questList_;

		/// <summary>
		/// HTTPのレスポンスデータ.
		/// </summary>
		SimJsonAdventQuestList questListData_;

		/// <summary>
		/// currentPage_ and nextPage_ are indexes into questListData_.page, while pageId_ is a page
		/// id matched against page[i].id; a negative pageId_ is replaced by lastPage.
		/// </summary>
		int currentPage_;
		int pageId_;
		int nextPage_;

		UITweener tweener_;

		/// <summary>
		/// 遺跡クエストのリスト.
		/// </summary>
		SimJsonAdventQuestPage questPageData_;

		SysCommandRequest subRequest_;

		/// <summary>
		/// 初期化.
		/// </summary>
		public SimAdventTopWindow(int pageId = -1)
		{
			pageId_ = pageId;
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			SetBGM("bgm_sim_quest");

			questList_ = new SimSeqHttpRequestAdventQuestList();

			menuTitle = SysTextData.GetText("title_advent_top");
			bgType = SimBGType.BgRuins;

			view_ = new SimAdventTopView();

			return view_;
		}

		/// <summary>
		/// 表示コンポーネントの生成を行います.
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					// Waits for the quest list request before anything else. A failed
					// request is re-created and waited on again.
					if (!questList_.request.isDone) break;

					if (questList_.isFail)
					{
						questList_ = new SimSeqHttpRequestAdventQuestList();
						break;
					}

					questListData_ = questList_.jsonResult;
					SimParamManager.jsonAdventQuestList = questListData_;

					// 最後のクエスト
					if (pageId_ < 0)
					{
						pageId_ = questListData_.lastPage;
					}

					// currentPage_ stores the array index, not the id, because cmdChangePage wraps
					// by index.
					for (int i = 0; i < questListData_.page.Length; ++i)
					{
						if (questListData_.page[i].id == pageId_)
						{
							currentPage_ = i;
							questPageData_ = questListData_.page[i];
							break;
						}
					}

					if (questPageData_ == null)
					{
						// 見つからなければ先頭のページを表示する
						currentPage_ = 0;
						questPageData_ = questListData_.page[0];
					}

					// View creation runs as a sub-command, so view_.adventTop and view_.cursor
					// exist once phase 1 runs.
					WaitCommand(view_, view_.cmdCreate, args);
					++phase;
					break;

				case 1:
					view_.adventTop.Setup(questPageData_);
					view_.cursor.Setup(questListData_);

					// The cage is first drawn at the open count; SetupForClearCutin may then move
					// it back one step or out to numCage so a clear animation can play it forward.
					view_.adventTop.SetCage(view_.adventTop.numOpenCage);

					SetupForClearCutin(questListData_.cleared);

					Done();
					break;
			}
	    }

		/// <summary>
		/// 表示を開始します.
		/// </summary>
		public override void cmdShow()
		{
			switch (phase)
			{
				case 0:
					SimUIManager.ticker.Setup(10022);
					WaitCommand(view_, view_.cmdShow, args);
					++phase;
					break;

				case 1:
					// A clear animation runs as a sub-command and phase 2 resumes after it; with
					// no cut-in, goto case 2 continues in the same call.
					switch (clearCutinType_)
					{
						case ClearCutinType.Normal:
							SelfCommand(cmdClearNormal);
							++phase;
							return;
						case ClearCutinType.Super:
							SelfCommand(cmdClearSuper);
							++phase;
							return;
						default:
							break;
					}

					goto case 2;

				case 2:
					// Set explicitly because case 2 is also entered by goto from case 1 while
					// phase is still 1.
					phase = 2;

					// Resetting the clear state means a later cmdShow finds no clear animation to
					// play.
					questListData_.cleared = 0;
					clearCutinType_ = ClearCutinType.None;
					clearMoveCage_ = clearSuperCountUp_ = false;

					// Only cutin value 2 plays the first-clear scenario; any other value goes
					// straight to case 3, which resets cutin to 0.
					switch (questListData_.cutin)
					{
						case 2:
							WaitSequence(new SimSeqScenario(SCENARIO_CUTIN_FIRST_CLEAR));
							++phase;
							return;

						default:
							break;
					}

					goto case 3;

				case 3:
					phase = 3;

					questListData_.cutin = 0;

					Done();
					break;
			}
		}

		/// <summary>
		/// ノーマルのクリア演出を再生します.
		/// </summary>
		void cmdClearNormal()
		{
			switch (phase)
			{
				case 0:
					clearTarget_.animeClear.Play();
					++phase;
					break;

				case 1:
					// Once the cell's clear animation stops, setting the delta to 0 shows the real
					// clear count, which SetupForClearCutin had shown one lower.
					if (clearTarget_.animeClear.isPlaying) break;

					clearTarget_.deltaTryCount = 0;

					// 檻を移動する
					if (clearMoveCage_)
					{
						// Animates from numOpenCage - 1 to numOpenCage, undoing the step back made
						// in SetupForClearCutin; e.g. with 3 open cages it runs from 2 to 3.
						view_.adventTop.StartCageAnimation(view_.adventTop.numOpenCage - 1.0f, view_.adventTop.numOpenCage, 1.0f);
						SysAudioPlayer.PlaySE("se_open_cage");
					}

					++phase;
					break;

				case 2:
					if (view_.adventTop.IsCageAnimating()) break;
					// When the super try count was not raised, the command ends after the cage
					// animation.
					if (!clearSuperCountUp_)
					{
						Done();
						return;
					}

					view_.adventTop.animeSuperIncrease.Play();
					// The 0.25 second wait makes case 3 update the label partway into the increase
					// animation, and case 4 then waits for it to finish.
					WaitSequence(new SimSeqWaitForSeconds(0.25f));
					++phase;
					break;

				case 3:
					// Shows the real super try count, which SetupForClearCutin had shown one
					// lower.
					view_.adventTop.deltaSuperTryCount = 0;
					++phase;
					break;

				case 4:
					if (view_.adventTop.animeSuperIncrease.isPlaying) break;

					Done();
					break;
			}
		}

		/// <summary>
		/// スーパーのクリア演出を再生します.
		/// </summary>
		void cmdClearSuper()
		{
			switch (phase)
			{
				case 0:
					// SetupForClearCutin drew the cage at numCage; this animates it back to
					// numOpenCage, and when the two are equal there is nothing to move.
					if (view_.adventTop.numCage == view_.adventTop.numOpenCage)
					{
						Done();
						return;
					}

					view_.adventTop.StartCageAnimation(view_.adventTop.numCage, view_.adventTop.numOpenCage, 4.0f);
					++phase;
					break;

				case 1:
					if (view_.adventTop.IsCageAnimating()) break;

					Done();
					break;
			}
		}

		/// <summary> 
		/// 非表示を開始します.
		/// </summary>
		public override void cmdHide()
		{
			switch (phase)
			{
				case 0:
					WaitCommand(view_, view_.cmdHide, args);
					++phase;
					break;

				case 1:
					Done();
					break;
			}
		}

		/// <summary>
		/// 解放します.
		/// </summary>
	    public override void cmdRelease()
		{
			Done();
		}

		/// <summary>
		/// ウィンドウ処理を行います.
		/// </summary>
		public override void cmdInput()
		{
			// The trailing break ends the loop after one pass, so each call runs the switch once;
			// the gotos inside still move between cases in the same call.
			while (true)
			{
				switch (phase)
				{
					case 0:
						// Reset because case 0 is also reached by goto from case 101.
						phase = 0;

						// チュートリアルの判定
						if (SimTutorialUtil.IsOptionTutorial(116))
						{
							Done(new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Open,
								nextWindow = new SimTutorialDialogWindow(116)
							});

							return;
						}

						// Clears results left by a previous pass before the handlers are attached
						// again.
						inputResult_ = null;
						subRequest_ = null;
						addCallback_();

						SimUIManager.BeginAcceptButtonPress();

						++phase;
						break;

					case 1:
						// 追加ダイアログから処理を受け渡してきているかどうかをここで行っている.
						// この方法は、入力の受付方法にもよるのでわかりやすいかというと微妙.
						if (subRequest_ != null) goto case 100;

						// A handler may already have set inputResult_; otherwise SimUIManager's
						// result is taken, and with neither the call returns to check again next
						// time.
						if (inputResult_ == null)
						{
							inputResult_ = SimUIManager.inputResult;

							if (inputResult_ == null)
							{
								return;
							}
						}

						removeCallback_();

						SimUIManager.EndAcceptButtonPress();

						Done(inputResult_);

						break;

					// A handler started a parallel sub-command; handlers are detached and button
					// input closed while it runs, and case 101 resumes after it.
					case 100:
						phase = 100;

						removeCallback_();

						SimUIManager.EndAcceptButtonPress();

						WaitRequest(subRequest_);
						++phase;
						break;

					case 101:
						// Only a SimWindowInputResult ends input; any other result goes back to
						// case 0, which re-attaches handlers to view_.adventTop, including the
						// cells of a page swapped in by cmdChangePage.
						inputResult_ = lastRequest.result as SimWindowInputResult;

						if (inputResult_ != null)
						{
							Done(inputResult_);
						}
						else
						{
							goto case 0;
						}
						break;
				}

				break;
			}
		}

		/// <summary>
		/// 挑戦回数が0の時.
		/// </summary>
		void cmdNoTry()
		{
			WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("advent_dialog_no_try"), SysUIPanelId.Dialog));
			Done();
		}

		/// <summary>
		/// キーが足りない時.
		/// </summary>
		void cmdNoKey()
		{
			// Expects the page and quest data that onButton passes as the first and second
			// arguments.
			var pageData = args[0] as SimJsonAdventQuestPage;
			var queryData = args[1] as SimJsonAdventQuestData;

			// The message gets the item name, the quest's key cost and the page's held count, both
			// counts passed through SimItemUtil.GetItemNum.
			WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("advent_dialog_no_key", SimItemUtil.GetItemName(pageData.itemId), SimItemUtil.GetItemNum(pageData.itemId, queryData.key), SimItemUtil.GetItemNum(pageData.itemId, pageData.numItem)), SysUIPanelId.Dialog));
			Done();
		}

		/// <summary>
		/// ボスマス未解禁の時.
		/// </summary>
		void cmdSuperNotOpen()
		{
			WaitSequence(new SimSeqScenario(SCENARIO_CUTIN_SUPE_NOT_OPEN));
			Done();
		}

		/// <summary>
		/// ボスマス挑戦回数の時.
		/// </summary>
		void cmdSuperNoTry()
		{
			WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("advent_dialog_super_no_try"), SysUIPanelId.Dialog));
			Done();
		}

		/// <summary>
		/// 次のクエストページを表示する.
		/// </summary>
		void cmdChangePage()
		{
			int direction = (int)args[0];

			switch (phase)
			{
				case 0:
					// Wraps in both directions; e.g. with 3 pages, index 0 and direction -1 gives
					// (0 - 1 + 3) % 3 = 2, and index 2 with direction 1 gives 0.
					nextPage_ = (currentPage_ + direction + questListData_.page.Length) % questListData_.page.Length;
					view_.CreateNextPage(direction);
					view_.adventTopNext.Setup(questListData_.page[nextPage_]);
					view_.adventTopNext.SetCage(view_.adventTopNext.numOpenCage);

					tweener_ = view_.ScrollNextPage(direction, 0.2f);
					++phase;
					break;

				case 1:
					// Waits while the tweener returned by ScrollNextPage is still enabled.
					if (tweener_.enabled) break;

					tweener_ = null;
					// After the swap view_.adventTop is the new page, so questPageData_ must
					// follow it for the cell and super handlers, which index into it.
					view_.SwapNextPage();
					currentPage_ = nextPage_;
					questPageData_ = questListData_.page[currentPage_];
					Done();
					break;
			}
		}

		void addCallback_()
		{
			view_.adventTop.buttonSuper.onPressOn += onButtonSuper;
			view_.adventTop.buttonHelp.onPressOn += onButtonHelp;

			foreach (var cell in view_.adventTop.cells)
			{
				cell.button.onClick += onButton;
			}
			// Left and right are numbered -1 and 1, the directions cmdChangePage reads as its
			// argument.
			view_.cursor.buttonLeft.buttonNo = -1;
			view_.cursor.buttonRight.buttonNo = 1;
			view_.cursor.buttonLeft.onPressOn += onButtonCursor;
			view_.cursor.buttonRight.onPressOn += onButtonCursor;

			view_.buttonEvent.onPressOn += onButtonEventQuest;
		}

		/// <summary>
		/// Detaches from the current view_.adventTop, so it has to run before cmdChangePage swaps
		/// pages; cmdInput does this in case 100.
		/// </summary>
		void removeCallback_()
		{
			view_.adventTop.buttonSuper.onPressOn -= onButtonSuper;
			view_.adventTop.buttonHelp.onPressOn -= onButtonHelp;

			foreach (var cell in view_.adventTop.cells)
			{
				cell.button.onClick -= onButton;
			}
			view_.cursor.buttonLeft.onPressOn -= onButtonCursor;
			view_.cursor.buttonRight.onPressOn -= onButtonCursor;

			view_.buttonEvent.onPressOn -= onButtonEventQuest;
		}

		/// <summary>
		/// クエスト.
		/// </summary>
		void onButton(int buttonId)
		{
			// アイテムと挑戦回数の判定
			if (questPageData_.questData[buttonId].remain <= 0)
			{
				// Remaining tries are checked before keys, so a quest lacking both shows only the
				// no-try dialog.
				subRequest_ = SelfCommandParallel(cmdNoTry);
				return;
			}

			// E.g. holding 2 items for a quest that costs 3 keys opens the no-key dialog instead
			// of the quest.
			if (questPageData_.numItem < questPageData_.questData[buttonId].key)
			{
				subRequest_ = SelfCommandParallel(cmdNoKey, questPageData_, questPageData_.questData[buttonId]);
				return;
			}

			// cmdInput case 1 picks this result up on its next call.
			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimQuestDifficultyWindow(questPageData_, questPageData_.questData[buttonId]),
			};
		}

		/// <summary>
		/// ボスマス.
		/// </summary>
		void onButtonSuper(int buttonId)
		{
			// An unopened super quest is reported before its try count is checked.
			if (questPageData_.superQuestData.open == 0)
			{
				subRequest_ = SelfCommandParallel(cmdSuperNotOpen);
				return;
			}

			if (questPageData_.superQuestData.numTry <= 0)
			{
				subRequest_ = SelfCommandParallel(cmdSuperNoTry);
				return;
			}

			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimQuestDifficultyWindow(questPageData_.superQuestData),
			};
		}

		void onButtonHelp(int buttonId)
		{
			inputResult_ = SimWebViewWindow.Create(10);
		}

		void onButtonCursor(int buttonId)
		{
			subRequest_ = SelfCommandParallel(cmdChangePage, buttonId);
		}

		void onButtonEventQuest(int buttonId)
		{
			// Uses changeType Next, unlike the Open used for the quest windows.
			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimEventQuestWindow(1),
			};
		}

		/// <summary>
		/// A questId of 0 means nothing was cleared and leaves the cut-in type at None.
		/// </summary>
		void SetupForClearCutin(int questId)
		{
			clearCutinType_ = ClearCutinType.None;
			if (questId == 0) return;

			// Walks the cells by index and reads questData at the same index, so questData needs
			// at least as many entries as there are cells.
			for (int i = 0; i < view_.adventTop.cells.Length; ++i)
			{
				var queryData = questPageData_.questData[i];

				if (queryData.questData.Exists(p => p.questId == questId))
				{
					clearCutinType_ = ClearCutinType.Normal;
					clearTarget_ = view_.adventTop.cells[i];
					// Shows the cell's clear count one lower until cmdClearNormal restores it.
					clearTarget_.deltaTryCount = -1;

					// A first clear, numClear now 1, also steps the cage back one so
					// cmdClearNormal can animate it open.
					if (queryData.numClear == 1)
					{
						clearMoveCage_ = true;
						view_.adventTop.SetCage(view_.adventTop.numOpenCage - 1.0f);
					}

					// When no quest on the page has fewer clears than this one, e.g. every quest
					// at 2 after this clear, the super try count is shown one lower so it can
					// count up.
					if (!questPageData_.questData.Exists(p => p.numClear < queryData.numClear))
					{
						clearSuperCountUp_ = true;
						view_.adventTop.deltaSuperTryCount = -1;
					};

					return;
				}
			}

			// If no normal quest matched, the id is looked up in the super quest data, and the
			// cage is set to numCage for cmdClearSuper to animate back to numOpenCage.
			if (view_.adventTop.jsonData.superQuestData.questData.Exists(p => p.questId == questId))
			{
				clearCutinType_ = ClearCutinType.Super;
				clearTarget_ = null;
				view_.adventTop.SetCage(view_.adventTop.numCage);
			}
		}
	}
}
