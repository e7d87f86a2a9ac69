/*
 * Runs the gear awakening screen as a phase-driven state machine: cmdInput is polled repeatedly
 * and switches on phase, while the button handlers only record what was pressed in fields that
 * phase 1 reads. A normal awakening goes through a confirmation dialog (the 400s) and a server
 * request (the 100s). The short-time path (the 200s) starts as soon as
 * SimParamManager.shortTimeType holds a value other than None. On a zero response code, the cached
 * gold, souls or items, the gear's awake count and the deck equipment are adjusted, deck data is
 * fetched again (the 300s), and the window hands over to SimArousalAnimWindow.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation {
	public class SimArousalGearWindow : SimWindowBase {
		private const int MATERIAL_MAX = 10;

		/// <summary>
		/// View built in OnInitialize; its buttons feed the handlers below, and cmdShow refreshes
		/// it after an awakening.
		/// </summary>
		private SimArousalGearView view_;
		/// <summary>
		/// Result the window finishes with; the handlers set it, or phase 1 takes it from
		/// SimUIManager.inputResult, and cases 101 and 201 replace it with the request result.
		/// </summary>
		private SimWindowInputResult inputResult_;
		/// <summary>
		/// Request that the 100 and 200 phases wait on; requestGearAwake points it at the awake
		/// request.
		/// </summary>
		private SysCommandRequest cmdRequest_;
		/// <summary>
		/// Confirmation dialog opened by OnPressStart; case 401 reads its integer result.
		/// </summary>
		private SysCommandRequest cmdDialogRequest_;
		/// <summary>
		/// Gear being awakened; its awakeCount selects the next awake entry for costs, and it is
		/// passed on to the detail and animation windows.
		/// </summary>
		private SimJsonGearData originGearData_;
		/// <summary>
		/// Kept so that cases 101 and 201 can read the server response code from its request.
		/// </summary>
		private SimSeqHttpRequestGearAwake awakeRequest_;
		/// <summary>
		/// Deck re-fetch started in case 300 and polled until done in case 301.
		/// </summary>
		private SimSeqHttpRequestGetDeckData requestDeckData_;
		/// <summary>
		/// Set after a successful awakening, so that coming back to this window with Back refreshes
		/// the view.
		/// </summary>
		private bool isAwake_;
		private bool isBaseChange_;

		/// <summary>
		/// isChange is only handed to the view when OnInitialize creates it.
		/// </summary>
		public SimArousalGearWindow(SimJsonGearData gearData, bool isChange = true) {
			originGearData_ = gearData;
			isBaseChange_ = isChange;
		}

		public override SimViewBase OnInitialize() {
			menuTitle = SysTextData.GetText("equip_show_arousal");
			view_ = new SimArousalGearView(originGearData_, isBaseChange_);
			// Set to 0 here; phase 1 reads it and starts a short-time awakening for any value
			// other than None.
			SimParamManager.shortTimeType = 0;
			return view_;
		}

		public override void cmdInput() {
			switch(phase) {
				// Reset state; cases 101 and 401 also jump here to re-arm button input after a
				// failed request or a dismissed dialog.
				case 0:
					phase = 0; // init
					inputResult_ = null;
					cmdRequest_ = null;
					cmdDialogRequest_ = null;
					isAwake_ = false;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
					break;
				case 1:
					// Checked first, so a short-time choice wins over a pending request, dialog or
					// input result in the same call.
					if (SimParamManager.shortTimeType != (int)SimShortTimeType.None) {
						requestGearAwake(SimParamManager.shortTimeType);
						// phase is set to the block start and then incremented, so the next call
						// lands in case 201 while WaitRequest is pending; the other branches
						// follow the same pattern.
						phase = 200;
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						WaitRequest(cmdRequest_);
						phase++;
						break;
					}
					// Every branch that leaves phase 1 removes the callbacks first, because case 0
					// adds them again each time it runs.
					if (cmdRequest_ != null) {
						// 通常
						phase = 100;
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						WaitRequest(cmdRequest_);
						phase++;
						break;
					} else if (cmdDialogRequest_ != null) {
						phase = 400;
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						WaitRequest(cmdDialogRequest_);
						phase++;
						break;
					}
					// No handler result yet, so the UI manager's result is tried; if that is also
					// null, phase stays at 1 and the next call polls again.
					if (inputResult_ == null) {
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null) {
							break;
						}
					}
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					// Ends with the recorded result, for example Back from OnPressChange, or Open
					// for a detail or short-time window.
					Done(inputResult_);
					break;
				// Entered by goto from case 401 once the awake request is built; it repeats the
				// teardown and waits on cmdRequest_.
				case 100:
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdRequest_);
					phase++;
					break;
				case 101:
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					// Response code 0 counts as success. Gold and souls are deducted at the next
					// level's costs before OriginGearUpdate raises the matching gear's awakeCount,
					// so those lookups still use the current level.
					if (SimHttpUtil.GetResCode(awakeRequest_.request) == 0) {
						GoldUpDate();
						SoulArousalUpdate();
						OriginGearUpdate();
						isAwake_ = true;
						goto case 300;
					}
					// Any other code goes back to case 0, which clears the requests and re-enables
					// the buttons.
					goto case 0;
				case 200:
					phase = 200;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdRequest_);
					phase++;
					break;
				case 201:
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					// On success, the short-time cost (rainbow currency or a recipe item) is
					// deducted instead of gold and souls.
					if (SimHttpUtil.GetResCode(awakeRequest_.request) == 0) {
						ItemUpDate();
						OriginGearUpdate();
						isAwake_ = true;
					} else {
						// エラーのためボタン押下前の状態に戻す
						SimParamManager.shortTimeType = 0;
						// The rest of this branch repeats case 0 inline and leaves phase at 1.
						// shortTimeType was cleared just above because phase 1 starts a short-time
						// request for any value other than None.
						phase = 0; // init
						inputResult_ = null;
						cmdRequest_ = null;
						cmdDialogRequest_ = null;
						isAwake_ = false;
						addCallback_();
						SimUIManager.BeginAcceptButtonPress();
						phase++;
						break;
					}
					goto case 300;
				case 300:
					phase = 300;
					/// 専用デッキ情報再取得
					requestDeckData_ = new SimSeqHttpRequestGetDeckData();
					phase++;
					break;
				case 301:
					if (requestDeckData_ != null) {
						// Polled on each call until the request finishes; the result's deck list
						// and main deck number then replace the cached values.
						if (!requestDeckData_.request.isDone) {
							break;
						}
						SimParamManager.jsonDeckDatas = requestDeckData_.jsonResult.deckData;
						SimParamManager.mainDeckNo = requestDeckData_.jsonResult.mainDeckNo;
						requestDeckData_ = null;
						SimParamManager.isEvolveAwake = true;
					}
					// Reached both after the fetch and when no fetch exists; shortTimeType is
					// cleared before handing the same gear to the animation window.
					SimParamManager.shortTimeType = 0;
					Done(new SimWindowInputResult() { changeType = SimWindowChangeType.Next, nextWindow = new SimArousalAnimWindow(originGearData_), });
					break;
				case 400:
					phase = 400;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitRequest(cmdDialogRequest_);
					phase++;
					break;
				case 401:
					// A result of 2 builds the awake request and jumps to case 100, and 1 returns
					// to case 0. Any other value leaves phase at 401, so the result is read again
					// on the next call.
					var confirm = (int)cmdDialogRequest_.result;
					if (confirm == 2) {
						requestGearAwake();
						goto case 100;
					} else if (confirm == 1) {
						goto case 0;
					} else {
						break;
					}
				default:
					break;
			}
		}

		public override void cmdShow() {
			// args[0] carries the window change type this window is being shown with.
			var windowChangeType = (SimWindowChangeType)(int)args[0];
			// 進化後に戻ってきた場合はUpdate
			if (windowChangeType == SimWindowChangeType.Back && isAwake_) {
				view_.UpdateView(originGearData_);
			}

			SimUIManager.ticker.Setup(TickerDef.EQUIP_AROUSAL_CHECK);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		/// <summary>
		/// Must stay paired with removeCallback_ so that no handler is subscribed twice. Both
		/// short-time buttons share OnPressShort.
		/// </summary>
		private void addCallback_() {
			view_.arousalButton.startButton.onPressOn += OnPressStart;
			view_.arousalButton.changeButton.onPressOn += OnPressChange;
			view_.arousalButton.shortOneButton.onPressOn += OnPressShort;
			view_.arousalButton.shortTwoButton.onPressOn += OnPressShort;
			view_.arousalAbility.abilityButton.onPressOn += OnPressDetailAbility;
			view_.arousalAbility.afterAbilityButton.onPressOn += OnPressDetailAbilityAfter;
		}

		private void removeCallback_() {
			view_.arousalButton.startButton.onPressOn -= OnPressStart;
			view_.arousalButton.changeButton.onPressOn -= OnPressChange;
			view_.arousalButton.shortOneButton.onPressOn -= OnPressShort;
			view_.arousalButton.shortTwoButton.onPressOn -= OnPressShort;
			view_.arousalAbility.abilityButton.onPressOn -= OnPressDetailAbility;
			view_.arousalAbility.afterAbilityButton.onPressOn -= OnPressDetailAbilityAfter;
		}

		/// <summary>
		/// Counts the extra orb slots (orb index k + 4) that the next awake level opens and the
		/// current level does not. The first pass marks slots with orbSlotOpen[k] &gt; 0 in entry
		/// awakeCount + 1; the second counts marked slots whose orbSlotOpen[k] is 0 in entry
		/// awakeCount. Example: 8 orbs, awakeCount 1, entry 2 = {1,1,0,0} and entry 1 = {1,0,0,0}
		/// give marks {T,T,F,F} and a count of 1.
		/// </summary>
		private int getNeedMsgChangeCount() {
			bool[] isCnt = new bool[4];
			int i = 0;
			foreach(bool isNull in isCnt) {
				isCnt[i] = false;
				i++;
			}
			var cnt = 0;
			foreach(var args in SimBaseDataUtil.GetBaseData(originGearData_).awake) {
				for(int k = 0; k < originGearData_.orb.Length - 4; k++) {
					if(args.orbSlotOpen[k] > 0 && originGearData_.awakeCount + 1 == cnt) {
						isCnt[k] = true;
					}
				}
				cnt++;
			}
			cnt = 0;
			var msgCount = 0;
			foreach(var args in SimBaseDataUtil.GetBaseData(originGearData_).awake) {
				for(int k = 0; k < originGearData_.orb.Length - 4; k++) {
					if (isCnt[k] == true && originGearData_.awakeCount == cnt && args.orbSlotOpen[k] == 0) {
						msgCount++;
					}
				}
				cnt++;
			}
			return msgCount;
		}

		private void OnPressStart(int buttonNo) {
			var count = getNeedMsgChangeCount();
			// A positive count selects the dialog text that includes the count. The dialog request
			// is only stored here, and phase 1 picks it up.
			if (count > 0) {
				cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("equip_arousal_dialog_text2", count)).request;
			} else {
				cmdDialogRequest_ =  SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("equip_arousal_dialog_text")).request;
			}
		}

		private void OnPressChange(int buttonNo) {
			// Phase 1 picks this up and ends the window with Back.
			inputResult_ = new SimWindowInputResult() { changeType = SimWindowChangeType.Back };
		}

		private void OnPressShort(int buttonNo) {
			// Clamped to the last awake entry: with 5 entries and awakeCount 4, nextCnt is min(5,
			// 4) = 4.
			int nextCnt = Mathf.Min(originGearData_.awakeCount + 1, SimBaseDataUtil.GetBaseData(originGearData_).awake.Length - 1);
			inputResult_ = new SimWindowInputResult() { 
				changeType = SimWindowChangeType.Open, 
				nextWindow = new SimTimeShortDialogWindow(SimBaseDataUtil.GetBaseData(originGearData_).awake[nextCnt].shortRecipe, SimShortTimeCategory.Arousal)
			};
			// Reset so that phase 1 does not act on an earlier value; a value other than None seen
			// by a later poll starts the short-time request.
			SimParamManager.shortTimeType = (int)SimShortTimeType.None;
		}

		/// <summary>
		/// The default type None is the normal awakening. With uniqueId 0 the method returns after
		/// clearing awakeRequest_ and leaves cmdRequest_ as it was. Otherwise cmdRequest_ is
		/// pointed at the new request so that the 100 and 200 phases wait on it.
		/// </summary>
		private void requestGearAwake(int type = (int)SimShortTimeType.None) {
			awakeRequest_ = null;
			if (originGearData_.uniqueId == 0) {
				return;
			}
			awakeRequest_ = new SimSeqHttpRequestGearAwake ();
			awakeRequest_.target = originGearData_.uniqueId;
			awakeRequest_.type = type;
			cmdRequest_ = awakeRequest_.request;
		}

		/// <summary>
		/// Each soul in the next level's recipe is subtracted from the first owned soul whose
		/// base-data id matches its itemId; a recipe soul with no match changes nothing.
		/// </summary>
		private void SoulArousalUpdate() {
			var origin = SimBaseDataUtil.GetBaseData (originGearData_);
			foreach(var souls in origin.awake[originGearData_.awakeCount + 1].recipe) {
				for(int i = 0; i < SimParamManager.jsonEquipDatas.soul.Length; i++) {
					if (souls.itemId == SimBaseDataUtil.GetSoulBaseData (SimParamManager.jsonEquipDatas.soul [i].id).id) {
						SimParamManager.jsonEquipDatas.soul [i] .num -= souls.num;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Every cached gear with the same uniqueId gets its awakeCount raised by one and is
		/// written back into the deck hunters.
		/// </summary>
		private void OriginGearUpdate() {
			foreach(var args in SimParamManager.jsonEquipDatas.gear) {
				if (args.uniqueId == originGearData_.uniqueId) {
					args.awakeCount++;
					upDateEquipHunter(args);
				}
			}
		}

		/// <summary>
		/// Scans decks and hunters in order, checking weapon, helmet, armor and gauntlet. Only the
		/// first matching slot is replaced before returning; case 301 later reloads all decks from
		/// the server.
		/// </summary>
		private void upDateEquipHunter(SimJsonGearData gearData) {
			for(int i = 0; i < SimParamManager.jsonDeckDatas.Length; i++) {
				for(int j = 0; j < SimParamManager.jsonDeckDatas[i].hunterData.Length; j++) {
					if (SimParamManager.jsonDeckDatas [i].hunterData [j].weapon.uniqueId == gearData.uniqueId) {
						SimParamManager.jsonDeckDatas [i].hunterData [j].weapon = gearData;
						return;
					}
					if (SimParamManager.jsonDeckDatas [i].hunterData [j].helmet.uniqueId == gearData.uniqueId) {
						SimParamManager.jsonDeckDatas [i].hunterData [j].helmet = gearData;
						return;
					}
					if (SimParamManager.jsonDeckDatas [i].hunterData [j].armor.uniqueId == gearData.uniqueId) {
						SimParamManager.jsonDeckDatas [i].hunterData [j].armor = gearData;
						return;
					}
					if (SimParamManager.jsonDeckDatas [i].hunterData [j].gauntlet.uniqueId == gearData.uniqueId) {
						SimParamManager.jsonDeckDatas [i].hunterData [j].gauntlet = gearData;
						return;
					}
				}
			}
		}

		private void GoldUpDate() {
			// The gold cost comes from the next level's awake entry; ApplyToUI then pushes the
			// changed local value to the display.
			SimParamManager.jsonHome.userParam.gold -= SimBaseDataUtil.GetBaseData (originGearData_).awake [originGearData_.awakeCount + 1].gold;
			SimUserParamUtil.ApplyToUI();
		}

		private void ItemUpDate() {
			// Uses the same clamp as OnPressShort, so the cost matches the recipe that was passed
			// to the short-time dialog.
			int nextCount = Mathf.Min(originGearData_.awakeCount + 1, SimBaseDataUtil.GetBaseData(originGearData_).awake.Length - 1);
			// Item id used in the rainbow case; the else branch replaces it with the recipe's
			// item.
			int itemId = 10000002;
			int num = SimBaseDataUtil.GetBaseData(originGearData_).awake[nextCount].shortRecipe.rainbowNum;
			if(SimParamManager.shortTimeType == (int)SimShortTimeType.Rainbow) {
				// cp drops by the whole cost, while the free/paid split below decides which
				// rainbow balance covers it.
				SimParamManager.jsonHome.userParam.cp -= num;
				// 虹結晶 無償優先
				if (SimParamManager.jsonHome.userParam.rainbowGearFree >= num) {
					SimParamManager.jsonHome.userParam.rainbowGearFree = SimParamManager.jsonHome.userParam.rainbowGearFree - num;
				} else {
					// Free takes the whole cost when it can. Example: free 3, paid 10 and a cost
					// of 5 leave paid at 10 - (5 - 3) = 8 and free at 0.
					SimParamManager.jsonHome.userParam.rainbowGearPaid = SimParamManager.jsonHome.userParam.rainbowGearPaid - (num - SimParamManager.jsonHome.userParam.rainbowGearFree);
					SimParamManager.jsonHome.userParam.rainbowGearFree = 0;
				}
				// ローカルのパラメーターを書き換えてからUI更新
				SimUserParamUtil.ApplyToUI();
			} else {
				itemId = SimBaseDataUtil.GetBaseData(originGearData_).awake[nextCount].shortRecipe.itemId;
				num = SimBaseDataUtil.GetBaseData(originGearData_).awake[nextCount].shortRecipe.num;
			}
			// The first item entry with the chosen id loses num; in the rainbow case that is the
			// rainbow cost under the fixed id set above.
			for(int i = 0; i < SimParamManager.jsonItemGet.items.Length; i++) {
				if (SimParamManager.jsonItemGet.items [i].id == itemId) {
					SimParamManager.jsonItemGet.items [i].num -= num;
					break;
				}
			}
		}

		/// <summary>
		/// Detail dialog for the gear at its current level.
		/// </summary>
		private void OnPressDetailAbility(int buttonNo) {
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimGearDetailDialogWindow(originGearData_, true)
			};
		}

		private void OnPressDetailAbilityAfter(int buttonNo) {
			// Builds a separate preview gear at the same id and level with awakeCount + 1, copying
			// awake and exceedLimit, so the detail dialog shows the next level without touching
			// originGearData_'s count.
			var afterGearData = SimGearLevelUtil.CreateGearData (originGearData_.id, originGearData_.level);
			afterGearData.awakeCount = originGearData_.awakeCount + 1;
			afterGearData.awake = originGearData_.awake;
			afterGearData.exceedLimit = originGearData_.exceedLimit;
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimGearDetailDialogWindow(afterGearData, true)
			};
		}
	}
}
