/*
 * Runs the monster dictionary window. OnInitialize loads the saved sort, forces ascending order
 * and starts the HTTP requests. cmdCreate polls the requests in a fixed order and restarts any
 * that fail. It stores the results in SimParamManager, clears the new-monster badge and creates
 * the view. cmdShow maps the sort rule to a filter value and sorts the grid. cmdInput waits for a
 * UI result or an icon press. An icon press runs cmdPushIcon, which fetches that monster's detail,
 * fetches the list again and builds a result that moves to the detail window.
 */
using DRAROTEC;

namespace Simulation
{
	public class SimReferenceWindow : SimWindowBase
	{

		private int buttonNo_;
		private SimReferenceView view_;
		private SimWindowInputResult inputResult_;
		private SimSeqHttpRequestMonsterList monsterList_;
		private SimSeqHttpRequestGachaLineup gachaLineup_;
		private SimSeqHttpRequestGachaQuestList gearQuestList_;
		private SimSeqHttpRequestQuestList questList_;
		/// <summary>
		/// These defaults are overwritten by SimSortMemorize.Load when a saved sort exists.
		/// </summary>
		private SimSortRule sortRule_ = SimSortRule.Numerical;
		private SimSortAttribute sortAttributes_ = SimSortAttribute.All;
		private SimSortOrder sortOrder_ = SimSortOrder.Ascending;
		private SimJsonMonsterList jsonMonsterList_;
		private SimSeqSortDialog sortDialog_;
		private int selectGenum_;
		private bool isPushIcon_;
		private SimSeqHttpRequestMonsterDetail monpedia_;

		public override SimViewBase OnInitialize()
		{
			SimSortMemorize.Load(SimSortOccasion.Reference, ref sortRule_, ref sortAttributes_, ref sortOrder_);
			// Order resets to ascending on every open, whatever order was saved.
			sortOrder_ = SimSortOrder.Ascending;

			bgType = SimBGType.BgReference;
			menuTitle = SysTextData.GetText("equip_monster_dictionary");
			monsterList_ = new SimSeqHttpRequestMonsterList();
			gachaLineup_ = new SimSeqHttpRequestGachaLineup();
			gearQuestList_ = new SimSeqHttpRequestGachaQuestList();
			// The quest list is requested only when it is not cached; cmdCreate checks the same
			// condition before polling questList_.
			if (SimParamManager.jsonQuestList == null)
				questList_ = new SimSeqHttpRequestQuestList() { potato = SysAccount.accountId };

			view_ = new SimReferenceView();
			return view_;
		}
		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					// Each failed request is replaced with a new one and waiting starts again,
					// with no retry limit; later requests are not examined until the earlier ones
					// succeed.
					if (!monsterList_.request.isDone) return;
					if (monsterList_.isFail) { monsterList_ = new SimSeqHttpRequestMonsterList(); return; }
					if (!gachaLineup_.request.isDone) return;
					if (gachaLineup_.isFail) { gachaLineup_ = new SimSeqHttpRequestGachaLineup(); return; }
					if (!gearQuestList_.request.isDone) return;
					if (gearQuestList_.isFail) { gearQuestList_ = new SimSeqHttpRequestGachaQuestList(); return; }
					if (SimParamManager.jsonQuestList == null)
					{
						if (!questList_.request.isDone) return;
						if (questList_.isFail)
						{
							questList_ = new SimSeqHttpRequestQuestList() { potato = SysAccount.accountId };
							return;
						}
						// Cached globally, so later openings skip this request.
						SimParamManager.jsonQuestList = questList_.jsonResult;
					}


					SimParamManager.jsonGachaLineup = gachaLineup_.jsonResult;
					gachaLineup_ = null;
					SimParamManager.jsonGachaQuestList = gearQuestList_.jsonResult;
					gearQuestList_ = null;
					jsonMonsterList_ = monsterList_.jsonResult;
					monsterList_ = null;
					// Opening the dictionary resets the new-monster badge count to 0, then
					// notifies badge listeners.
					SimParamManager.jsonBadgeData.newMonster = 0;
					SimParamManager.OnBadgeData();
					phase++;
					break;
				case 1:
					if (view_ != null)
						WaitCommand(view_, view_.cmdCreate, jsonMonsterList_);
					phase++;
					break;
				case 2:
					Done();
					break;
			}
		}

		public override void cmdShow()
		{
			switch (phase)
			{
				//BGMの再生
				case 0:
					SimUIManager.ticker.Setup(10015);
					// SelectGenum must run before Sort, which reads selectGenum_.
					SelectGenum(sortRule_, sortAttributes_, sortOrder_);
					// Icon data is rebuilt from jsonMonsterList_ on each show, so a list fetched
					// again by cmdPushIcon is used.
					view_.UpdateIconData(jsonMonsterList_);
					view_.Sort(sortRule_, sortAttributes_, sortOrder_, selectGenum_, true);
					phase++;
					break;
				case 1:
					phase++;
					break;
				case 2:
					SelfCommand(base.cmdShow, args[0]);
					phase++;
					break;
				case 3:
					Done();
					break;
			}
		}
		public override void cmdRelease()
		{
			switch (phase)
			{
				case 0:
					phase++;
					break;
				case 1:
					SelfCommand(base.cmdRelease);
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
					inputResult_ = null;
					sortDialog_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
					break;
				case 1:
					if (inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
					}
					// An icon press sets no inputResult_, so isPushIcon_ also ends the wait.
					if (!isPushIcon_ && inputResult_ == null)
					{
						return;
					}
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					if (isPushIcon_)
					{
						SelfCommand(cmdPushIcon);
					}
					phase++;
					break;
				case 2:
					if (isPushIcon_)
					{
						// ChangeWindow builds inputResult_ from the fetched detail, so the check
						// below then finishes with Done.
						ChangeWindow();
					}
					if (inputResult_ != null)
					{
						Done(inputResult_);
					}
					else
					{
						phase++;
					}
					break;
				case 3:
					// Reads the result of the last request; if there is none, the loop returns to
					// phase 0 to subscribe again.
					inputResult_ = (lastRequest == null) ? null : (lastRequest.result as SimWindowInputResult);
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
		}
		private void cmdPushIcon()
		{
			switch (phase)
			{
				case 0:
					// buttonNo_ is the gallery index saved by OnPressIcon, turned into a monster
					// id by the view.
					WaitSequence(monpedia_ = new SimSeqHttpRequestMonsterDetail()
					{
						monsterId = view_.GetMonsterId(buttonNo_),
					});
					phase++;
					break;
				case 1:
					// The list is fetched again, retrying on failure, and stored so the next
					// cmdShow rebuilds the icons from it.
					monsterList_ = new SimSeqHttpRequestMonsterList();
					phase++;
					break;
				case 2:
					if (!monsterList_.request.isDone) return;
					if (monsterList_.isFail) { monsterList_ = new SimSeqHttpRequestMonsterList(); return; }
					jsonMonsterList_ = monsterList_.jsonResult;
					monsterList_ = null;
					phase++;
					break;
				case 3:
					ChangeWindow();
					Done();
					break;
			}
		}
		/// <summary>
		/// Needs monpedia_ to hold a finished detail request, which only cmdPushIcon provides.
		/// </summary>
		private void ChangeWindow()
		{
			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimMonsterDetailProfileWindow(monpedia_.jsonResult.monster),
			};
		}
		private void addCallback_()
		{
			isPushIcon_ = false;
			view_.buttonSort.button.onPressOn += OnPressSortButton;
			addIconCallBack_();
		}
		private void removeCallback_()
		{
			bgType = SimBGType.BgReference;
			view_.buttonSort.button.onPressOn -= OnPressSortButton;
			removeIconCallBack_();
		}

		private void addIconCallBack_()
		{
			view_.iconGallery.onClickWithoutDim += OnPressIcon;
		}
		private void removeIconCallBack_()
		{
			view_.iconGallery.onClickWithoutDim -= OnPressIcon;
		}
		private void OnPressSortButton(int buttonNo)
		{
			// The dialog reports changes through OnSortChange; sortDialog_ is cleared when each
			// input round starts.
			sortDialog_ = new SimSeqSortDialog(sortRule_, sortAttributes_, sortOrder_, SimSortDialogType.Monpedia, string.Empty);
			sortDialog_.onSortChange += OnSortChange;
		}
		private void OnSortChange(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder)
		{
			// Does nothing when rule, attributes and order are unchanged; otherwise it updates the
			// filter, sorts again and saves the choice.
			if (sortRule_ != sortRule || sortAttributes_ != sortAttributes || sortOrder_ != sortOrder)
			{
				SortGenum(sortRule, sortAttributes, sortOrder);
				view_.Sort(sortRule_, sortAttributes_, sortOrder_, selectGenum_, true);
				SimSortMemorize.Save(SimSortOccasion.Reference, sortRule_, sortAttributes_, sortOrder_);
			}
		}
		private void OnPressIcon(int buttonNo)
		{
			isPushIcon_ = true;
			buttonNo_ = buttonNo;
		}
		/// <summary>
		/// SortGenum maps a rule to a filter value and stores the sort settings. For example,
		/// Dragon gives 5 and NewArrival gives 12. Numerical gives 0 and keeps the attributes. Any
		/// other rule gives 0 and forces attributes to All.
		/// </summary>
		private void SortGenum(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder)
		{
			if (sortRule != SimSortRule.Numerical)
			{
				switch (sortRule)
				{
					case SimSortRule.Beast: selectGenum_ = 1; break;
					case SimSortRule.Insect: selectGenum_ = 2; break;
					case SimSortRule.Aquatic: selectGenum_ = 3; break;
					case SimSortRule.GodBeast: selectGenum_ = 4; break;
					case SimSortRule.Dragon: selectGenum_ = 5; break;
					case SimSortRule.Genesis: selectGenum_ = 6; break;
					case SimSortRule.NewArrival: selectGenum_ = view_.monster_new_arrival; break;
					default: sortAttributes = SimSortAttribute.All; selectGenum_ = 0; break;
				}
			}
			else
			{
				selectGenum_ = 0;
			}
			sortRule_ = sortRule;
			sortAttributes_ = sortAttributes;
			sortOrder_ = sortOrder;
		}
		/// <summary>
		/// Uses the same mapping as SortGenum; cmdShow calls it before the first sort.
		/// </summary>
		private void SelectGenum(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder)
		{
			if (sortRule != SimSortRule.Numerical)
			{
				switch (sortRule)
				{
					case SimSortRule.Beast: selectGenum_ = 1; break;
					case SimSortRule.Insect: selectGenum_ = 2; break;
					case SimSortRule.Aquatic: selectGenum_ = 3; break;
					case SimSortRule.GodBeast: selectGenum_ = 4; break;
					case SimSortRule.Dragon: selectGenum_ = 5; break;
					case SimSortRule.Genesis: selectGenum_ = 6; break;
					case SimSortRule.NewArrival: selectGenum_ = view_.monster_new_arrival; break;
					default: sortAttributes = SimSortAttribute.All; selectGenum_ = 0; break;

				}
			}
			else
			{
				selectGenum_ = 0;
			}
			sortRule_ = sortRule;
			sortAttributes_ = sortAttributes;
			sortOrder_ = sortOrder;
		}
	}
}
