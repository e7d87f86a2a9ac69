/*
 * Shows the player's present box. It fetches a filtered, paged present list from the server, shows
 * it in a SimPresentView, and lets the player receive one present, every listed present or a
 * checked set, change filters, or change page. Work is split into commands stepped by the phase
 * field: OnInitialize builds the first list request, and cmdCreate waits for it and fills the
 * view. cmdInput then loops: it binds button handlers, waits for a press, runs the matching
 * request sub-command, shows its outcome dialogs, and binds the handlers again. Handlers only
 * record the pressed control and related ids, which cmdInput reads after unbinding; filters are
 * bits of sortItems_, loaded from and saved to SimSortMemorize and copied into flags on each
 * request.
 */
using System;
using System.Collections.Generic;
using DRAROTEC;

namespace Simulation
{
	public class SimPresentWindow : SimWindowBase
	{
		public SimPresentWindow() : base()
		{
		}

		/// <summary>
		/// Builds the first list request and the view; the request is only created here and is
		/// polled later by cmdCreate.
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			// Restores the saved filter bits, rule and order before the request is built, since
			// every request flag below comes from sortItems_.
			SimSortMemorize.Load(SimSortOccasion.Present, ref sortItems_, ref sortRule_, ref sortOrder_);
			menuTitle = DRAROTEC.SysTextData.GetText("title_present_box");
			bgType = SimBGType.Bg;
			// Each isX flag is true when its bit is set in sortItems_; for example Fire|Rarity_5
			// makes isFire and isR5 true and all others false. ExceptGear feeds isNotGear and Sell
			// feeds isGold.
			presentList_ = new SimSeqHttpRequestPresentList()
			{
				isNotGear = ((sortItems_ & SimSortItem.ExceptGear) != SimSortItem.None) ? true : false,
				isNormal = ((sortItems_ & SimSortItem.Normal) != SimSortItem.None) ? true : false,
				isExp = ((sortItems_ & SimSortItem.Exp) != SimSortItem.None) ? true : false,
				isGold = ((sortItems_ & SimSortItem.Sell) != SimSortItem.None) ? true : false,
				isEvolve = ((sortItems_ & SimSortItem.Evolve) != SimSortItem.None) ? true : false,
				isBreed = ((sortItems_ & SimSortItem.Breed) != SimSortItem.None) ? true : false,
				isR12 = ((sortItems_ & SimSortItem.Rarity_1_2) != SimSortItem.None) ? true : false,
				isR3 = ((sortItems_ & SimSortItem.Rarity_3) != SimSortItem.None) ? true : false,
				isR4 = ((sortItems_ & SimSortItem.Rarity_4) != SimSortItem.None) ? true : false,
				isR5 = ((sortItems_ & SimSortItem.Rarity_5) != SimSortItem.None) ? true : false,
				isR6 = ((sortItems_ & SimSortItem.Rarity_6) != SimSortItem.None) ? true : false,
				isR7 = ((sortItems_ & SimSortItem.Rarity_7) != SimSortItem.None) ? true : false,
				isFire = ((sortItems_ & SimSortItem.Fire) != SimSortItem.None) ? true : false,
				isWood = ((sortItems_ & SimSortItem.Wood) != SimSortItem.None) ? true : false,
				isWater = ((sortItems_ & SimSortItem.Water) != SimSortItem.None) ? true : false,
				isDark = ((sortItems_ & SimSortItem.Dark) != SimSortItem.None) ? true : false,
				isLight = ((sortItems_ & SimSortItem.Light) != SimSortItem.None) ? true : false,
				isHead = ((sortItems_ & SimSortItem.Head) != SimSortItem.None) ? true : false,
				isBody = ((sortItems_ & SimSortItem.Body) != SimSortItem.None) ? true : false,
				isLimbs = ((sortItems_ & SimSortItem.limbs) != SimSortItem.None) ? true : false,
				isWeapon = ((sortItems_ & SimSortItem.Weapon) != SimSortItem.None) ? true : false,
				isAquatic = ((sortItems_ & SimSortItem.Aquatic) != SimSortItem.None) ? true : false,
				isBeast = ((sortItems_ & SimSortItem.Beast) != SimSortItem.None) ? true : false,
				isDragon = ((sortItems_ & SimSortItem.Dragon) != SimSortItem.None) ? true : false,
				isGenesis = ((sortItems_ & SimSortItem.Genesis) != SimSortItem.None) ? true : false,
				isGodBeast = ((sortItems_ & SimSortItem.GodBeast) != SimSortItem.None) ? true : false,
				isInsect = ((sortItems_ & SimSortItem.Insect) != SimSortItem.None) ? true : false,
				potato = DRAROTEC.SysAccount.accountId
			};
			view_ = new SimPresentView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					// Returning without advancing phase makes the same step poll again on the next
					// call until the request finishes.
					if (presentList_.request.isDone == false)
					{
						return;
					}
					// On failure a new request is built with only potato set, so the retry carries
					// no filter flags; phase stays 0, so the following calls poll the new request.
					if(presentList_.isFail == true)
					{
						presentList_ = new SimSeqHttpRequestPresentList()
						{
							potato = DRAROTEC.SysAccount.accountId
						};
					}
					else
					{
						// The parsed list holds page and pageMax, which the paging and receive
						// requests use later; the finished request is dropped.
						jsonPresentList_ = presentList_.jsonResult;
						presentList_ = null;
						if (view_ != null)
						{
							// The view builds its cells from the list, and the loaded order and
							// rule are passed on as view flags.
							WaitCommand(view_, view_.cmdCreate, jsonPresentList_);
							view_.sortOrderFlag = (sortOrder_ == SimSortOrder.Decending) ? true : false;
							view_.sortGetOrderFlag = (sortRule_ == SimSortRule.GetOrder) ? true : false;
						}
						phase++;
						return;
					}
					break;
				case 1:
					// Phase 1 runs after the view's cmdCreate has finished and applies the filter
					// locally to the built cells.
					view_.Sort(sortItems_, sortRule_, false);
					Done();
					break;
			}
		}

		public override void cmdShow()
		{
			switch (phase)
			{
				case 0:
					// Sets up the ticker with a fixed id before delegating to base show with the
					// first argument; phase 1 finishes once base show is done.
					SimUIManager.ticker.Setup(10019);
					SelfCommand(base.cmdShow, args[0]);
					++phase;
					break;
				case 1:
					Done();
					break;
			}
		}

		public override void cmdRelease()
		{
			switch (phase)
			{
				// Phase 0 only advances, so base release runs on the following call.
				case 0:
					phase = 1;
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
				// Phase 0 starts each round. It clears the last result, any pending sort dialog
				// and the checked ids, and shows get-all in place of get-select to match the now
				// empty selection. Phases 3, 101 and 201 come back here by goto.
				case 0:
					phase = 0;
					inputResult_ = null;
					sortDialog_ = null;
					listSelectIndex.Clear();
					view_.presentGetAll.buttonGetSelect.gameObject.SetActive(false);
					view_.presentGetAll.buttonGetAll.gameObject.SetActive(true);
					// OnPressPresent sets recvPresentData_. After cmdGetItemList has received that
					// present, the round ends by opening the item get dialog window with its data
					// instead of continuing.
					if (recvPresentData_ != null)
					{
						inputResult_ = new SimWindowInputResult()
						{
							changeType = SimWindowChangeType.Open,
							nextWindow = new SimItemGetDialogWindow(1, recvPresentData_)
						};
						recvPresentData_ = null;
						Done(inputResult_);
						break;
					}
					else if (itemGetSelect_ == true)
					{
						if (jsonPresentRecv_.list.Length <= 0 && sortItems_ == SimSortItem.All)
						{
							WaitSequence(SimSeqMessageDialog.CreateConfirm(DRAROTEC.SysTextData.GetText("item_get_sort_all_dialog")));
						}
						else if (view_.presentSortList.Count == 0 && sortItems_ != SimSortItem.All)
						{
							WaitSequence(SimSeqMessageDialog.CreateConfirm
							(
							 DRAROTEC.SysTextData.GetText("item_get_all_dialog")
							, DRAROTEC.SysTextData.GetText("item_get_sort_all_dialog")
							));
						}
						else if (jsonPresentRecv_.recvNum > 0)
						{
							WaitSequence(SimSeqMessageDialog.CreateConfirm
							(
							 DRAROTEC.SysTextData.GetText("item_get_all_dialog")
							, DRAROTEC.SysTextData.GetText("item_get_sort_all_dialog")
							));
						}
						else if (jsonPresentRecv_.recvNum == 0)
						{
							WaitSequence(SimSeqMessageDialog.CreateConfirm
							(
							 DRAROTEC.SysTextData.GetText("item_get_all_failure_title")
							, DRAROTEC.SysTextData.GetText("item_get_all_failure_error_dialog")
							));
						}
						itemGetSelect_ = false;
					}
					else if (itemGetAll_ == true)
					{
						if (jsonPresentRecv_.list.Length <= 0 && sortItems_ == SimSortItem.All)
						{
							WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("item_get_all_dialog")));
						}
						else if (view_.presentSortList.Count == 0 && sortItems_ != SimSortItem.All)
						{
							WaitSequence(SimSeqMessageDialog.CreateConfirm
							(
							 SysTextData.GetText("item_get_all_dialog")
							, SysTextData.GetText("item_get_sort_all_dialog")
							));
						}
						else if (jsonPresentRecv_.recvNum > 0)
						{
							WaitSequence(SimSeqMessageDialog.CreateConfirm
							(
							 SysTextData.GetText("item_get_all_dialog")
							, SysTextData.GetText("item_get_all_failure_dialog")
							));
						}
						else if (jsonPresentRecv_.recvNum == 0)
						{
							WaitSequence(SimSeqMessageDialog.CreateConfirm
							(
							 SysTextData.GetText("item_get_all_failure_title")
							, SysTextData.GetText("item_get_all_failure_error_dialog")
							));
						}
						itemGetAll_ = false;
					}
					++phase;
					break;
				case 1:
					// If the last receive reported new faces, they are shown first through phase
					// 200, which clears jsonPresentRecv_ and returns here through phase 0.
					if (jsonPresentRecv_ != null && jsonPresentRecv_.faceList.Length > 0)
					{
						goto case 200;
					}
					// Handlers are bound only while phase 2 waits, and each way out of phase 2 or
					// 100 unbinds them, so binding again here does not add a second subscription.
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					++phase;
					break;
				case 2:
					// OnPressSort sets sortDialog_, so a sort press is diverted to phase 100
					// instead of reaching the button switch.
					if (sortDialog_ != null)
					{
						goto case 100;
					}
					if (inputResult_ == null)
					{
						// Polls the UI manager for a window-level result until one appears.
						inputResult_ = SimUIManager.inputResult;
					}
					if (buttonSelect_ == ButtonSelect.None && inputResult_ == null)
					{
						// Block until button is pressed.
						return;
					}
					// Handlers are unbound before any request runs, so further taps cannot change
					// buttonSelect_ while a sub-command is working.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					// A window-level result takes priority over the pressed button.
					if (inputResult_ != null)
					{
						Done(inputResult_);
						break;
					}
					// Each button runs its sub-command through SelfCommand; a sort press never
					// gets here because phase 2 diverted it earlier.
					switch (buttonSelect_)
					{
						case ButtonSelect.Present:
							SelfCommand(cmdGetItemList);
							break;
						case ButtonSelect.GetAll:
							SelfCommand(cmdGetAllItemsList);
							break;
						case ButtonSelect.GetSelect:
							SelfCommand(cmdGetSelectItemsList);
							break;
						case ButtonSelect.PageChange:
							SelfCommand(cmdPageChange);
							break;
					}
					++phase;
					break;
				case 3:
					// Checks whether the sub-command produced a window result, treating a null
					// lastRequest as no result; otherwise the loop returns to phase 0 for a new
					// round.
					inputResult_ = lastRequest == null ? null : lastRequest.result as SimWindowInputResult;
					if (inputResult_ != null)
					{
						Done(inputResult_);
						break;
					}
					goto case 0;
				case 100:
					// Phase is set explicitly because this case is entered by goto from phase 2;
					// the increment below then lands on 101.
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitSequence(sortDialog_);
					++phase;
					break;
				case 101:
					// lastRequest is the finished sort dialog here; its result is used only if it
					// is a window result.
					inputResult_ = lastRequest.result as SimWindowInputResult;
					if (buttonSelect_ == ButtonSelect.None && inputResult_ == null)
					{
						// Block until button is pressed.
						return;
					}
					if (inputResult_ != null)
					{
						Done(inputResult_);
						break;
					}
					// buttonSelect_ is still Sort from OnPressSort, so this refetches the list
					// with the filter chosen in the dialog.
					if (buttonSelect_ == ButtonSelect.Sort)
					{
						SelfCommand(cmdUpdateSortList);
					}
					if (inputResult_ != null)
					{
						Done(inputResult_);
						break;
					}
					// Unsubscribes from the dialog before dropping it, and copies its final order
					// and rule into the view flags.
					sortDialog_.onSortChangeItem -= OnSortChangeItem;
					sortDialog_.onSortChangeOrderRule -= OnSortChangeOrderRule;
					view_.sortOrderFlag = (sortDialog_.sortOrder == SimSortOrder.Decending) ? true : false;
					view_.sortGetOrderFlag = (sortDialog_.sortRule == SimSortRule.GetOrder) ? true : false;
					sortDialog_ = null;
					goto case 0;

				case 200:
					// Phase is set explicitly because this case is entered by goto from phase 1;
					// the increment below then lands on 201.
					phase = 200;
					// Builds one message: a header, then each new item's name on its own line. If
					// any entry has a nonzero param1, a second section adds a change line naming
					// the item and the item named by param1. For two entries, one with param1 set,
					// that gives the header, two names, a blank line, the overlap header and one
					// change line.
					string str_new = SysTextData.GetText("item_get_new_face") + "\n";
					bool have_overlap = false;
					foreach (var prize in jsonPresentRecv_.faceList)
					{
						str_new += SimItemUtil.GetItemName(prize.id) + "\n";
						have_overlap |= (prize.param1 != 0);
					}
					if (have_overlap)
					{
						str_new += "\n" + SysTextData.GetText("item_get_new_face_overlap") + "\n";
						foreach (var prize in jsonPresentRecv_.faceList)
						{
							if (prize.param1 != 0)
							{
								str_new += SysTextData.GetText("item_get_new_face_change",
									SimItemUtil.GetItemName(prize.id), SimItemUtil.GetItemName(prize.param1)) + "\n";
							}
						}
					}
					WaitSequence(SimSeqMessageDialog.CreateConfirm(str_new));
					++phase;
					break;
				case 201:
					// Clearing the receive result stops phase 1 from showing the same face dialog
					// again after looping back through phase 0.
					jsonPresentRecv_ = null;
					goto case 0;
			}
		}

		void cmdUpdatePresentList()
		{
			switch (phase)
			{
				case 0:
					// Takes the finished receive request's result, drops the request and has the
					// view refresh its cells; phase 1 finishes once the view is done.
					jsonPresentRecv_ = presentRecv_.jsonResult;
					presentRecv_ = null;
					WaitCommand(view_, view_.cmdUpdateCell, jsonPresentRecv_);
					++phase;
					break;
				case 1:
					Done();
					break;
			}
		}

		void cmdUpdateSortList()
		{
			switch (phase)
			{
			    case 0:
			        // Builds a list request from the current filter bits without a page. If it
			        // fails, goto case 0 builds a fresh one at once and the next calls poll that
			        // one.
			        presentList_ = new SimSeqHttpRequestPresentList
			        {
			            isNotGear = ((sortItems_ & SimSortItem.ExceptGear) != SimSortItem.None) ? true : false,
			            isNormal = ((sortItems_ & SimSortItem.Normal) != SimSortItem.None) ? true : false,
			            isExp = ((sortItems_ & SimSortItem.Exp) != SimSortItem.None) ? true : false,
			            isGold = ((sortItems_ & SimSortItem.Sell) != SimSortItem.None) ? true : false,
			            isEvolve = ((sortItems_ & SimSortItem.Evolve) != SimSortItem.None) ? true : false,
			            isBreed = ((sortItems_ & SimSortItem.Breed) != SimSortItem.None) ? true : false,
			            isR12 = ((sortItems_ & SimSortItem.Rarity_1_2) != SimSortItem.None) ? true : false,
			            isR3 = ((sortItems_ & SimSortItem.Rarity_3) != SimSortItem.None) ? true : false,
			            isR4 = ((sortItems_ & SimSortItem.Rarity_4) != SimSortItem.None) ? true : false,
			            isR5 = ((sortItems_ & SimSortItem.Rarity_5) != SimSortItem.None) ? true : false,
			            isR6 = ((sortItems_ & SimSortItem.Rarity_6) != SimSortItem.None) ? true : false,
			            isR7 = ((sortItems_ & SimSortItem.Rarity_7) != SimSortItem.None) ? true : false,
			            isFire = ((sortItems_ & SimSortItem.Fire) != SimSortItem.None) ? true : false,
			            isWood = ((sortItems_ & SimSortItem.Wood) != SimSortItem.None) ? true : false,
			            isWater = ((sortItems_ & SimSortItem.Water) != SimSortItem.None) ? true : false,
			            isDark = ((sortItems_ & SimSortItem.Dark) != SimSortItem.None) ? true : false,
			            isLight = ((sortItems_ & SimSortItem.Light) != SimSortItem.None) ? true : false,
			            isHead = ((sortItems_ & SimSortItem.Head) != SimSortItem.None) ? true : false,
			            isBody = ((sortItems_ & SimSortItem.Body) != SimSortItem.None) ? true : false,
			            isLimbs = ((sortItems_ & SimSortItem.limbs) != SimSortItem.None) ? true : false,
			            isWeapon = ((sortItems_ & SimSortItem.Weapon) != SimSortItem.None) ? true : false,
			            isAquatic = ((sortItems_ & SimSortItem.Aquatic) != SimSortItem.None) ? true : false,
			            isBeast = ((sortItems_ & SimSortItem.Beast) != SimSortItem.None) ? true : false,
			            isDragon = ((sortItems_ & SimSortItem.Dragon) != SimSortItem.None) ? true : false,
			            isGenesis = ((sortItems_ & SimSortItem.Genesis) != SimSortItem.None) ? true : false,
			            isGodBeast = ((sortItems_ & SimSortItem.GodBeast) != SimSortItem.None) ? true : false,
			            isInsect = ((sortItems_ & SimSortItem.Insect) != SimSortItem.None) ? true : false,
			            potato = DRAROTEC.SysAccount.accountId
			        };
			        ++phase;
			        break;

			    case 1:
			        if (presentList_.request.isDone == false) {
			            return;
			        }
			        if (presentList_.isFail == true) {
			            goto case 0;
			        }
			        jsonPresentList_ = presentList_.jsonResult;
			        presentList_ = null;
			        // The get-all panel is set up from the new list before the view refreshes its
			        // page cells.
			        view_.presentGetAll.Setup(jsonPresentList_);
			        WaitCommand(view_, view_.cmdUpdatePageCell, jsonPresentList_);
			        ++phase;
			        break;

			    case 2:
			        Done();
			        break;
			}
		}

		void cmdGetItemList()
		{
			switch (phase)
			{
				case 0:
					// Receives the single present whose id OnPressPresent stored in listIndex,
					// sending the current filter flags and page along.
					WaitSequence(presentRecv_ = new SimSeqHttpRequestPresentRecv()
					{
						id = listIndex,
						isNotGear = ((sortItems_ & SimSortItem.ExceptGear) != SimSortItem.None) ? true : false,
						isNormal = ((sortItems_ & SimSortItem.Normal) != SimSortItem.None) ? true : false,
						isExp = ((sortItems_ & SimSortItem.Exp) != SimSortItem.None) ? true : false,
						isGold = ((sortItems_ & SimSortItem.Sell) != SimSortItem.None) ? true : false,
						isEvolve = ((sortItems_ & SimSortItem.Evolve) != SimSortItem.None) ? true : false,
						isBreed = ((sortItems_ & SimSortItem.Breed) != SimSortItem.None) ? true : false,
						isR12 = ((sortItems_ & SimSortItem.Rarity_1_2) != SimSortItem.None) ? true : false,
						isR3 = ((sortItems_ & SimSortItem.Rarity_3) != SimSortItem.None) ? true : false,
						isR4 = ((sortItems_ & SimSortItem.Rarity_4) != SimSortItem.None) ? true : false,
						isR5 = ((sortItems_ & SimSortItem.Rarity_5) != SimSortItem.None) ? true : false,
						isR6 = ((sortItems_ & SimSortItem.Rarity_6) != SimSortItem.None) ? true : false,
						isR7 = ((sortItems_ & SimSortItem.Rarity_7) != SimSortItem.None) ? true : false,
						isFire = ((sortItems_ & SimSortItem.Fire) != SimSortItem.None) ? true : false,
						isWood = ((sortItems_ & SimSortItem.Wood) != SimSortItem.None) ? true : false,
						isWater = ((sortItems_ & SimSortItem.Water) != SimSortItem.None) ? true : false,
						isDark = ((sortItems_ & SimSortItem.Dark) != SimSortItem.None) ? true : false,
						isLight = ((sortItems_ & SimSortItem.Light) != SimSortItem.None) ? true : false,
						isHead = ((sortItems_ & SimSortItem.Head) != SimSortItem.None) ? true : false,
						isBody = ((sortItems_ & SimSortItem.Body) != SimSortItem.None) ? true : false,
						isLimbs = ((sortItems_ & SimSortItem.limbs) != SimSortItem.None) ? true : false,
						isWeapon = ((sortItems_ & SimSortItem.Weapon) != SimSortItem.None) ? true : false,
						isAquatic = ((sortItems_ & SimSortItem.Aquatic) != SimSortItem.None) ? true : false,
						isBeast = ((sortItems_ & SimSortItem.Beast) != SimSortItem.None) ? true : false,
						isDragon = ((sortItems_ & SimSortItem.Dragon) != SimSortItem.None) ? true : false,
						isGenesis = ((sortItems_ & SimSortItem.Genesis) != SimSortItem.None) ? true : false,
						isGodBeast = ((sortItems_ & SimSortItem.GodBeast) != SimSortItem.None) ? true : false,
						isInsect = ((sortItems_ & SimSortItem.Insect) != SimSortItem.None) ? true : false,
						page = jsonPresentList_.page
					});
					++phase;
					break;
				case 1:
					// The ticker is locked while home and badge data are refreshed, and unlocked
					// in the next phase once both sequences have finished.
					SimUIManager.ticker.Lock = true;
					WaitSequence(new SimSeqUpdateHome(0, true));
					WaitSequence(new SimSeqUpdateBadgeData());
					++phase;
					break;
				case 2:
					SimUIManager.ticker.Lock = false;
					// The receive result is kept in jsonPresentRecv_ for cmdInput's outcome
					// messages and new face dialog.
					jsonPresentRecv_ = presentRecv_.jsonResult;
					WaitCommand(view_, view_.cmdUpdateCell, jsonPresentRecv_);
					++phase;
					break;
				case 3:
					Done();
					break;
			}
		}

		void cmdGetAllItemsList()
		{
			switch (phase)
			{
				case 0:
					presentRecv_ = new SimSeqHttpRequestPresentRecv()
					{
						isNotGear = ((sortItems_ & SimSortItem.ExceptGear) != SimSortItem.None) ? true : false,
						isNormal = ((sortItems_ & SimSortItem.Normal) != SimSortItem.None) ? true : false,
						isExp = ((sortItems_ & SimSortItem.Exp) != SimSortItem.None) ? true : false,
						isGold = ((sortItems_ & SimSortItem.Sell) != SimSortItem.None) ? true : false,
						isEvolve = ((sortItems_ & SimSortItem.Evolve) != SimSortItem.None) ? true : false,
						isBreed = ((sortItems_ & SimSortItem.Breed) != SimSortItem.None) ? true : false,
						isR12 = ((sortItems_ & SimSortItem.Rarity_1_2) != SimSortItem.None) ? true : false,
						isR3 = ((sortItems_ & SimSortItem.Rarity_3) != SimSortItem.None) ? true : false,
						isR4 = ((sortItems_ & SimSortItem.Rarity_4) != SimSortItem.None) ? true : false,
						isR5 = ((sortItems_ & SimSortItem.Rarity_5) != SimSortItem.None) ? true : false,
						isR6 = ((sortItems_ & SimSortItem.Rarity_6) != SimSortItem.None) ? true : false,
						isR7 = ((sortItems_ & SimSortItem.Rarity_7) != SimSortItem.None) ? true : false,
						isFire = ((sortItems_ & SimSortItem.Fire) != SimSortItem.None) ? true : false,
						isWood = ((sortItems_ & SimSortItem.Wood) != SimSortItem.None) ? true : false,
						isWater = ((sortItems_ & SimSortItem.Water) != SimSortItem.None) ? true : false,
						isDark = ((sortItems_ & SimSortItem.Dark) != SimSortItem.None) ? true : false,
						isLight = ((sortItems_ & SimSortItem.Light) != SimSortItem.None) ? true : false,
						isHead = ((sortItems_ & SimSortItem.Head) != SimSortItem.None) ? true : false,
						isBody = ((sortItems_ & SimSortItem.Body) != SimSortItem.None) ? true : false,
						isLimbs = ((sortItems_ & SimSortItem.limbs) != SimSortItem.None) ? true : false,
						isWeapon = ((sortItems_ & SimSortItem.Weapon) != SimSortItem.None) ? true : false,
						isAquatic = ((sortItems_ & SimSortItem.Aquatic) != SimSortItem.None) ? true : false,
						isBeast = ((sortItems_ & SimSortItem.Beast) != SimSortItem.None) ? true : false,
						isDragon = ((sortItems_ & SimSortItem.Dragon) != SimSortItem.None) ? true : false,
						isGenesis = ((sortItems_ & SimSortItem.Genesis) != SimSortItem.None) ? true : false,
						isGodBeast = ((sortItems_ & SimSortItem.GodBeast) != SimSortItem.None) ? true : false,
						isInsect = ((sortItems_ & SimSortItem.Insect) != SimSortItem.None) ? true : false,
						page = jsonPresentList_.page
					};

					// Adds one id field for each present in the view's filtered list, so every
					// listed present is requested; an empty list sends no id fields.
					foreach (var item in view_.presentSortList)
					{
						presentRecv_.AddField("id", item.id.ToString());
					}
					WaitSequence(presentRecv_);
					++phase;
					break;
				case 1:
					SimUIManager.ticker.Lock = true;
					WaitSequence(new SimSeqUpdateHome(0, true));
					WaitSequence(new SimSeqUpdateBadgeData());
					++phase;
					break;
				case 2:
					SimUIManager.ticker.Lock = false;
					jsonPresentRecv_ = presentRecv_.jsonResult;
					WaitCommand(view_, view_.cmdUpdateCell, jsonPresentRecv_);
					++phase;
					break;
				case 3:
					Done();
					break;
			}
		}

		void cmdGetSelectItemsList()
		{
			switch (phase)
			{
				case 0:
					presentRecv_ = new SimSeqHttpRequestPresentRecv()
					{
						isNotGear = ((sortItems_ & SimSortItem.ExceptGear) != SimSortItem.None) ? true : false,
						isNormal = ((sortItems_ & SimSortItem.Normal) != SimSortItem.None) ? true : false,
						isExp = ((sortItems_ & SimSortItem.Exp) != SimSortItem.None) ? true : false,
						isGold = ((sortItems_ & SimSortItem.Sell) != SimSortItem.None) ? true : false,
						isEvolve = ((sortItems_ & SimSortItem.Evolve) != SimSortItem.None) ? true : false,
						isBreed = ((sortItems_ & SimSortItem.Breed) != SimSortItem.None) ? true : false,
						isR12 = ((sortItems_ & SimSortItem.Rarity_1_2) != SimSortItem.None) ? true : false,
						isR3 = ((sortItems_ & SimSortItem.Rarity_3) != SimSortItem.None) ? true : false,
						isR4 = ((sortItems_ & SimSortItem.Rarity_4) != SimSortItem.None) ? true : false,
						isR5 = ((sortItems_ & SimSortItem.Rarity_5) != SimSortItem.None) ? true : false,
						isR6 = ((sortItems_ & SimSortItem.Rarity_6) != SimSortItem.None) ? true : false,
						isR7 = ((sortItems_ & SimSortItem.Rarity_7) != SimSortItem.None) ? true : false,
						isFire = ((sortItems_ & SimSortItem.Fire) != SimSortItem.None) ? true : false,
						isWood = ((sortItems_ & SimSortItem.Wood) != SimSortItem.None) ? true : false,
						isWater = ((sortItems_ & SimSortItem.Water) != SimSortItem.None) ? true : false,
						isDark = ((sortItems_ & SimSortItem.Dark) != SimSortItem.None) ? true : false,
						isLight = ((sortItems_ & SimSortItem.Light) != SimSortItem.None) ? true : false,
						isHead = ((sortItems_ & SimSortItem.Head) != SimSortItem.None) ? true : false,
						isBody = ((sortItems_ & SimSortItem.Body) != SimSortItem.None) ? true : false,
						isLimbs = ((sortItems_ & SimSortItem.limbs) != SimSortItem.None) ? true : false,
						isWeapon = ((sortItems_ & SimSortItem.Weapon) != SimSortItem.None) ? true : false,
						isAquatic = ((sortItems_ & SimSortItem.Aquatic) != SimSortItem.None) ? true : false,
						isBeast = ((sortItems_ & SimSortItem.Beast) != SimSortItem.None) ? true : false,
						isDragon = ((sortItems_ & SimSortItem.Dragon) != SimSortItem.None) ? true : false,
						isGenesis = ((sortItems_ & SimSortItem.Genesis) != SimSortItem.None) ? true : false,
						isGodBeast = ((sortItems_ & SimSortItem.GodBeast) != SimSortItem.None) ? true : false,
						isInsect = ((sortItems_ & SimSortItem.Insect) != SimSortItem.None) ? true : false,
						page = jsonPresentList_.page
					};

					// The ids are the checked presents gathered by OnPressToggle.
					foreach (var item in listSelectIndex)
					{
						presentRecv_.AddField("id", item.ToString());
					}
					WaitSequence(presentRecv_);
					++phase;
					break;
				case 1:
					SimUIManager.ticker.Lock = true;
					WaitSequence(new SimSeqUpdateHome(0, true));
					WaitSequence(new SimSeqUpdateBadgeData());
					++phase;
					break;
				case 2:
					SimUIManager.ticker.Lock = false;
					jsonPresentRecv_ = presentRecv_.jsonResult;
					WaitCommand(view_, view_.cmdUpdateCell, jsonPresentRecv_);
					++phase;
					break;
				case 3:
					Done();
					break;
			}
		}

		void cmdPageChange()
		{
			switch (phase)
			{
			    case 0:
			        // page comes from jsonPresentList_, which OnPressNext or OnPressPrev has
			        // already stepped, so this fetches the new page; the reply then replaces
			        // jsonPresentList_.
			        presentList_ = new SimSeqHttpRequestPresentList
			        {
			            isNotGear = ((sortItems_ & SimSortItem.ExceptGear) != SimSortItem.None) ? true : false,
			            isNormal = ((sortItems_ & SimSortItem.Normal) != SimSortItem.None) ? true : false,
			            isExp = ((sortItems_ & SimSortItem.Exp) != SimSortItem.None) ? true : false,
			            isGold = ((sortItems_ & SimSortItem.Sell) != SimSortItem.None) ? true : false,
			            isEvolve = ((sortItems_ & SimSortItem.Evolve) != SimSortItem.None) ? true : false,
			            isBreed = ((sortItems_ & SimSortItem.Breed) != SimSortItem.None) ? true : false,
			            isR12 = ((sortItems_ & SimSortItem.Rarity_1_2) != SimSortItem.None) ? true : false,
			            isR3 = ((sortItems_ & SimSortItem.Rarity_3) != SimSortItem.None) ? true : false,
			            isR4 = ((sortItems_ & SimSortItem.Rarity_4) != SimSortItem.None) ? true : false,
			            isR5 = ((sortItems_ & SimSortItem.Rarity_5) != SimSortItem.None) ? true : false,
			            isR6 = ((sortItems_ & SimSortItem.Rarity_6) != SimSortItem.None) ? true : false,
			            isR7 = ((sortItems_ & SimSortItem.Rarity_7) != SimSortItem.None) ? true : false,
			            isFire = ((sortItems_ & SimSortItem.Fire) != SimSortItem.None) ? true : false,
			            isWood = ((sortItems_ & SimSortItem.Wood) != SimSortItem.None) ? true : false,
			            isWater = ((sortItems_ & SimSortItem.Water) != SimSortItem.None) ? true : false,
			            isDark = ((sortItems_ & SimSortItem.Dark) != SimSortItem.None) ? true : false,
			            isLight = ((sortItems_ & SimSortItem.Light) != SimSortItem.None) ? true : false,
			            isHead = ((sortItems_ & SimSortItem.Head) != SimSortItem.None) ? true : false,
			            isBody = ((sortItems_ & SimSortItem.Body) != SimSortItem.None) ? true : false,
			            isLimbs = ((sortItems_ & SimSortItem.limbs) != SimSortItem.None) ? true : false,
			            isWeapon = ((sortItems_ & SimSortItem.Weapon) != SimSortItem.None) ? true : false,
			            isAquatic = ((sortItems_ & SimSortItem.Aquatic) != SimSortItem.None) ? true : false,
			            isBeast = ((sortItems_ & SimSortItem.Beast) != SimSortItem.None) ? true : false,
			            isDragon = ((sortItems_ & SimSortItem.Dragon) != SimSortItem.None) ? true : false,
			            isGenesis = ((sortItems_ & SimSortItem.Genesis) != SimSortItem.None) ? true : false,
			            isGodBeast = ((sortItems_ & SimSortItem.GodBeast) != SimSortItem.None) ? true : false,
			            isInsect = ((sortItems_ & SimSortItem.Insect) != SimSortItem.None) ? true : false,
			            potato = DRAROTEC.SysAccount.accountId,
			            page = jsonPresentList_.page
			        };
			        ++phase;
			        break;

			    case 1:
			        if (presentList_.request.isDone == false) {
			            return;
			        }
			        if (presentList_.isFail == true) {
			            goto case 0;
			        }
			        jsonPresentList_ = presentList_.jsonResult;
			        presentList_ = null;
			        view_.presentGetAll.Setup(jsonPresentList_);
			        WaitCommand(view_, view_.cmdUpdatePageCell, jsonPresentList_);
			        ++phase;
			        break;

				case 2:
					Done();
					break;
				}
		}

		void addCallback_()
		{
			// Resets the pressed control so phase 2 waits for a new press.
			buttonSelect_ = ButtonSelect.None;
			int i = 0;
			foreach (var obj in view_.cellPresents)
			{
				// Each cell's two buttons get the cell's index in cellPresents as buttonNo, and
				// the handlers use it to find the cell.
				obj.button.buttonNo = i;
				obj.button.onClick += OnPressPresent;
				obj.toggleButton.onClick += OnPressToggle;
				obj.toggleButton.buttonNo = i;
				i++;
			}
			view_.buttonSort.button.onPressOn += OnPressSort;
			view_.presentGetAll.buttonGetAll.onClick += OnPressGetAll;
			view_.presentGetAll.buttonGetSelect.onClick += OnPressGetSelect;
			view_.presentGetAll.buttonPage[0].onClick += OnPressPrev;
			view_.presentGetAll.buttonPage[1].onClick += OnPressNext;
		}

		/// <summary>
		/// Mirrors addCallback_ handler by handler; the two must stay in step or a handler stays
		/// bound, or fires twice after the next bind.
		/// </summary>
		void removeCallback_()
		{
			foreach (var obj in view_.cellPresents)
			{
				obj.button.onClick -= OnPressPresent;
				obj.toggleButton.onClick -= OnPressToggle;
			}
			view_.buttonSort.button.onPressOn -= OnPressSort;
			view_.presentGetAll.buttonGetAll.onClick -= OnPressGetAll;
			view_.presentGetAll.buttonGetSelect.onClick -= OnPressGetSelect;
			view_.presentGetAll.buttonPage[0].onClick -= OnPressPrev;
			view_.presentGetAll.buttonPage[1].onClick -= OnPressNext;
		}

		void OnPressPresent(int buttonNo)
		{
			// Records the tapped cell's present id for the receive request, and its data for the
			// item get dialog that cmdInput phase 0 opens afterwards.
			buttonSelect_ = ButtonSelect.Present;
			listIndex = view_.cellPresents[buttonNo].presentID;
			recvPresentData_ = view_.cellPresents[buttonNo].presentData;
			view_.SetListbarPos();
		}

		void OnPressToggle(int buttonNo)
		{
			// The check mark's active state is the toggle state. It is flipped, mirrored into
			// view_.toggleList at the cell's list index, and the present id is added to or removed
			// from listSelectIndex.
			if (view_.cellPresents[buttonNo].check_.activeSelf == true)
			{
				view_.toggleList[view_.cellPresents[buttonNo].listIndex] = false;
				view_.cellPresents[buttonNo].check_.SetActive(false);
				listSelectIndex.Remove(view_.cellPresents[buttonNo].presentID);
			}
			else
			{
				view_.toggleList[view_.cellPresents[buttonNo].listIndex] = true;
				view_.cellPresents[buttonNo].check_.SetActive(true);
				listSelectIndex.Add(view_.cellPresents[buttonNo].presentID);
			}
			// Get-select replaces get-all while at least one present is checked; checking one
			// shows get-select, and unchecking it brings get-all back. buttonSelect_ is not set,
			// so toggling does not end phase 2's wait.
			if (listSelectIndex.Count != 0)
			{
				view_.presentGetAll.buttonGetSelect.gameObject.SetActive(true);
				view_.presentGetAll.buttonGetAll.gameObject.SetActive(false);
			}
			else
			{
				view_.presentGetAll.buttonGetSelect.gameObject.SetActive(false);
				view_.presentGetAll.buttonGetAll.gameObject.SetActive(true);
			}
			view_.SetListToggle();
		}

		void OnPressGetAll(int buttonNo)
		{
			// The flag tells cmdInput phase 0, after the receive, which set of outcome messages to
			// use.
			buttonSelect_ = ButtonSelect.GetAll;
			itemGetAll_ = true;
			view_.SetListbarPos(0.0f);
			
		}

		void OnPressGetSelect(int buttonNo)
		{
			buttonSelect_ = ButtonSelect.GetSelect;
			itemGetSelect_ = true;
			view_.SetListbarPos(0.0f);
		}

		void OnPressSort(int buttonNo)
		{
			// Builds the dialog from the current settings and subscribes so changes apply while it
			// is open; cmdInput phase 2 sees sortDialog_ and runs it.
			buttonSelect_ = ButtonSelect.Sort;
			sortDialog_ = new SimSeqSortDialog(sortItems_, sortRule_, sortOrder_, SimSortDialogType.Items);
			sortDialog_.onSortChangeItem += OnSortChangeItem;
			sortDialog_.onSortChangeOrderRule += OnSortChangeOrderRule;
		}

		void OnSortChangeItem(SimSortItem sortItems)
		{
			// Only a changed filter re-sorts the view locally and is saved; the server list is
			// refetched later by cmdUpdateSortList.
			if (sortItems_ != sortItems)
			{
				sortItems_ = sortItems;
				view_.Sort(sortItems_, sortRule_, false);
				SimSortMemorize.Save(SimSortOccasion.Present, sortItems_);
			}
		}

		void OnSortChangeOrderRule(SimSortRule sortRule, SimSortOrder sortOrder)
		{
			// Unlike the item filter, rule and order are applied and saved on every call, even
			// when unchanged.
			sortRule_ = sortRule;
			sortOrder_ = sortOrder;
			view_.Sort(sortItems_, sortRule_, false);
			SimSortMemorize.Save(SimSortOccasion.Present, sortRule, sortOrder);
		}

		void OnPressNext(int buttonNo)
		{
			// Steps page in place on the current list, capped at pageMax. For example, page 2 with
			// pageMax 3 becomes 3; at 3 nothing happens and no page change is recorded.
			if (jsonPresentList_.page < jsonPresentList_.pageMax)
			{
				jsonPresentList_.page++;
				buttonSelect_ = ButtonSelect.PageChange;
				view_.SetListbarPos(0.0f);
			}
		}

		void OnPressPrev(int buttonNo)
		{
			// Steps page down in place and stops at 0; at 0 no page change is recorded.
			if (jsonPresentList_.page > 0)
			{
				jsonPresentList_.page--;
				buttonSelect_ = ButtonSelect.PageChange;
				view_.SetListbarPos(0.0f);
			}
		}

		/// <summary>
		/// Which control ended phase 2's wait; None means still waiting.
		/// </summary>
		private enum ButtonSelect
		{
			None,
			Present,
			GetAll,
			GetSelect,
			Sort,
			PageChange,
		}

		private class GetItemSelect
		{
			long id;
			bool chack;
		}

		SimPresentView view_ = null;
		SimWindowInputResult inputResult_ = null;
		int buttonNo_ = 0;
		ButtonSelect buttonSelect_;
		/// <summary>
		/// Filter bit set; All until SimSortMemorize.Load runs in OnInitialize.
		/// </summary>
		SimSortItem sortItems_ = SimSortItem.All;
		SimSortRule sortRule_ = SimSortRule.GetOrder;
		SimSortOrder sortOrder_;
		/// <summary>
		/// Pending list request; set to null once its result has been taken.
		/// </summary>
		SimSeqHttpRequestPresentList presentList_;
		/// <summary>
		/// Last list reply; its page field is also the page counter the paging buttons change.
		/// </summary>
		SimJsonPresentList jsonPresentList_;
		SimSeqHttpRequestPresentRecv presentRecv_;
		/// <summary>
		/// Last receive reply; read by cmdInput for outcome messages and cleared after the new face
		/// dialog.
		/// </summary>
		SimJsonPresentRecv jsonPresentRecv_;
		/// <summary>
		/// Set only between a sort press and the end of phase 101.
		/// </summary>
		SimSeqSortDialog sortDialog_;
		/// <summary>
		/// Present id for a single receive, set by OnPressPresent.
		/// </summary>
		long listIndex;
		/// <summary>
		/// Checked present ids; cleared in each round's phase 0.
		/// </summary>
		List<long> listSelectIndex = new List<long>();
		/// <summary>
		/// Data of the last tapped present; cleared once its dialog window is opened.
		/// </summary>
		SimJsonPresentData recvPresentData_;
		List<GetItemSelect> itemSelect = new List<GetItemSelect>();
		/// <summary>
		/// Set by get-all and get-select presses and cleared in phase 0 after the outcome message.
		/// </summary>
		bool itemGetAll_;
		bool itemGetSelect_;
	}
}
