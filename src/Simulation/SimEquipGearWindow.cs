/*
 * Runs the deck equipment screen as a phase-driven window. cmdCreate first loads any equipment,
 * item and deck data not already held in SimParamManager, then builds the view. cmdInput then
 * loops: it subscribes the button handlers, polls until a handler leaves a pending request or
 * result in a field, unsubscribes, and jumps to a phase block that waits for the HTTP response and
 * writes the returned decks back. Edits are applied directly to SimParamManager.jsonDeckDatas and
 * marked per deck in requestChangeDeck_, which the request builders turn into one comma-separated
 * equip string. Deck names are kept twice, as edited and as last confirmed, so a failed send can
 * revert them.
 */
using System.Collections.Generic;
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// Deck numbers such as deckId, equipDeckId_, copyDeckId_, mainDeckNo and userParam.deckNo are
	/// 1-based. Arrays indexed by them subtract one.
	/// </summary>
	public class SimEquipGearWindow : SimWindowBase
	{
		private enum AutoSelectType
		{
			GearPower,
			Attack,
			HP,
			
			Num
		}
	
		private enum CopyButtonType
		{
			Copy,
			Paste,
			
			Num
		}
		
		/// <summary>
		/// Static so it can be raised from outside this instance. When true at the start of an
		/// input cycle, the cycle sends a strong-change request instead of waiting for buttons.
		/// OnInitialize and that cycle both clear it.
		/// </summary>
		public static bool isAutoSelect { get; set; }
		
		private SimEquipGearView                   view_;
		private SimWindowInputResult               inputResult_;
		private SysCommandRequest                  cmdRequest_;
		private SimSeqHttpRequestChangeEquip       changeRequest_;
		private SimSeqHttpRequestChangeEquip       mainDeckRequest_;
		/// <summary>
		/// 0 means nothing is copied and the copy button shows Copy. Otherwise it holds the source
		/// deck number and the button shows Paste.
		/// </summary>
		private int                                copyDeckId_;
		/// <summary>
		/// Deck opened in a sub window or dialog, or 0 for none. cmdShow on Back and phase 201
		/// index with equipDeckId_ - 1, so it must be set before those run.
		/// </summary>
		private int                                equipDeckId_;
		/// <summary>
		/// Both arrays are indexed by CopyButtonType, and Num sizes them.
		/// </summary>
		private string[]                           SpriteName = new string[(int)CopyButtonType.Num] {"spr_copy", "spr_paste"};
		private string[]                           LabelTextName = new string[(int)CopyButtonType.Num] {"equip_deck_copy", "equip_deck_paste"};
		private SimSeqHttpRequestGetDeckData       deckDataRequest_;
		private SimJsonDeckData                    strongDeckData_;
		/// <summary>
		/// Set after a hunter swap so that phase 1 sends the change at once through phase 500.
		/// </summary>
		private bool                               isInitTrade_;
		/// <summary>
		/// 0-based index of the selected deck at window start, used as the starting point in
		/// QuestDeckUpdate.
		/// </summary>
		private int                                initDeckNo_;
		private bool                               isCopy_;
		/// <summary>
		/// Flag set of Leader, SubOne and SubTwo chosen in the copy dialog, which limits which
		/// hunter slots a paste touches. It is reset to All at each phase 0.
		/// </summary>
		private SimEquipCopyHunter                 copyHunter_;
		/// <summary>
		/// Raised when the NPC action dialog opens. Phase 1 then does not send pending edits before
		/// opening it, and the next phase 0 refreshes the AI type display.
		/// </summary>
		private bool                               isClose = false;
		private SimSeqHttpRequestGetEquipData      equipData_;
		private SimSeqHttpRequestItemGet           itemData_;
		/// <summary>
		/// One flag per deck, filled in cmdCreate phase 3. True means the deck was changed locally
		/// and must be sent. The request builders clear each flag they consume.
		/// </summary>
		private List<bool>                         requestChangeDeck_ = new List<bool>();
		private SimJsonQuestData                   questData_;
		/// <summary>
		/// Names as currently edited, indexed like jsonDeckDatas.
		/// </summary>
		private string[]                           deckName_;
		/// <summary>
		/// Names last accepted by the server. InitDeckNameError restores these after a failed send.
		/// </summary>
		private string[]                           initDeckName_;
		
		/// <summary>
		/// questData may be null. It is passed on to the view's cmdCreate and to
		/// SimEquipDetailWindow.
		/// </summary>
		public SimEquipGearWindow(SimJsonQuestData questData = null)
		{
			questData_ = questData;
		}
		
		/// <summary>
		/// Requests are created only for data not already cached. A null equipData_ or itemData_
		/// tells cmdCreate to skip that load. initDeckNo_ turns the 1-based deckNo into an index.
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			SetBGM("bgm_sim_common");
			bgType = SimBGType.BgEquip;
			
			menuTitle = SysTextData.GetText("equip_gear_equip");
			
			deckDataRequest_ = new SimSeqHttpRequestGetDeckData();
			equipDeckId_ = 0;
			isInitTrade_ = false;
			initDeckNo_ = SimParamManager.jsonHome.userParam.deckNo - 1;
			isAutoSelect = false;
			isClose = false;
			SimParamManager.isEvolveAwake = false;
			
			if (SimParamManager.jsonEquipDatas == null) {
				equipData_ = new SimSeqHttpRequestGetEquipData();
			}
			if (SimParamManager.jsonItemGet == null) {
				itemData_ = new SimSeqHttpRequestItemGet();
			}
			
			view_ = new SimEquipGearView();
			return view_;
		}
		
		/// <summary>
		/// Called repeatedly until Done. Each case either breaks to keep waiting on its request or
		/// advances phase, so the loads run in order: equipment, items, decks, view.
		/// </summary>
		public override void cmdCreate()
		{
			switch (phase) {
			case 0:
				if (equipData_ != null) {
					if (!equipData_.request.isDone) { break; }
					
					SimParamManager.jsonEquipDatas = equipData_.jsonResult;
					equipData_ = null;
				} else {
					// Nothing to load, so the code moves to phase 1 without touching the cached
					// data.
					phase = 1;
					break;
				}
				phase++;
				break;
			
			case 1:
				if (itemData_ != null) {
					if (!itemData_.request.isDone) { break; }
					
					SimParamManager.jsonItemGet = itemData_.jsonResult;
					itemData_ = null;
				} else {
					phase = 2;
					break;
				}
				phase++;
				break;
			
			case 2:
				if (deckDataRequest_ != null) {
					if (!deckDataRequest_.request.isDone) { break; }
					
					// Stores the deck array and main deck number before DeckNameInit, which reads
					// jsonDeckDatas to size its name arrays.
					SimParamManager.jsonDeckDatas = deckDataRequest_.jsonResult.deckData;
					SimParamManager.mainDeckNo = deckDataRequest_.jsonResult.mainDeckNo;
					
					DeckNameInit();
					deckDataRequest_ = null;
				}
				WaitCommand(view_, view_.cmdCreate, questData_);
				phase++;
				break;
			
			case 3:
				if (view_ == null) { return; }
				
				// Sizes requestChangeDeck_ to the deck count, all clean. It depends on
				// jsonDeckDatas having been stored in phase 2.
				for (int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++) {
					requestChangeDeck_.Add(false);
				}
				
				// In this tutorial step the menu is locked, most buttons are disabled, and an
				// arrow is attached 20 units above the first equip edit button.
				if (SimParamManager.jsonLoginData.nextTutorialId == 8) {
					SimUIManager.menuButtons.isEnable = false;
					TutorialEnable();
					
					Vector2 offset = new Vector2(0, 20);
					WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, view_.buttonEquipEdits[0].transform, true, offset);
				}
				
				// Both arguments are converted to 0-based indexes: the main deck and the deck
				// currently shown.
				view_.mainDeckSelect.Setup(SimParamManager.mainDeckNo - 1, view_.questDeckSelect.deckId - 1);
				
				Done();
				break;
			}
		}
		
		/// <summary>
		/// Phase 0 clears per-cycle state and subscribes handlers. Phase 1 polls every frame and
		/// checks, in order: copy, dialog request, change request, main deck request, swap, then
		/// window result. Each branch sets phase to a hundreds value and then increments it, so the
		/// next call lands in the matching x01 case.
		/// </summary>
		public override void cmdInput()
		{
			switch (phase) {
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				changeRequest_ = null;
				mainDeckRequest_ = null;
				isCopy_ = false;
				copyHunter_ = SimEquipCopyHunter.All;
				
				// Auto-select path. It sends the strong-change request without subscribing any
				// handlers. Removing handlers that were never added does nothing under C# event
				// rules.
				if (isAutoSelect) {
					isAutoSelect = false;
					requestStrongChangeEquip();
					
					if (changeRequest_ != null) {
						phase = 200;
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						phase++;
					}
					break;
				}
				
				if (isClose) {
					isClose = false;
					// equipDeckId_ was set by OnPressNpcActionDialog, so the refreshed AI type
					// belongs to the deck the dialog edited.
					view_.questDeckSelect.updateDeckAiType_(SimParamManager.jsonDeckDatas[equipDeckId_ - 1]);
				}
				
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();

				// Each new cycle resets the copy button to Copy and clears copyDeckId_, so a
				// pending paste is dropped whenever the cycle restarts through phase 0.
				view_.buttonCopy.GetComponent<SimUIMenuSubCopy>().textSprite.spriteName = SpriteName[(int)CopyButtonType.Copy];
				view_.buttonCopy.GetComponent<SimUIMenuSubCopy>().textLabel.text = SysTextData.GetText(LabelTextName[(int)CopyButtonType.Copy]);
				copyDeckId_ = 0;
				phase++;
				break;
				
			case 1:
				// Every frame keeps the main deck marker in step with the shown deck and pulls any
				// typed deck name into the deck data.
				view_.mainDeckSelect.UpDate(view_.questDeckSelect.deckId - 1);
				DeckNameCheck();
				if (isCopy_) { //コピーを押したとき
					// The dialog runs as a sub command. Phase 701 then resubscribes and returns to
					// phase 1, not phase 0, so the copy state set by SetCopy survives.
					phase = 700;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					isCopy_ = false;
					SelfCommand(cmdDeckDialog);
					phase++;
					return;
				}
				
				// Set by the paste confirmation or the category bonus dialog. Phase 101 reads its
				// result.
				if (cmdRequest_ != null) {
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdRequest_);
					phase++;
					break;
				}
				
				if (changeRequest_ != null) {
					phase = 200;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					phase++;
					break;
				}
				
				// Set by OnPressSetMainDeck. The main deck is already changed locally; phase 601
				// only waits for the send.
				if (mainDeckRequest_ != null) {
					phase = 600;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitSequence(mainDeckRequest_);
					phase++;
					break;
				}
				
				// A hunter swap is sent immediately, and phase 501 applies the server's deck data.
				if (isInitTrade_) {
					phase = 500;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					requestChangeEquip();
					WaitSequence(changeRequest_);
					isInitTrade_ = false;
					phase++;
					break;
				}
				
				// inputResult_ is either supplied by the window manager or set earlier by a
				// handler that opens another window. In the first case, and outside the tutorial,
				// the player's hunter is synced, flagged decks are sent, and if nothing was
				// flagged a deck-number-only request keeps the selection.
				if (inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) { break; }
				
					if (SimParamManager.jsonLoginData.nextTutorialId == 0) {
						changePlayerHunter();
						requestChangeEquip();
						requestDeckNoChange();
					}
				} else if (!isClose) {
					requestChangeEquip();
				}
				
				// If a send is pending, the next window is handed over only after phase 801 sees
				// the response. Otherwise the input command ends at once.
				if (changeRequest_ != null) {
					WaitSequence(changeRequest_);
					phase = 800;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					phase++;
					break;
				}
				
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;
			
			case 101:
				// Per the existing comment, 2 is yes. For yes the paste is applied locally, built
				// into a request, and phase 401 waits for it. Result 1 restarts the cycle.
				if (cmdRequest_.result is int) {
					int index = (int)cmdRequest_.result;
					if (index == 2) {   // yes
						OnPressPasteYes();

						requestChangeEquip();
						phase = 400;
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						phase++;
						break;
					} else if (index == 1) {
						goto case 0;
					}
				}
				
				// Any other result that is a window result is passed straight on. Everything else
				// restarts the cycle.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null) {
					Done(inputResult_);
					return;
				}
				
				goto case 0;
				
			case 201:
				if (!changeRequest_.request.isDone) { break; }
				
				// On a nonzero resCode the request is dropped and the cycle restarts; the local
				// deck data keeps the edits.
				if (changeRequest_.resCode != 0) { 
					changeRequest_ = null;
					
					phase = 0;
					break;
				}
				// The server's deck array replaces the local one, and the deck recorded in
				// equipDeckId_ is redrawn from it.
				SimParamManager.jsonDeckDatas = changeRequest_.jsonResult.deckData;
				view_.questDeckSelect.changeDeckDisplay_(SimParamManager.jsonDeckDatas[equipDeckId_ - 1]);
				
				equipDeckId_ = 0;
				changeRequest_ = null;
				
				goto case 0;
				
			case 401:
				if (!changeRequest_.request.isDone) { break; }
				
				if (changeRequest_.resCode != 0) { 
					changeRequest_ = null;
					// Only the names are reverted to their last confirmed values; other local
					// edits stay.
					InitDeckNameError();
					
					phase = 0;
					break;
				}
				SimParamManager.jsonDeckDatas = changeRequest_.jsonResult.deckData;
				// After a paste the target is the deck currently shown, so deckId rather than
				// equipDeckId_ picks the deck to redraw.
				view_.questDeckSelect.changeDeckDisplay_(SimParamManager.jsonDeckDatas[view_.questDeckSelect.deckId - 1]);
				
				changeRequest_ = null;
				
				goto case 0;
				
			case 501:
				if (!changeRequest_.request.isDone) { break; }
				
				if (changeRequest_.resCode != 0) {
					changeRequest_ = null;
					InitDeckNameError();
					
					phase = 0;
					break;
				}
				SimParamManager.jsonDeckDatas = changeRequest_.jsonResult.deckData;
				equipDeckId_ = 0;
				changeRequest_ = null;
				
				int deckIndex = view_.questDeckSelect.deckId - 1;
				view_.questDeckSelect.changeDeckDisplay_(SimParamManager.jsonDeckDatas[deckIndex]);
				
				goto case 0;
		
			case 601:
				// The response body is not read, because OnPressSetMainDeck already updated
				// mainDeckNo.
				if (!mainDeckRequest_.request.isDone) { break; }
		
				phase = 0;
				break;
				
			case 701:
				// Entered after cmdDeckDialog finishes. It skips phase 0's reset on purpose.
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase = 1;
				break;
			
			case 801:
				if (!changeRequest_.request.isDone) { break; }
				// On failure, names are reverted and the raycast priority pushed when a dialog
				// window was opened is popped, then the cycle restarts.
				if (changeRequest_.resCode != 0) {
					InitDeckNameError();
					SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);
					goto case 0;
				}
				
				if (inputResult_ != null) {
					// Only a successful send makes the current names the new revert point before
					// the next window takes over.
					InitDeckNameUpdate();
					Done(inputResult_);
					return;
				}
				break;
			}
		}
		
		/// <summary>
		/// Sub command for the copy dialog: enable and animate in, poll for an answer, animate out,
		/// then hide.
		/// </summary>
		private void cmdDeckDialog()
		{
			switch (phase) {
			case 0:
				view_.copyDialog.BeginAcceptButtonPress();
				view_.copyDialog.gameObject.SetActive(true);
				
				SysUIUtil.PlayForward(view_.copyDialog.anim);
				phase++;
				break;
				
			case 1:
				// Yes records the current deck as the copy source. No or Escape closes the dialog
				// without changing anything.
				if (view_.copyDialog.isYes) { //yes
					SetCopy();
					
					phase++;
				}else if (view_.copyDialog.isNo || Input.GetKeyDown(KeyCode.Escape)) { //no
					phase++;
				}
				break;
				
			case 2:
				SysUIUtil.PlayReverse(view_.copyDialog.anim);
				phase++;
				break;
			case 3:
				// Hiding waits for the reverse animation to finish so the dialog does not vanish
				// mid-animation.
				if (view_.copyDialog.anim.isPlaying) { break; }
				
				view_.copyDialog.gameObject.SetActive(false);
				view_.copyDialog.EndAcceptButtonPress();
				
				Done();
				break;
			}
		}
		
		/// <summary>
		/// args[0] holds the change type. On Back from a sub window, the deck recorded in
		/// equipDeckId_ is redrawn, all decks are redrawn first if an evolve or awake happened, and
		/// the cell deck data is refreshed.
		/// </summary>
		public override void cmdShow()
		{
			SimWindowChangeType changeType = (SimWindowChangeType)args[0];
			if (changeType == SimWindowChangeType.Back) {
				if (SimParamManager.isEvolveAwake) {
					SimParamManager.isEvolveAwake = false;
					view_.questDeckSelect.updateDeckDisplay_();
				}
				view_.questDeckSelect.changeDeckDisplay_(SimParamManager.jsonDeckDatas[equipDeckId_ - 1]);
				equipDeckId_ = 0;
				QuestDeckUpdate();
			}
			SimUIManager.ticker.Setup(10031);

			SelfCommand(base.cmdShow, args[0]);
			
			Done();
		}
		
		/// <summary>
		/// Cell k receives the hunters of deck (initDeckNo_ + k) modulo the deck count. For
		/// example, with 5 decks and initDeckNo_ 3, the cells get decks 3, 4, 0, 1, 2.
		/// </summary>
		private void QuestDeckUpdate()
		{
			int deckNo = initDeckNo_;
			foreach(var cell in view_.questDeckSelect.cellDecks) {
				cell.deckData.hunterData = SimParamManager.jsonDeckDatas[deckNo].hunterData;
				deckNo++;
				if(SimParamManager.jsonDeckDatas.Length <= deckNo) {
					deckNo = 0;
				}
			}
		}
		
		public override void cmdRelease()
		{
			WaitCommand(view_, view_.cmdRelease);
			Done();
		}
		
		/// <summary>
		/// Numbers each button in its list from 0 so the handlers receive the hunter or swap index.
		/// Each call must be matched by removeCallback_ before the next phase 0; otherwise += adds
		/// a second subscription and the handlers fire twice.
		/// </summary>
		private void addCallback_()
		{
			view_.buttonCopy.onPressOn += OnPressCopy;
			int buttonNo = 0;
			foreach (var button in view_.buttonChanges) {
				button.buttonNo = buttonNo;
				button.onPressOn += OnPressChange;
				buttonNo++;
			}
			buttonNo = 0;
			foreach (var button in view_.buttonEquipEdits) {
				button.buttonNo = buttonNo;
				button.onPressOn += OnPressEquipEdits;
				buttonNo++;
			}
			buttonNo = 0;
			foreach (var button in view_.modelButtonEquipEdits) {
				button.buttonNo = buttonNo;
				button.onClick += OnPressEquipEdits;
				buttonNo++;
			}
			
			view_.questDeckSelect.buttonLeft.onPressOn += OnPressLeft;
			view_.questDeckSelect.buttonRight.onPressOn += OnPressRight;
			view_.buttonStrongEdit.onPressOn += OnPressStrongEdit;
			view_.buttonAiType.onPressOn += OnPressNpcActionDialog;
			view_.mainDeckSelect.buttonMain.onPressOn += OnPressSetMainDeck;
			
			view_.buttonGearCategoryBonus.onPressOn += OnPressGearCategoryBonus;
		}
		
		private void removeCallback_()
		{
			view_.buttonCopy.onPressOn -= OnPressCopy;
			foreach (var button in view_.buttonChanges) {
				button.onPressOn -= OnPressChange;
			}
			foreach (var button in view_.buttonEquipEdits) {
				button.onPressOn -= OnPressEquipEdits;
			}
			foreach (var button in view_.modelButtonEquipEdits) {
				button.onClick -= OnPressEquipEdits;
			}
			
			view_.questDeckSelect.buttonLeft.onPressOn -= OnPressLeft;
			view_.questDeckSelect.buttonRight.onPressOn -= OnPressRight;
			view_.buttonStrongEdit.onPressOn -= OnPressStrongEdit;
			view_.buttonAiType.onPressOn -= OnPressNpcActionDialog;
			view_.mainDeckSelect.buttonMain.onPressOn -= OnPressSetMainDeck;
			
			view_.buttonGearCategoryBonus.onPressOn -= OnPressGearCategoryBonus;
		}
		
		/// <summary>
		/// Copy mode only raises isCopy_ for phase 1 to open the dialog. Paste mode builds a yes/no
		/// dialog naming the source and target decks, and phase 101 handles the answer.
		/// </summary>
		private void OnPressCopy(int buttonNo)
		{
			if (copyDeckId_ == 0) { //ペーストでない場合
				isCopy_ = true;
				return;
			} else { //ペースト
				string[] str = new string[2];
				str[0] = copyDeckId_.ToString();
				str[1] = view_.questDeckSelect.deckId.ToString();
				cmdRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("equip_copy_dialog_text", str), SysUIPanelId.Dialog).request;
			}
		}
		
		/// <summary>
		/// Records the shown deck as the source, switches the button to Paste, and takes the hunter
		/// selection from the dialog.
		/// </summary>
		private void SetCopy()
		{
			copyDeckId_ = view_.questDeckSelect.deckId;
			
			int buttonNo = (int)CopyButtonType.Paste;
			view_.buttonCopy.GetComponent<SimUIMenuSubCopy>().textSprite.spriteName = SpriteName[buttonNo];
			view_.buttonCopy.GetComponent<SimUIMenuSubCopy>().textLabel.text = SysTextData.GetText(LabelTextName[buttonNo]);
			
			copyHunter_ = view_.copyDialog.copyHunter;
		}
		
		/// <summary>
		/// Copies the selected hunter slots from the copy source into the shown deck. Gear shared
		/// with the incoming hunters is cleared first. The deck is then flagged for sending and the
		/// button returns to Copy.
		/// </summary>
		private void OnPressPasteYes()
		{
			CopyButtonType buttonType = CopyButtonType.Copy;
			int deckNo = view_.questDeckSelect.deckId;
			// At most three slots are copied, one per flag bit.
			int copyHunterNum = System.Math.Min(3, SimParamManager.jsonDeckDatas[deckNo-1].hunterData.Length);
			
			CheckCopyOverlapGear();
			for (int i = 0; i < copyHunterNum; i++) {
				// Slots whose bit is clear are kept. For example, Leader|SubTwo copies slots 0 and
				// 2 and leaves slot 1 untouched.
				if ((copyHunter_ & SimEquipCopyHunter.Leader) == 0 && i == 0) { continue; }
				if ((copyHunter_ & SimEquipCopyHunter.SubOne) == 0 && i == 1) { continue; }
				if ((copyHunter_ & SimEquipCopyHunter.SubTwo) == 0 && i == 2) { continue; }
				
				SimParamManager.jsonDeckDatas[deckNo - 1].hunterData[i] = SimParamManager.jsonDeckDatas[copyDeckId_ - 1].hunterData[i];
			}
			
			SimParamManager.jsonDeckDatas[deckNo - 1].deckId = deckNo;
			copyDeckId_ = 0;
			requestChangeDeck_[deckNo - 1] = true;
			
			view_.buttonCopy.GetComponent<SimUIMenuSubCopy>().textSprite.spriteName = SpriteName[(int)buttonType];
			view_.buttonCopy.GetComponent<SimUIMenuSubCopy>().textLabel.text = SysTextData.GetText(LabelTextName[(int)buttonType]);
		}
		
		/// <summary>
		/// For each target hunter that will not be overwritten, compares its weapon, helmet, armor
		/// and gauntlet uniqueIds with those of every source hunter that will be copied. A matching
		/// piece gets uniqueId 0 and a fixed id, so after the paste no item sits on two hunters of
		/// the deck.
		/// </summary>
		private void CheckCopyOverlapGear()
		{
			int deckNo = view_.questDeckSelect.deckId;
			int hunterNum = 0;
			int copyNum = 0;
			foreach (var data in SimParamManager.jsonDeckDatas[deckNo-1].hunterData) {
				// Selected target slots are skipped because the paste replaces them anyway.
				if ((copyHunter_ & SimEquipCopyHunter.Leader) != 0 && hunterNum == 0) {
					hunterNum++;
					continue;
				} else if ((copyHunter_ & SimEquipCopyHunter.SubOne) != 0 && hunterNum == 1) {
					hunterNum++;
					continue;
				} else if ((copyHunter_ & SimEquipCopyHunter.SubTwo) != 0 && hunterNum == 2) {
					hunterNum++;
					continue;
				}
				copyNum = 0;
				foreach (var copyData in SimParamManager.jsonDeckDatas[copyDeckId_-1].hunterData) {
					// Unselected source slots are skipped because they are not copied.
					if ((copyHunter_ & SimEquipCopyHunter.Leader) == 0 && copyNum == 0) {
						copyNum++;
						continue;
					} else if ((copyHunter_ & SimEquipCopyHunter.SubOne) == 0 && copyNum == 1) {
						copyNum++;
						continue;
					} else if ((copyHunter_ & SimEquipCopyHunter.SubTwo) == 0 && copyNum == 2) {
						copyNum++;
						continue;
					}
					
					if (data.weapon.uniqueId == copyData.weapon.uniqueId) {
						data.weapon.uniqueId = 0;
						// The replacement weapon id depends on the target slot and is one of the
						// three ids isInitWeapons recognises.
						if (hunterNum == 0) {
							data.weapon.id = 1110000000;
						}else if (hunterNum == 1) {
							data.weapon.id = 1130000000;
						}else if (hunterNum == 2) {
							data.weapon.id = 1140000000;
						}
					}
					if (data.helmet.uniqueId == copyData.helmet.uniqueId) {
						data.helmet.uniqueId = 0;
						data.helmet.id = 1010000000;
					}
					if (data.armor.uniqueId == copyData.armor.uniqueId) {
						data.armor.uniqueId = 0;
						data.armor.id = 1020000000;
					}
					if (data.gauntlet.uniqueId == copyData.gauntlet.uniqueId) {
						data.gauntlet.uniqueId = 0;
						data.gauntlet.id = 1030000000;
					}
					copyNum++;
				}
				hunterNum++;
			}
		}
		
		/// <summary>
		/// Swaps the leader in slot 0 with slot buttonNo + 1, so 0 swaps with slot 1 and 1 with
		/// slot 2. Face and gender stay with the slot positions while the rest of the hunter data
		/// moves. The swap is flagged and left for phase 1 to send through isInitTrade_.
		/// </summary>
		private void OnPressChange(int buttonNo)
		{
			int deckNo = view_.questDeckSelect.deckId - 1;
			int copyFace = SimParamManager.jsonDeckDatas[deckNo].hunterData[0].face;
			int copyGender = SimParamManager.jsonDeckDatas[deckNo].hunterData[0].gender;
			
			int changeFace = 0;
			int changeGender = 0;
			
			SimJsonHunterData jsonHunter = null;
			if (buttonNo == 0) {
				jsonHunter = SimParamManager.jsonDeckDatas[deckNo].hunterData[0];
				
				changeFace = SimParamManager.jsonDeckDatas[deckNo].hunterData[1].face;
				changeGender = SimParamManager.jsonDeckDatas[deckNo].hunterData[1].gender;
				
				SimParamManager.jsonDeckDatas[deckNo].hunterData[0] = SimParamManager.jsonDeckDatas[deckNo].hunterData[1];
				SimParamManager.jsonDeckDatas[deckNo].hunterData[0].face = copyFace;
				SimParamManager.jsonDeckDatas[deckNo].hunterData[0].gender = copyGender;
				
				SimParamManager.jsonDeckDatas[deckNo].hunterData[1] = jsonHunter;
				SimParamManager.jsonDeckDatas[deckNo].hunterData[1].face = changeFace;
				SimParamManager.jsonDeckDatas[deckNo].hunterData[1].gender = changeGender;
			}else if (buttonNo == 1) {
				jsonHunter = SimParamManager.jsonDeckDatas[deckNo].hunterData[0];
				
				changeFace = SimParamManager.jsonDeckDatas[deckNo].hunterData[2].face;
				changeGender = SimParamManager.jsonDeckDatas[deckNo].hunterData[2].gender;
				
				SimParamManager.jsonDeckDatas[deckNo].hunterData[0] = SimParamManager.jsonDeckDatas[deckNo].hunterData[2];
				SimParamManager.jsonDeckDatas[deckNo].hunterData[0].face = copyFace;
				SimParamManager.jsonDeckDatas[deckNo].hunterData[0].gender = copyGender;
				
				SimParamManager.jsonDeckDatas[deckNo].hunterData[2] = jsonHunter;
				SimParamManager.jsonDeckDatas[deckNo].hunterData[2].face = changeFace;
				SimParamManager.jsonDeckDatas[deckNo].hunterData[2].gender = changeGender;
			}
			
			requestChangeDeck_[deckNo] = true;
			// Weapons carrying one of the three slot ids are regenerated to match their new slot.
			weaponsCheck();
			
			isInitTrade_ = true;
			SimParamManager.jsonDeckDatas[deckNo].deckId = view_.questDeckSelect.deckId;
			view_.buttonCopy.GetComponent<SimUIMenuSubCopy>().textSprite.spriteName = SpriteName[(int)CopyButtonType.Copy];
			view_.buttonCopy.GetComponent<SimUIMenuSubCopy>().textLabel.text = SysTextData.GetText(LabelTextName[(int)CopyButtonType.Copy]);
			copyDeckId_ = 0;
			if(isInitTrade_ == false) {
				view_.questDeckSelect.changeDeckDisplay_(SimParamManager.jsonDeckDatas[deckNo]);
			}
			
		}
		
		/// <summary>
		/// For each hunter in the shown deck whose weapon id is recognised by isInitWeapons, the
		/// weapon is replaced by gear created from the id tied to that slot index. The orb list is
		/// set to eight empty orbs (slotLevel -1), and the hunter's power is taken from the new
		/// gear.
		/// </summary>
		private void weaponsCheck()
		{
			int deckNo = view_.questDeckSelect.deckId - 1;
			int hunterNum = 0;
			var emptyOrb = new SimJsonOrbData();
			emptyOrb.id = 0;
			emptyOrb.isNew = false;
			emptyOrb.level = 0;
			emptyOrb.slotLevel = -1;
			emptyOrb.uniqueId = 0;
			
			var orbData = emptyOrb;
			var initOrbData = new SimJsonOrbData[8];
			for (int i = 0; i < initOrbData.Length; i++) {
				initOrbData[i] = orbData;
			}
			
			foreach (var data in SimParamManager.jsonDeckDatas[deckNo].hunterData) {
				if (isInitWeapons(data.weapon.id) == true && hunterNum == 0) {
					var initData = SimGearLevelUtil.CreateGearData(1110000000);
					SimParamManager.jsonDeckDatas[deckNo].hunterData[0].weapon = initData;
					SimParamManager.jsonDeckDatas[deckNo].hunterData[0].weapon.orb = initOrbData;
					SimParamManager.jsonDeckDatas[deckNo].hunterData[0].power = initData.power;
				}else if (isInitWeapons(data.weapon.id) == true && hunterNum == 1) {
					var initData = SimGearLevelUtil.CreateGearData(1130000000);
					SimParamManager.jsonDeckDatas[deckNo].hunterData[1].weapon = initData;
					SimParamManager.jsonDeckDatas[deckNo].hunterData[1].weapon.orb = initOrbData;
					SimParamManager.jsonDeckDatas[deckNo].hunterData[1].power = initData.power;
				}else if (isInitWeapons(data.weapon.id) == true && hunterNum == 2) {
					var initData = SimGearLevelUtil.CreateGearData(1140000000);
					SimParamManager.jsonDeckDatas[deckNo].hunterData[2].weapon = initData;
					SimParamManager.jsonDeckDatas[deckNo].hunterData[2].weapon.orb = initOrbData;
					SimParamManager.jsonDeckDatas[deckNo].hunterData[2].power = initData.power;
				}
				hunterNum++;
			}
			
		}
		
		/// <summary>
		/// Raises isInitTrade_ when the leader holds the slot 0 id weapon, or when the swap partner
		/// (slot 1 for button 0, slot 2 for button 1) holds its own slot's id weapon.
		/// </summary>
		private void InitEquipChangeReset(int buttonNo)
		{
			int deckNo = view_.questDeckSelect.deckId - 1;
			int hunterCount = 1;
			SimJsonGearBaseData initWeaponData = SimParamManager.jsonGameBaseData.GetGearBaseData(1110000000);
			SimJsonGearBaseData EditWeaponData = SimParamManager.jsonGameBaseData.GetGearBaseData(1130000000);
			
			SimJsonDeckData deck = SimParamManager.jsonDeckDatas[deckNo];
			if (buttonNo == 0) {
				hunterCount = 1;
				EditWeaponData = SimParamManager.jsonGameBaseData.GetGearBaseData(1130000000);
			}else if (buttonNo == 1) {
				hunterCount = 2;
				EditWeaponData = SimParamManager.jsonGameBaseData.GetGearBaseData(1140000000);
			}
			
			if (deck.hunterData[0].weapon.id == initWeaponData.id || deck.hunterData[hunterCount].weapon.id == EditWeaponData.id) {
				isInitTrade_ = true;
			}
		}
		
		/// <summary>
		/// True only for the three per-slot weapon ids used throughout this class.
		/// </summary>
		private bool isInitWeapons(int id)
		{
			if (id == 1110000000 || id == 1130000000 || id == 1140000000) {
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// buttonNo is the hunter slot. The deck is flagged so the edit is sent, and equipDeckId_
		/// lets cmdShow redraw it on Back. The result makes phase 1 send pending edits and then
		/// open the detail window.
		/// </summary>
		private void OnPressEquipEdits(int buttonNo)
		{
			int deckNo = view_.questDeckSelect.deckId - 1;
			equipDeckId_ = deckNo + 1;
			
			requestChangeDeck_[deckNo] = true;
			
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimEquipDetailWindow(SimParamManager.jsonDeckDatas[deckNo].hunterData[buttonNo], deckNo, buttonNo, questData_)
			};

			if (SimUIManager.tutorialArrow != null) {
				WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
			}
		}
		
		/// <summary>
		/// Builds one request for every flagged deck. In the tutorial it returns with
		/// changeRequest_ null. Per deck it writes "deckNo," and then, per hunter: gender, four
		/// gear uniqueIds, npcAiType, and a moncore count n followed by n groups of four uniqueIds.
		/// For example, weapon cores 2 and others 1 give "2,w0,h0,a0,g0,w1,0,0,0,".
		/// </summary>
		private void requestChangeEquip()
		{
			changeRequest_ = null;

			string equip = string.Empty;
			string[] deckName = new string[requestChangeDeck_.Count];
			if (SimParamManager.jsonLoginData.nextTutorialId != 0) {
				return;
			}

			// Runs first so that name edits raise their deck's flag before the loop reads the
			// flags.
			DeckNameCheck();

			for (int i = 0; i < requestChangeDeck_.Count; i++) {
				deckName[i] = string.Empty;
				if (!requestChangeDeck_[i]) { continue; }
				requestChangeDeck_[i] = false;
				
				if (changeRequest_ == null) {
					changeRequest_ = new SimSeqHttpRequestChangeEquip();
				}

				equip += (i + 1).ToString() + ",";
				SimJsonHunterData[] hunterData = SimParamManager.jsonDeckDatas[i].hunterData;
				for (int h = 0; h < hunterData.Length; h++) {
					SimJsonHunterData data = hunterData[h];
					
					equip += data.gender.ToString() + ",";
					equip += data.weapon.uniqueId.ToString() + ",";
					equip += data.helmet.uniqueId.ToString() + ",";
					equip += data.armor.uniqueId.ToString() + ",";
					equip += data.gauntlet.uniqueId.ToString() + ",";
					equip += data.npcAiType.ToString() + ",";

					int moncoreNum = SimParamManager.Max(data.moncoreWeapon.Length, data.moncoreHelmet.Length, data.moncoreArmor.Length, data.moncoreGauntlet.Length);
					equip += moncoreNum.ToString() + ",";
					for (int m = 0; m < moncoreNum; m++) {
						equip += (data.moncoreWeapon.Length > m ? data.moncoreWeapon[m].uniqueId.ToString() + "," : "0,");
						equip += (data.moncoreHelmet.Length > m ? data.moncoreHelmet[m].uniqueId.ToString() + "," : "0,");
						equip += (data.moncoreArmor.Length > m ? data.moncoreArmor[m].uniqueId.ToString() + "," : "0,");
						equip += (data.moncoreGauntlet.Length > m ? data.moncoreGauntlet[m].uniqueId.ToString() + "," : "0,");
					}
				}
				deckName[i] += (i + 1).ToString() + ",";
				deckName[i] += SimParamManager.jsonDeckDatas[i].name;
			}

			if (changeRequest_ != null) {
				changeRequest_.equip = equip;
				changeRequest_.mainDeckNo = SimParamManager.mainDeckNo;
				int deckNo = view_.questDeckSelect.deckId;
				
				// When the shown deck is not the selected one, the request also switches the
				// selected deck, and the local deck number and player hunter are updated to match.
				if (deckNo != SimParamManager.jsonHome.userParam.deckNo) {
					SimParamManager.jsonHome.userParam.deckNo = deckNo;
					SimParamManager.jsonPlayerData.hunter = SimParamManager.jsonDeckDatas[deckNo - 1].hunterData[0];
					
					changeRequest_.deckNo = deckNo;
				}

				for (int i = 0; i < deckName.Length; i++) {
					if (deckName[i] != string.Empty) {
						// Each sent deck also sends its name as a "deckNo,name" field.
						changeRequest_.AddField("deckName", deckName[i]);
					}
				}
			}
		}
		
		/// <summary>
		/// Used only when no edits are pending, so leaving the screen still sends the shown deck
		/// and the main deck number.
		/// </summary>
		private void requestDeckNoChange()
		{
			if (changeRequest_ != null) { return; }
			
			changeRequest_ = new SimSeqHttpRequestChangeEquip() {
				deckNo = view_.questDeckSelect.deckId,
				mainDeckNo = SimParamManager.mainDeckNo
			};
		}
		
		/// <summary>
		/// Called just before leaving. If the player's hunter no longer matches the leader of the
		/// selected deck, the deck is flagged and the hunter is taken from it.
		/// </summary>
		private void changePlayerHunter()
		{
			int deckNo = SimParamManager.jsonHome.userParam.deckNo;
			if (SimParamManager.jsonDeckDatas[deckNo - 1].hunterData[0] == SimParamManager.jsonPlayerData.hunter) {
				return;
			}
			
			requestChangeDeck_[deckNo - 1] = true;
			SimParamManager.jsonPlayerData.hunter = SimParamManager.jsonDeckDatas[deckNo - 1].hunterData[0];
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
		/// Does nothing when the shown deck is already main. Otherwise the selector and mainDeckNo
		/// change right away, and phase 600 sends the request.
		/// </summary>
		private void OnPressSetMainDeck(int buttonNo)
		{
			if (SimParamManager.mainDeckNo == view_.questDeckSelect.deckId) { return; }

			view_.mainDeckSelect.UpDate(view_.questDeckSelect.deckId - 1, true);
			SimParamManager.mainDeckNo = view_.questDeckSelect.deckId;
			mainDeckRequest_ = new SimSeqHttpRequestChangeEquip() {
				mainDeckNo = SimParamManager.mainDeckNo
			};
		}
		
		/// <summary>
		/// The dialog's request goes to cmdRequest_, and phase 101 handles its result.
		/// </summary>
		private void OnPressGearCategoryBonus(int buttonNo)
		{
			int deckNo = view_.questDeckSelect.deckId;
			cmdRequest_ = new SimSeqGearCategoryBonusDetailDialog(SimParamManager.jsonDeckDatas[deckNo-1].hunterData).request;
		}
		
		/// <summary>
		/// Opens the auto-select dialog over this window. equipDeckId_ makes
		/// requestStrongChangeEquip include this deck even when it is not flagged.
		/// </summary>
		private void OnPressStrongEdit(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimEquipSelectAutoDialogWindow(SimParamManager.jsonDeckDatas[view_.questDeckSelect.deckId - 1])
			};

			SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
			equipDeckId_ = view_.questDeckSelect.deckId;
		}
	
		/// <summary>
		/// Like requestChangeEquip, but it always creates a request, has no tutorial check, also
		/// includes the equipDeckId_ deck, and always sends the selected deck number. With no flags
		/// and equipDeckId_ 0, equip stays empty.
		/// </summary>
		private void requestStrongChangeEquip()
		{
			changeRequest_ = null;
			
			string equip = string.Empty;
			string[] deckName = new string[requestChangeDeck_.Count];

			DeckNameCheck();
			
			for (int i = 0; i < requestChangeDeck_.Count; i++) {
				deckName[i] = string.Empty;
				if (!requestChangeDeck_[i] && equipDeckId_ != i + 1) { continue; }
				requestChangeDeck_[i] = false;
				
				equip += (i + 1).ToString() + ",";
				SimJsonHunterData[] hunterData = SimParamManager.jsonDeckDatas[i].hunterData;
				for (int h = 0; h < hunterData.Length; h++) {
					SimJsonHunterData data = hunterData[h];
					
					equip += data.gender.ToString() + ",";
					equip += data.weapon.uniqueId.ToString() + ",";
					equip += data.helmet.uniqueId.ToString() + ",";
					equip += data.armor.uniqueId.ToString() + ",";
					equip += data.gauntlet.uniqueId.ToString() + ",";
					equip += data.npcAiType.ToString() + ",";

					int moncoreNum = SimParamManager.Max(data.moncoreWeapon.Length, data.moncoreHelmet.Length, data.moncoreArmor.Length, data.moncoreGauntlet.Length);
					equip += moncoreNum.ToString() + ",";
					for (int m = 0; m < moncoreNum; m++) {
						equip += (data.moncoreWeapon.Length > m ? data.moncoreWeapon[m].uniqueId.ToString() + "," : "0,");
						equip += (data.moncoreHelmet.Length > m ? data.moncoreHelmet[m].uniqueId.ToString() + "," : "0,");
						equip += (data.moncoreArmor.Length > m ? data.moncoreArmor[m].uniqueId.ToString() + "," : "0,");
						equip += (data.moncoreGauntlet.Length > m ? data.moncoreGauntlet[m].uniqueId.ToString() + "," : "0,");
					}
				}
				deckName[i] += (i + 1).ToString() + ",";
				deckName[i] += SimParamManager.jsonDeckDatas[i].name;
			}

			changeRequest_ = new SimSeqHttpRequestChangeEquip() {
				equip = equip,
				deckNo = SimParamManager.jsonHome.userParam.deckNo,
				mainDeckNo = SimParamManager.mainDeckNo
			};
			
			for (int i = 0; i < deckName.Length; i++) {
				if (deckName[i] != string.Empty) {
					changeRequest_.AddField("deckName", deckName[i]);
				}
			}
		}
		
		/// <summary>
		/// In the tutorial, only the first equip edit button stays usable; the others are disabled
		/// but kept visible, along with scrolling and the name field.
		/// </summary>
		private void TutorialEnable()
		{
			view_.buttonCopy.isEnable = false;
			view_.buttonAiType.isEnable = false;
			view_.buttonGearCategoryBonus.isEnable = false;
			
			foreach (var button in view_.buttonChanges) {
				button.isEnable = false;
				button.isDisplay = true;
			}
			
			int buttonNo = 0;
			foreach (var button in view_.buttonEquipEdits) {
				button.buttonNo = buttonNo;
				buttonNo++;
				if (button.buttonNo == 0) {
					continue;
				}
				button.isEnable = false;
				button.isDisplay = true;
			}
			
			foreach (var button in view_.modelButtonEquipEdits) {
				button.isEnable = false;
				button.isDisplay = true;
			}
			
			
			view_.questDeckSelect.buttonLeft.isEnable = false;
			view_.questDeckSelect.buttonRight.isEnable = false;
			
			view_.buttonStrongEdit.isEnable = false;
			
			
			view_.questDeckSelect.scrollView.enabled = false;
			
			view_.questDeckSelect.objectUserName.SetActive(false);
		}
		
		/// <summary>
		/// Returns true as soon as three gear entries have a base type above 110, and stops
		/// counting there.
		/// </summary>
		private bool CheckOmakase()
		{
			int weaponMaxNum = 0;
			foreach (var data in SimParamManager.jsonEquipDatas.gear) {
				if (data.GetBaseData().type > 110) {
					weaponMaxNum++;
					if (3 <= weaponMaxNum) {
						return true;
					}
				}
			}

			return false;
		}
		
		/// <summary>
		/// Opens the NPC action dialog and flags the shown deck. isClose stops phase 1 from sending
		/// before the dialog opens, and the next phase 0 refreshes the AI type.
		/// </summary>
		private void OnPressNpcActionDialog(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimDeckNpcActionDialogWindow(SimParamManager.jsonDeckDatas[view_.questDeckSelect.deckId - 1])
			};
			
			SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
			requestChangeDeck_[view_.questDeckSelect.deckId - 1] = true;
			equipDeckId_ = view_.questDeckSelect.deckId;
			isClose = true;
		}
		
		/// <summary>
		/// Both name arrays start from the server's names. This must run before DeckNameCheck,
		/// which indexes deckName_.
		/// </summary>
		private void DeckNameInit()
		{
			deckName_ = new string[SimParamManager.jsonDeckDatas.Length];
			initDeckName_ = new string[SimParamManager.jsonDeckDatas.Length];
			for (int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++) {
				deckName_[i] = SimParamManager.jsonDeckDatas[i].name;
				initDeckName_[i] = SimParamManager.jsonDeckDatas[i].name;
			}
		}
		
		/// <summary>
		/// Strips newlines from the name field and stores its text for the shown deck. Then every
		/// deck whose stored name differs takes the new name and is flagged for sending. It runs
		/// every frame in phase 1 and before each request is built.
		/// </summary>
		private void DeckNameCheck()
		{
			int nowDeckNo = view_.questDeckSelect.deckId - 1;
			SimTextUtil.ReplaceNewLine(view_.questDeckSelect.inputUserName);
			deckName_[nowDeckNo] = view_.questDeckSelect.inputUserName.value;
			for (int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++) {
				if (deckName_[i] != SimParamManager.jsonDeckDatas[i].name) {
					SimParamManager.jsonDeckDatas[i].name = deckName_[i];
					requestChangeDeck_[i] = true;
				}
			}
			view_.questDeckSelect.updateDeckName_(SimParamManager.jsonDeckDatas[nowDeckNo], false);
		}
		
		/// <summary>
		/// Restores every deck's name to the last confirmed value and redraws the shown deck's
		/// name.
		/// </summary>
		private void InitDeckNameError()
		{
			int nowDeckNo = view_.questDeckSelect.deckId - 1;
			for (int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++) {
				deckName_[i] = initDeckName_[i];
				SimParamManager.jsonDeckDatas[i].name = initDeckName_[i];
			}
			view_.questDeckSelect.updateDeckName_(SimParamManager.jsonDeckDatas[nowDeckNo], true);
		}

		/// <summary>
		/// After a successful send, the current names become the values a later error reverts to.
		/// </summary>
		private void InitDeckNameUpdate()
		{
			for (int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++) {
				initDeckName_[i] = SimParamManager.jsonDeckDatas[i].name;
			}
		}
	}
}
