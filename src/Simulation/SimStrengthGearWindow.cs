/*
 * Drives the gear strengthening screen, where a target gear consumes up to ten material gears for
 * experience, gold cost and limit-break counts. The selection lives in
 * SimParamManager.strengthParameter, which the view, the material-select window and the
 * random-strength window share. Each refresh (ExpCaluculation, ExpSetup, GoldSetup, SetupStrength,
 * strengthButtonUpdate) reads it back from there. cmdInput is a phase machine: phase 0 wires
 * buttons and redraws, phase 1 polls button results and pending dialog or merge requests, and the
 * numbered wait phases resolve them. A successful merge opens an animation window and sets isAnim,
 * so the Back path in cmdShow adopts the merged gear and the next phase 0 reloads equipment and
 * deck data before input resumes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DRAROTEC;
using Simulation;

namespace Simulation
{
	public class SimStrengthGearWindow : SimWindowBase
	{
		/// <summary>
		/// Number of material slots; the shared material array and the random candidate buffer are
		/// both sized by it.
		/// </summary>
		private const int MATERIAL_MAX = 10;
		/// <summary>
		/// Candidates picked by SetMaterialGear, sorted by experience, that are poured into empty
		/// material slots.
		/// </summary>
		SimJsonGearData[] randomMaterialGear_ = new SimJsonGearData[MATERIAL_MAX];
		/// <summary>
		/// Filtered inventory entries with their precomputed experience; rebuilt on each random
		/// fill and also used to skip duplicates while filtering.
		/// </summary>
		private List<SimMaterialGearInfo> _materialGears = new List<SimMaterialGearInfo> ();

		SimStrengthGearView view_;
		SimWindowInputResult inputResult_;
		/// <summary>
		/// Pending requests: cmdRequest_ holds the confirm dialog shown before a merge or after an
		/// empty random fill, cmdDialogRequest_ the limit-break overflow dialog, and
		/// cmdMageRequest_ the merge HTTP request. Phase 1 routes to the matching wait phase when
		/// one is non-null.
		/// </summary>
		SysCommandRequest cmdRequest_;
		SysCommandRequest cmdDialogRequest_;
		SysCommandRequest cmdMageRequest_;
		SimJsonGearData originGearData_;
		SimJsonGearData randomGearData_;
		SimSeqHttpRequestGearMerge meargeRequest_;
		SimSeqHttpRequestGetEquipData equipData_;
		SimSeqHttpRequestChangeEquip changeEquip_;
		/// <summary>
		/// Set after a successful merge; cmdShow uses it to adopt the merged gear and phase 0 uses
		/// it to reload equipment data once.
		/// </summary>
		bool isAnim = false;
		/// <summary>
		/// When false, a change-equip request for the current deck follows the equipment reload
		/// after a merge.
		/// </summary>
		bool isBaseChange_ = true;
		SimJsonGearMerge powerUpGeaMerge_;
		/// <summary>
		/// Random-fill settings loaded and saved through SimStrengthMemorize: which rarity flags
		/// qualify, whether to sort highest experience first, and whether a random fill is pending.
		/// </summary>
		SimStrengthDialogCondition strengthCondition_;
		bool isOrder_;
		bool isRandom_;

		private class SimMaterialGearInfo
		{
			public int id;
			public long uniqueId;
			public int exp;
		}

		/// <summary>
		/// isChange defaults to true; passing false makes the window send a change-equip request
		/// after each post-merge data reload.
		/// </summary>
		public SimStrengthGearWindow(SimJsonGearData gearData, bool isChange = true)
		{
			originGearData_ = gearData;
			isBaseChange_ = isChange;
		}

		/// <summary>
		/// ビュー初期化
		/// </summary>
		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText ("equip_show_strength");

			// A fresh parameter with ten empty slots and zero gold and experience replaces
			// whatever was stored before, then the target is set to the gear passed to the
			// constructor.
			SimStrengthParameter param = new SimStrengthParameter ();
			param.materialGear = new SimJsonGearData[MATERIAL_MAX];
			param.strengthGear = new SimJsonGearData ();
			param.needGold = 0;
			param.getExp = 0;
			param.scrollPosition = Vector3.zero;
			param.scrollOffset = Vector2.zero;
			SimParamManager.strengthParameter = param;
			SimParamManager.strengthParameter.strengthGear = originGearData_;

			view_ = new SimStrengthGearView (originGearData_, isBaseChange_);
			return view_;
		}

		/// <summary>
		/// View作成
		/// </summary>
		public override void cmdCreate()
		{
			// Phase 0 only advances, phase 1 waits for the view's own creation command, and phase
			// 2 redraws slots, gauge, gold, stats and the start button once the view exists.
			switch (phase)
			{
			case 0:
				++phase;
				break;
			case 1:
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
			case 2:
				view_.MaterialGearIconSetup ();
				ExpSetup ();
				GoldSetup ();
				// The second argument is false when the level reached with the selected experience
				// equals the current level, so the stats preview shows a change only when the
				// level would rise.
				view_.equipGearStrength.SetupStrength (LimitSetGearData (),originGearData_.level == SimGearLevelUtil.getLevelExp_(LimitSetGearData (),SimParamManager.strengthParameter.getExp)
					? false : true, ExceedLimitCount (), originGearData_.level);
				view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate ();
				Done ();
				break;
			}
		}

		public override void cmdShow()
		{
			// args[0] carries how this window was reached. Returning with Back after a merge first
			// replaces the target with the merged gear, then slots, button, gauge and gold are
			// redrawn from the shared parameter.
			SimWindowChangeType type = (SimWindowChangeType)args [0];
			if (type == SimWindowChangeType.Back) {
				if (isAnim) {
					GearUpdate (powerUpGeaMerge_);
				}
				view_.MaterialGearIconSetup ();
				view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate ();
				ExpSetup ();
				GoldSetup ();
			}
			SimUIManager.ticker.Setup (10035);
			SelfCommand (base.cmdShow,args [0]);
			Done ();
		}

		public override void cmdInput()
		{
			// Wait phases come in pairs: the first unsubscribes buttons and starts waiting, the
			// second reads the result after ++phase. Each entry sets phase itself because it is
			// also reached by goto from other cases.
			const int PHASE_WAIT = 100;
			const int PHASE_WAIT_RESULT = 101;
			const int PHASE_WAIT_DIALOG = 300;
			const int PHASE_WAIT_DIALOG_RESULT = 301;
			const int PHASE_WAIT_STRENGTH = 200;
			const int PHASE_WAIT_STRENGTH_RESULT = 201;
			const int PHASE_GET_EQUIP_DATA = 202;
			const int PHASE_SET_EQUIP_DATA = 203;
			const int PHASE_INPUT_END = 400;
			switch (phase)
			{
			case 0:
				phase = 0;
				inputResult_ = null;
				cmdRequest_ = null;
				cmdMageRequest_ = null;
				cmdDialogRequest_ = null;
				// After a merge the input loop is diverted to reload equipment; that path ends
				// back here with isAnim already cleared.
				if(isAnim)
				{
					isAnim = false;
					equipData_ = new SimSeqHttpRequestGetEquipData ();
					goto case PHASE_GET_EQUIP_DATA;
				}
				isAnim = false;
				view_.MaterialGearIconSetup();
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate ();
				ExpSetup ();
				GoldSetup ();
				view_.equipGearStrength.SetupStrength (LimitSetGearData (),originGearData_.level == SimGearLevelUtil.getLevelExp_(LimitSetGearData (),SimParamManager.strengthParameter.getExp)
					? false : true, ExceedLimitCount (), originGearData_.level);
				// Loading the settings on each entry lets phase 1 act on a saved isRandom_ flag.
				SimStrengthMemorize.Load (ref strengthCondition_, ref isOrder_, ref isRandom_);
				++phase;
				break;
			case 1:
				// The flag is cleared and saved before filling so the fill runs once per request;
				// SetMaterialGear may set cmdRequest_, which the checks below then handle in the
				// same pass.
				if (isRandom_) {
					isRandom_ = false;
					SimStrengthMemorize.Save (strengthCondition_, isOrder_, isRandom_);
					SetMaterialGear ();
				}
				if (cmdDialogRequest_ != null) {
					goto case PHASE_WAIT_DIALOG;
				}
				if (cmdRequest_ != null) {
					goto case PHASE_WAIT;
				}
				if (cmdMageRequest_ != null) {
					goto case PHASE_WAIT_STRENGTH;
				}
				// Button handlers fill inputResult_ directly; otherwise the UI manager's result is
				// polled each call until one arrives.
				if (inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) {
						break;
					}
				}

				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;
				
			case PHASE_WAIT:
				phase = PHASE_WAIT;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdRequest_);
				++phase;
				break;
			case PHASE_WAIT_RESULT:
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				// Dialog result 2 proceeds to the merge, and 1 returns to phase 0 to redraw and
				// accept input again. Any other value ends input only when a window result exists.
				int result = (int)cmdRequest_.result;
				if( result == 2 )
				{
					requestChangeEquip();
					goto case PHASE_WAIT_STRENGTH;
				}
				else if( result == 1 )
				{
					goto case 0;
				}
				else{
					if( inputResult_ != null ) {
						Done (inputResult_);
						break;
					}
				}

				break;
			case PHASE_WAIT_DIALOG:
				phase = PHASE_WAIT_DIALOG;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdDialogRequest_);
				++phase;
				break;
			case PHASE_WAIT_DIALOG_RESULT:
				int dialogResult = (int)cmdDialogRequest_.result;
				// Callbacks are subscribed again so that the wait phase reached next, which
				// unsubscribes and ends button acceptance, starts from a subscribed state.
				// MageCheck then either raises a confirm dialog or builds the merge request
				// directly.
				if (dialogResult == 2) {
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					MageCheck();
					if(cmdRequest_ != null){
						goto case PHASE_WAIT;
					}else{
						goto case PHASE_WAIT_STRENGTH;
					}
				} else if (dialogResult == 1) {
					goto case 0;
				}
				break;

			case PHASE_WAIT_STRENGTH:
				phase = PHASE_WAIT_STRENGTH;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdMageRequest_);
				++phase;
				break;
			case PHASE_WAIT_STRENGTH_RESULT:
				inputResult_ = cmdMageRequest_.result as SimWindowInputResult;
				SimJsonGearMerge jsonGear = (SimJsonGearMerge)cmdMageRequest_.result;

				// Response code 0 means the merge succeeded. The next window shows the merged gear
				// with its isGreate flag and whether the limit-break count differs from the
				// pre-merge target.
				if (SimHttpUtil.GetResCode(cmdMageRequest_) == 0) {
					inputResult_ = new SimWindowInputResult () {
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimStrengthAnimWindow (jsonGear.gear, jsonGear.isGreate,
							jsonGear.gear.exceedLimit != SimParamManager.strengthParameter.strengthGear.exceedLimit ? true : 
							false, false)
					};

					isAnim = true;
					powerUpGeaMerge_ = jsonGear;


					// Gold is deducted locally by the needGold computed for the consumed materials
					// and pushed to the UI, rather than reloaded.
					SimParamManager.jsonHome.userParam.gold -= SimParamManager.strengthParameter.needGold;
					SimUserParamUtil.ApplyToUI ();
				}
				if (inputResult_ != null) {
					Done (inputResult_);
					break;
				}
				// On a failed merge inputResult_ stays null from the cast above, so input restarts
				// at phase 0.
				goto case 0;
			case PHASE_GET_EQUIP_DATA:
				phase = PHASE_GET_EQUIP_DATA;
				// Polls until the equipment request finishes. It then stores the inventory, sets
				// the gear count from its length and refreshes the hunters holding the merged
				// gear.
				if (equipData_ != null) {
					if (equipData_.request.isDone == false) {
						break;
					}
					SimParamManager.jsonEquipDatas = equipData_.jsonResult;
					SimParamManager.jsonHome.userParam.gear = SimParamManager.jsonEquipDatas.gear.Length;

					upDatePlayerHunter ();

					equipData_ = null;
					if (isBaseChange_ == false) {
						// An empty equip string is sent for the current deck; PHASE_SET_EQUIP_DATA
						// waits for it and stores the returned deck data.
						changeEquip_ = new SimSeqHttpRequestChangeEquip() {
							equip = string.Empty,
							deckNo = SimParamManager.jsonHome.userParam.deckNo
						};
						++phase;
					} else {
						goto case 0;
					}
				}
				break;
			case PHASE_SET_EQUIP_DATA:
				if (changeEquip_ != null) {
					if (changeEquip_.request.isDone == false) {
						break;
					}
					SimParamManager.jsonDeckDatas = changeEquip_.jsonResult.deckData;
					changeEquip_ = null;
					goto case 0;
				}
				break;

			case PHASE_INPUT_END:
				// Fills empty slots randomly and saves the settings, then resets phase so the next
				// call redraws through phase 0.
				phase = PHASE_INPUT_END;
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				SetMaterialGear ();
				SimStrengthMemorize.Save (strengthCondition_, isOrder_, isRandom_);

				phase = 0;
				break;
			}
		}

		private void addCallback_()
		{
			// Subscribes every button of the screen, and removeCallback_ unsubscribes the same
			// set. Each wait phase calls removeCallback_, so presses are ignored while a dialog or
			// request is pending.
			view_.randomButton.onPressOn += OnPressRandom;
			view_.equipStrengthButton.startButton.onPressOn += OnPressStartStrength;
			view_.equipStrengthButton.changeButton.onPressOn += OnPressChangeOrigin;
			foreach (SimUIButton button in view_.equipMaterialGear.materialGearButton) {
				button.onPressOn += OnPressMaterialChange;
			}

			// Material icon subscription is kept separate so SetMaterialGear can subscribe the
			// icons again after redrawing them; null icon entries are skipped.
			addCallbackMaterialIcon ();
		}

		private void addCallbackMaterialIcon()
		{
			foreach (GameObject go in view_.goMaterialIcon) {
				if (go != null) {
					go.GetComponent<SimUIButton> ().onPressOn += OnPressMaterialChange;
				}
			}
		}

		private void removeCallback_()
		{
			view_.randomButton.onPressOn -= OnPressRandom;
			view_.equipStrengthButton.startButton.onPressOn -= OnPressStartStrength;
			view_.equipStrengthButton.changeButton.onPressOn -= OnPressChangeOrigin;
			foreach (SimUIButton button in view_.equipMaterialGear.materialGearButton) {
				button.onPressOn -= OnPressMaterialChange;
			}
			foreach (GameObject go in view_.goMaterialIcon) {
				if (go != null) {
					go.GetComponent<SimUIButton> ().onPressOn -= OnPressMaterialChange;
				}
			}
		}

		private void OnPressRandom(int buttonNo)
		{
			// Raises raycast priority to the dialog layer, then opens the random-strength window
			// over this one with an Open transition.
			SysUIPanelManager.PushRaycastPriority (SysUILayerId.Dialog);
			inputResult_ = new SimWindowInputResult () {
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimRandomStrengthWindow (false)
			};
		}

		private bool IsRandamMaterialSelect(SimJsonGearData gearData)
		{
			SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData (gearData);
			// 素材ギアに選択したギアは選択から除外
			foreach (SimJsonGearData material in SimParamManager.strengthParameter.materialGear) {
				if (material == null) {
					break;
				}
				if (gearData.uniqueId == material.uniqueId) {
					return false;
				}
			}
			// モンスターの素材ギア以外は選択から除外
			if (baseData.id == 1110000000 ||
				baseData.id == 1130000000 ||
				baseData.id == 1140000000 ||
				baseData.id == 1010000000 ||
				baseData.id == 1020000000 ||
				baseData.id == 1030000000)
			{
				return false;
			}

			if (gearData.uniqueId == originGearData_.uniqueId ||
				gearData.favorite) {
				return false;
			}
			if (checkEquipHunter(gearData) != null)
			{
				return false;
			}
			if (baseData.rarity > 2) {
				return false;
			}
			if (gearData.awakeCount > 0) {
				return false;
			}
			if (baseData.purpose == 3) {
				return false;
			}
			if (baseData.purpose == 4) {
				return false;
			}
			if (baseData.purpose == 5) {
				return false;
			}

				
			return true;
		}

		private void OnPressStartStrength(int buttonNo)
		{
			// When the materials would push the limit-break count past its maximum, a yes/no
			// dialog goes to cmdDialogRequest_ and phase 1 waits on it. Otherwise the rarity and
			// orb checks run at once.
			if (IsMageLimit ()) {
				cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo (SysTextData.GetText ("equip_streng_text01"), SysUIPanelId.Dialog).request;
				return;
			}
			MageCheck ();
		}

		private void MageCheck()
		{
			// Any material of rarity 4 or higher gives the base warning, with the orb warning
			// appended when a material also carries orbs. Orbs alone give the orb-only warning.
			// Either dialog goes to cmdRequest_, and with neither condition the merge request is
			// built directly.
			string text = SysTextData.GetText ("equip_mage_error_text01");
			if (IsMageSR ()) {

				if (IsMageOrb ()) {
					text += "\n\n" + SysTextData.GetText ("equip_orb_error_text01");
				}
				cmdRequest_ = SimSeqMessageDialog.CreateYesNo (text, SysUIPanelId.Dialog).request;
			} else {
				if (IsMageOrb ()) {
					cmdRequest_ = SimSeqMessageDialog.CreateYesNo (SysTextData.GetText ("equip_orb_error_text02"), SysUIPanelId.Dialog).request;
				} else {
					requestChangeEquip ();
				}
			}
		}


		private void OnPressChangeOrigin(int buttonNo)
		{
			// A Back transition leaves this window for the previous one.
			inputResult_ = new SimWindowInputResult () {
				changeType = SimWindowChangeType.Back,
			};
		}

		private void OnPressMaterialChange(int buttonNo)
		{
			// Any material slot or icon opens the material select window; the pressed button
			// number is not used.
			inputResult_ = new SimWindowInputResult () {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimStrengthMaterialSelectWindow (0)
			};
		}

		private void ExpSetup()
		{
			// Exp thresholds from getLimitLevelExp are cumulative per level. With a threshold of
			// 100 for the previous level, 300 for the current one and 150 exp, nextExp is 150 and
			// the base gauge shows 50/200 = 0.25. Gaining 100 exp previews (50+100)/200 = 0.75,
			// and larger gains clamp to 1.
			int nextExp = SimGearLevelUtil.getLimitLevelExp (originGearData_.level,SimBaseDataUtil.GetBaseData (originGearData_).rarity) - originGearData_.exp;
			// Level 1 or lower uses level 0 as the previous threshold.
			int originLevel = originGearData_.level - 1;
			if (originLevel < 0) {
				originLevel = 0;
			}
			float maxLevelExp = SimGearLevelUtil.getLimitLevelExp (originGearData_.level,SimBaseDataUtil.GetBaseData (originGearData_).rarity)
					- SimGearLevelUtil.getLimitLevelExp (originLevel,SimBaseDataUtil.GetBaseData (originGearData_).rarity);
			float originExp = originGearData_.exp - SimGearLevelUtil.getLimitLevelExp (originLevel,SimBaseDataUtil.GetBaseData (originGearData_).rarity);
			view_.equipGearExpGauge.expSlider.value = originExp / maxLevelExp;

			float exp = (originExp + SimParamManager.strengthParameter.getExp)/maxLevelExp;
			if (SimParamManager.strengthParameter.getExp <= 0) {
				exp = 0;
			}
			if (exp > 1) {
				exp = 1;
			}
			view_.equipGearExpGauge.expNextLevelSlider.value = exp;
			view_.equipGearExpGauge.getExpLabel.text = "+" + SimParamManager.strengthParameter.getExp;
			view_.equipGearExpGauge.nextLevelExpLabel.text = nextExp.ToString ();
			// When no level cap is left to climb and no material raises it, the remaining exp is
			// shown as a dash.
			if (StrengthLimitCheck () == false) {
				view_.equipGearExpGauge.nextLevelExpLabel.text = "-";
			}
		}

		private void GoldSetup()
		{
			Color color = new Color ();
			// The label is red when the player's gold is below the cost and yellow-orange
			// otherwise; it always shows needGold.
			if (SimParamManager.jsonHome.userParam.gold < SimParamManager.strengthParameter.needGold) {
				color = new Color (0.9529f, 0.1686f, 0.1686f);
			} else {
				color = new Color (1, 0.7647f, 0);
			}
			view_.equipMaterialGear.needGoldLabel.color = color;
			view_.equipMaterialGear.needGoldLabel.text = SimParamManager.strengthParameter.needGold.ToString ();
		}

		private void requestChangeEquip()
		{
			// Builds the merge request, despite its name. It returns without a request when the
			// first slot has no unique id, leaving cmdMageRequest_ as it was.
			meargeRequest_ = null;
			string materialUnitID = string.Empty;
			if (SimParamManager.strengthParameter.materialGear [0].uniqueId == 0) {
				return;
			}
			meargeRequest_ = new SimSeqHttpRequestGearMerge ();
			// Slots are filled front to back, so the first null ends the list. Ids 11 and 12 give
			// the sacrifice string "11,12,".
			foreach (SimJsonGearData materialGear in SimParamManager.strengthParameter.materialGear) {
				if (materialGear == null) {
					break;
				}
				materialUnitID += materialGear.uniqueId.ToString () + ",";
			}
			if (meargeRequest_ != null) {
				meargeRequest_.target = SimParamManager.strengthParameter.strengthGear.uniqueId;
				meargeRequest_.sacrifice = materialUnitID;
				cmdMageRequest_ = meargeRequest_.request;
			}
		}

		private void GearUpdate(SimJsonGearMerge jsonMerge)
		{
			// Clears all materials, gold and exp and makes the merged gear both the origin and the
			// shared target, so the screen continues from the post-merge gear.
			SimStrengthParameter param = new SimStrengthParameter ();
			param.materialGear = new SimJsonGearData[MATERIAL_MAX];
			param.strengthGear = new SimJsonGearData ();
			param.needGold = 0;
			param.getExp = 0;
			SimParamManager.strengthParameter = param;
			originGearData_ = jsonMerge.gear;
			SimParamManager.strengthParameter.strengthGear = originGearData_;
			view_.equipGearStrength.Setup (originGearData_);
		}


		private int ExceedLimitCount()
		{
			// Starts from the target's current limit-break count and adds one per material that
			// matches by gear id, by monster and type, or by related monster and type. The total
			// is clamped at the base maximum: with count 1, maximum 3 and three matches it goes 2,
			// 3, then 4 is cut to 3 and the loop stops.
			SimJsonGearData gearData = SimParamManager.strengthParameter.strengthGear;
			SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData (gearData);
			if (gearData == null) {
				return 0;
			}
			int count = gearData.exceedLimit;
			foreach (SimJsonGearData materialGear in SimParamManager.strengthParameter.materialGear) {
				if (materialGear == null) {
					break;
				}
				if ((gearData.id == materialGear.id && gearData.id != 0) ||
					(baseData.monsterId == SimBaseDataUtil.GetBaseData (materialGear).monsterId && baseData.type == SimBaseDataUtil.GetBaseData (materialGear).type && gearData.id != 0) ||
					IsSameMonsterId (baseData, SimBaseDataUtil.GetBaseData (materialGear), gearData.id)) {
					count++;
					if (count > SimBaseDataUtil.GetBaseData (gearData).exceedLimitMax) {
						count = SimBaseDataUtil.GetBaseData (gearData).exceedLimitMax;
						break;
					}
				}
			}
			return count;
		}

		private bool IsSameMonsterId(SimJsonGearBaseData strBase,SimJsonGearBaseData materialBase,int gearId)
		{
			// True when the material's monster is in the target's related-monster list, the types
			// are equal and the target gear id is non-zero.
			foreach (int id in strBase.sameMonsterIds) {
				if (materialBase.monsterId == id &&
					strBase.type == materialBase.type && gearId != 0) {
					return true;
				}
			}
			return false;
		}

		private bool IsMageSR()
		{
			// True as soon as any filled slot has base rarity 4 or higher.
			foreach (SimJsonGearData materialGear in SimParamManager. strengthParameter.materialGear) {
				if (materialGear == null) {
					break;
				}
				if (SimBaseDataUtil.GetBaseData (materialGear).rarity >= 4) {
					return true;
				}
			}
			return false;
		}

		private bool IsMageOrb()
		{
			// True when any filled slot holds an orb with a non-zero unique id; null orb entries
			// are skipped.
			foreach (SimJsonGearData materialGear in SimParamManager. strengthParameter.materialGear) {
				if (materialGear == null) {
					break;
				}
				foreach (SimJsonOrbData orb in materialGear.orb) {
					if (orb == null) {
						continue;
					}
					if (orb.uniqueId != 0) {
						return true;
					}
				}
			}
			return false;
		}

		private bool IsMageLimit()
		{
			// Counts matches like ExceedLimitCount but without clamping, and reports overflow.
			// With count 2, maximum 3 and two matching materials, 2 + 2 > 3 gives true.
			SimJsonGearData gearData = SimParamManager.strengthParameter.strengthGear;
			int limitCount = 0;
			foreach (SimJsonGearData materialGear in SimParamManager. strengthParameter.materialGear) {
				if (materialGear == null) {
					break;
				}
				if (SimBaseDataUtil.GetBaseData (materialGear).id == gearData.id ||
					(SimBaseDataUtil.GetBaseData (gearData).monsterId == SimBaseDataUtil.GetBaseData (materialGear).monsterId && SimBaseDataUtil.GetBaseData (gearData).type == SimBaseDataUtil.GetBaseData (materialGear).type && gearData.id != 0) ||
					IsSameMonsterId(SimBaseDataUtil.GetBaseData (gearData),SimBaseDataUtil.GetBaseData (materialGear),gearData.id)) {
					limitCount++;
				}
			}
			if (gearData.exceedLimit + limitCount > SimBaseDataUtil.GetBaseData (gearData).exceedLimitMax) {
				return true;
			}
			return false;
		}


		private void ExpCaluculation()
		{
			// Each material costs (target level + material level) × 100, so target level 10 with
			// materials at 1 and 5 costs 1100 + 1500 = 2600 gold. Both totals are written back to
			// the shared parameter for the gauge, the gold label and the button checks.
			int needMoney = 0;
			int getExp = 0;
			foreach (SimJsonGearData materialGear in SimParamManager.strengthParameter.materialGear) {
				if (materialGear == null) {
					break;
				}
				SimJsonGearBaseData materialBase = SimBaseDataUtil.GetBaseData (materialGear);
				needMoney += (SimParamManager.strengthParameter.strengthGear.level + materialGear.level) * 100;
				getExp += GetGearExp (materialBase, materialGear.level);
			}
			SimParamManager.strengthParameter.needGold = needMoney;
			SimParamManager.strengthParameter.getExp = getExp;
		}

		private int GetGearExp(SimJsonGearBaseData baseData,int level)
		{
			// Bonus rates from game base data are added when the material shares the target's
			// monster, and when it shares the target's type or both types are above 110. With a
			// base value of 100 and a total bonus of 0.5 the result is 100 + 50 = 150; the bonus
			// part is truncated to an int.
			float bonus = 0;
			if (baseData.monsterId == SimBaseDataUtil.GetBaseData (SimParamManager.strengthParameter.strengthGear).monsterId) {
				bonus += SimParamManager.jsonGameBaseData.levelBaseData.gearSameMonsterBonus;
			}
			if (baseData.type == SimBaseDataUtil.GetBaseData (SimParamManager.strengthParameter.strengthGear).type ||
				(baseData.type > 110 && SimBaseDataUtil.GetBaseData (SimParamManager.strengthParameter.strengthGear).type > 110)) {
				bonus += SimParamManager.jsonGameBaseData.levelBaseData.gearSamePartsBonus;
			}
			return SimGearLevelUtil.getGearExp(baseData,level) + 
				(int)(SimGearLevelUtil.getGearExp(baseData,level) * bonus);
		}

		private SimJsonHunterData checkEquipHunter(SimJsonGearData gearData)
		{
			// Searches every deck's hunters for the gear in the weapon, helmet, armor or gauntlet
			// slot and returns the first hunter holding it, or null.
			foreach (SimJsonDeckData deckData in SimParamManager.jsonDeckDatas)
			{
				foreach(SimJsonHunterData hunterData in deckData.hunterData)
				{
					if (hunterData.weapon.uniqueId == gearData.uniqueId)
					{
						return hunterData;
					}
					if (hunterData.helmet.uniqueId == gearData.uniqueId)
					{
						return hunterData;
					}

					if (hunterData.armor.uniqueId == gearData.uniqueId)
					{
						return hunterData;
					}
					if (hunterData.gauntlet.uniqueId == gearData.uniqueId)
					{
						return hunterData;
					}
				}
			}
			return null;
		}
	
		private SimJsonGearData checkSelectGear(SimJsonGearData gearData)
		{
			foreach (SimJsonGearData checkGearData in randomMaterialGear_) {
				if (checkGearData == null) {
					break;
				}
				if (checkGearData.uniqueId == gearData.uniqueId) {
					return checkGearData;
				}
				
			}
			return null;
		}


		private bool IsMaterialGearListIn(SimJsonGearData gearData,int phase)
		{
			SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData (gearData);
			// すでに選択されていたら処理終了
			if (checkSelectGear(gearData) != null){
				return false;
			}

			if (phase == 0 && baseData.purpose == 2 &&
				baseData.rarity == 2) {
				return true;
			}

			if (phase == 1 && baseData.purpose == 2 &&
				baseData.rarity == 1) {
				return true;
			}
			if (phase == 2 && baseData.purpose == 2 &&
				baseData.rarity == 1) {
			}

			if (phase == 3 && baseData.familia == SimBaseDataUtil.GetBaseData (SimParamManager.strengthParameter.strengthGear).familia &&
				baseData.rarity == 2) {
				return true;
			}
			if (phase == 4 && baseData.rarity == 2) {
				if (baseData.type == SimBaseDataUtil.GetBaseData (SimParamManager.strengthParameter.strengthGear).type) {
					return true;
				}
				if (baseData.type > 110 && baseData.type >= SimBaseDataUtil.GetBaseData (SimParamManager.strengthParameter.strengthGear).type) {
					return true;
				}
			}
			if (phase == 5 && baseData.rarity == 2) {
				return true;
			}
			if (phase == 6 && baseData.familia == SimBaseDataUtil.GetBaseData (SimParamManager.strengthParameter.strengthGear).familia &&
				baseData.rarity == 1) {
				return true;
			}
			if (phase == 7 && baseData.rarity == 1) {
				if (baseData.type == SimBaseDataUtil.GetBaseData (SimParamManager.strengthParameter.strengthGear).type) {
					return true;
				}
				if (baseData.type > 110 && baseData.type >= SimBaseDataUtil.GetBaseData (SimParamManager.strengthParameter.strengthGear).type) {
					return true;
				}
			}
			if (phase == 8 && baseData.rarity == 1) {
				return true;
			}
			return false;
		}

		private int[] upDateEquipHunter(SimJsonGearData gearData)
		{
			// Replaces the stored copy of the gear in every hunter slot that holds it. The
			// returned array marks each deck that held it with its 1-based number and leaves the
			// others at 0: with three decks and the gear only in the second, it returns [0, 2, 0].
			int[] deckNumbers = new int[SimParamManager.jsonDeckDatas.Length];
			for (int deckNo = 0; deckNo < SimParamManager.jsonDeckDatas.Length; ++deckNo)
			{
				for (var hunterNo = 0; hunterNo < SimParamManager.jsonDeckDatas[deckNo].hunterData.Length; ++hunterNo)
				{
					if (SimParamManager.jsonDeckDatas[deckNo].hunterData[hunterNo].weapon.uniqueId == gearData.uniqueId)
					{
						SimParamManager.jsonDeckDatas[deckNo].hunterData[hunterNo].weapon = gearData;
						deckNumbers[deckNo] = deckNo + 1;
					}
					else if (SimParamManager.jsonDeckDatas[deckNo].hunterData[hunterNo].helmet.uniqueId == gearData.uniqueId)
					{
						SimParamManager.jsonDeckDatas[deckNo].hunterData[hunterNo].helmet = gearData;
						deckNumbers[deckNo] = deckNo + 1;
					}
					else if (SimParamManager.jsonDeckDatas[deckNo].hunterData[hunterNo].armor.uniqueId == gearData.uniqueId)
					{
						SimParamManager.jsonDeckDatas[deckNo].hunterData[hunterNo].armor = gearData;
						deckNumbers[deckNo] = deckNo + 1;
					}
					else if (SimParamManager.jsonDeckDatas[deckNo].hunterData[hunterNo].gauntlet.uniqueId == gearData.uniqueId)
					{
						SimParamManager.jsonDeckDatas[deckNo].hunterData[hunterNo].gauntlet = gearData;
						deckNumbers[deckNo] = deckNo + 1;
					}
				}
			}
			return deckNumbers;
		}
		
		private void upDatePlayerHunter()
		{
			// The user's deckNo is compared with the 1-based numbers from upDateEquipHunter. On a
			// match the player's hunter becomes the first hunter of that deck, so it carries the
			// updated gear.
			int deckNo = SimParamManager.jsonHome.userParam.deckNo;
			int[] deckNumbers = upDateEquipHunter(originGearData_);
			for (int i = 0; i < SimParamManager.jsonDeckDatas.Length; ++i)
			{
				if (deckNo == deckNumbers[i])
				{
					SimParamManager.jsonPlayerData.hunter = SimParamManager.jsonDeckDatas[deckNo - 1].hunterData[0];
					break;
				}
			}
		}

		private bool strengthButtonUpdate()
		{
			// The start button needs the first slot filled, enough gold for needGold, and a level
			// cap that is either not yet reached or raised by a material.
			if (SimParamManager.strengthParameter.materialGear [0] == null) {
				
				return false;
			}
			if (SimParamManager.jsonHome.userParam.gold < SimParamManager.strengthParameter.needGold) {
				
				return false;
			}
			if (StrengthLimitCheck () == false) {
				
				return false;
			}
			return true;
		}

		private bool StrengthLimitCheck()
		{
			SimJsonGearData gearData = SimParamManager.strengthParameter.strengthGear;
			SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData (SimParamManager.strengthParameter.strengthGear);

			// True while the level is below the cap for the current limit-break count. At the cap,
			// a fully broken gear can go no further; otherwise a material matching by id, by
			// monster and type, or by related monster and type is needed to lift the cap.
			if (SimGearLevelUtil.getLimitLevelMax (baseData, gearData.exceedLimit) > gearData.level) {
				return true;
			}
			if (SimParamManager.strengthParameter.strengthGear.exceedLimit >= baseData.exceedLimitMax) {
				return false;
			}
			foreach (SimJsonGearData materialGear in SimParamManager. strengthParameter.materialGear) {
				if (materialGear == null) {
					break;
				}
				if (SimParamManager.strengthParameter.strengthGear.id == materialGear.id) {
					return true;
				}
				if (gearData.id == materialGear.id && gearData.id != 0 ||
					(baseData.monsterId == SimBaseDataUtil.GetBaseData (materialGear).monsterId && baseData.type == SimBaseDataUtil.GetBaseData (materialGear).type && gearData.id != 0) ||
					IsSameMonsterId(SimBaseDataUtil.GetBaseData (gearData),SimBaseDataUtil.GetBaseData (materialGear),gearData.id)) {
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 限界無視した状態を計算したギアデータにして返す.
		/// </summary>
		private SimJsonGearData LimitSetGearData()
		{
			// The preview gear is built at the projected level with the origin's orbs added, but
			// keeps the origin's limit-break count.
			SimJsonGearData gearData = SimGearLevelUtil.CreateGearData (originGearData_.id, GetLimitLevel ());
			gearData = SimGearLevelUtil.OrbPlusGear(gearData,originGearData_);
			gearData.exceedLimit = originGearData_.exceedLimit;
			return gearData;
		}
		/// <summary>
		/// 限界無視のレベル上限計算.
		/// </summary>
		private int GetLimitLevel()
		{
			// The projected limit-break count is the current count plus matching materials, capped
			// at the maximum. The level reached with the selected exp is then cut to the level cap
			// for that count: with cap 40 and an exp level of 45, 40 is returned.
			SimJsonGearData gearData = SimGearLevelUtil.CreateGearData (originGearData_.id, originGearData_.level);
			gearData.exp = originGearData_.exp;
			int limitCount = 0;
			foreach (SimJsonGearData materialGear in SimParamManager. strengthParameter.materialGear) {
				if (materialGear == null) {
					break;
				}
				if (originGearData_.id == materialGear.id ||
					(SimBaseDataUtil.GetBaseData (gearData).monsterId == SimBaseDataUtil.GetBaseData (materialGear).monsterId && SimBaseDataUtil.GetBaseData (gearData).type == SimBaseDataUtil.GetBaseData (materialGear).type && gearData.id != 0) ||
					IsSameMonsterId(SimBaseDataUtil.GetBaseData (gearData),SimBaseDataUtil.GetBaseData (materialGear),gearData.id)) {
					limitCount++;
				}
			}
			int limit = originGearData_.exceedLimit + limitCount;
			if (limit >= SimBaseDataUtil.GetBaseData (originGearData_).exceedLimitMax) {
				limit = SimBaseDataUtil.GetBaseData (originGearData_).exceedLimitMax;
			}
			gearData.exceedLimit = limit;
			int hoge = SimGearLevelUtil.getLevelExp_ (gearData, SimParamManager.strengthParameter.getExp);
			if (SimGearLevelUtil.getLimitLevelMax (SimBaseDataUtil.GetBaseData (originGearData_), limit) > hoge) {
				return hoge;
			}
			return SimGearLevelUtil.getLimitLevelMax (SimBaseDataUtil.GetBaseData (originGearData_), limit);
		}

		private void SetMaterialGear()
		{
			// The candidate list is rebuilt before filtering because IsRandomMaterialSelect2
			// checks it to skip duplicates.
			_materialGears = null;
			_materialGears = new List<SimMaterialGearInfo> ();
			_materialGears.Clear ();

			foreach (SimJsonGearData materialGear in SimParamManager.jsonEquipDatas.gear) {
				if (IsRandomMaterialSelect2(materialGear)) {

					SimMaterialGearInfo gearInfo = new SimMaterialGearInfo ();
					gearInfo.exp = GetGearExp (SimBaseDataUtil.GetBaseData (materialGear), materialGear.level);
					gearInfo.id = materialGear.id;
					gearInfo.uniqueId = materialGear.uniqueId;
					_materialGears.Add (gearInfo);
				}
			}

			// ランダムで取得してみる.低レアから消費.
			randomMaterialGear_ = new SimJsonGearData[MATERIAL_MAX];
			// With isOrder_ set, candidates are sorted by experience from highest to lowest;
			// otherwise lowest comes first. Up to ten are then looked up in the inventory by
			// unique id.
			if (isOrder_) {
				_materialGears.Sort ((SimMaterialGearInfo x, SimMaterialGearInfo y) => {
					return y.exp - x.exp;
				});
			} else {
				_materialGears.Sort ((SimMaterialGearInfo x, SimMaterialGearInfo y) => {
					return x.exp - y.exp;
				});
			}

			int i = 0;
			foreach (SimMaterialGearInfo material in _materialGears) {
				if (i >= MATERIAL_MAX) {
					break;
				}
				randomMaterialGear_[i] = SysArrayExtension.Find(SimParamManager.jsonEquipDatas.gear, (SimJsonGearData p) =>
					{
						return p.uniqueId == material.uniqueId;
					}
				 );
				++i;
			}

			// 消費するEXPのみ計算を行い、アニメはなしで倍率演出はしない.
			randomGearData_ = SimGearLevelUtil.CreateGearData (originGearData_.id, originGearData_.level);
			// The simulated target gets the origin's orbs and exp, then the projected limit-break
			// count and the exp of materials already chosen. This lets IsRandomLevelMax tell when
			// more material would not add experience.
			randomGearData_ = SimGearLevelUtil.OrbPlusGear (randomGearData_, originGearData_);
			randomGearData_.exp = originGearData_.exp;
			// 限界突破付与を入れる
			randomGearData_.exceedLimit = GetLimitMax (originGearData_);
			// 素材よりEXPを計算
			foreach (SimJsonGearData gearData in SimParamManager.strengthParameter.materialGear) {
				if (gearData == null) {
					break;
				}
				randomGearData_.exp += GetGearExp (SimBaseDataUtil.GetBaseData (gearData),gearData.level);
			}

			i = 0;
			bool isAdd = false;
			// Walks the slots, filling each empty one with the next candidate. It stops when gold
			// is below needGold as last computed, when candidates run out, or when the simulated
			// exp has reached the cap. Occupied slots leave the candidate in place for the next
			// empty slot.
			for (int j = 0; j < SimParamManager.strengthParameter.materialGear.Length; ++j) {
				if (SimParamManager.jsonHome.userParam.gold < SimParamManager.strengthParameter.needGold
					|| randomMaterialGear_[i] == null) {
					break;
				}
				if(IsRandomLevelMax(randomMaterialGear_[i],SimParamManager.strengthParameter.materialGear[j] == null)){
					break;
				}
				if (SimParamManager.strengthParameter.materialGear [j] == null) {
					isAdd = true;
					SimParamManager.strengthParameter.materialGear [j] = randomMaterialGear_ [i];
					++i;
				}
			}
			// Redraws and recomputes from the filled slots, then subscribes the material icons
			// again.
			view_.MaterialGearIconSetup ();
			ExpCaluculation ();
			ExpSetup ();
			GoldSetup ();
			view_.equipGearStrength.SetupStrength (LimitSetGearData (),originGearData_.level == SimGearLevelUtil.getLevelExp_(LimitSetGearData (),SimParamManager.strengthParameter.getExp)
				? false : true, ExceedLimitCount (), originGearData_.level);
			addCallbackMaterialIcon ();
			
			// When nothing was added, a confirm dialog goes to cmdRequest_, which phase 1 then
			// waits on.
			if (isAdd == false) {
				cmdRequest_ = SimSeqMessageDialog.CreateConfirm (SysTextData.GetText ("equip_random_none_text"), SysUIPanelId.Dialog).request;
			} else {
				view_.equipStrengthButton.startButton.isEnable = strengthButtonUpdate ();
			}
		}

		private bool IsRandomLevelMax(SimJsonGearData materialGearData,bool isSet)
		{
			// The cap is the level limit for the simulated limit-break count, and the exp
			// threshold getLimitLevelExp gives for the level below it counts as full. Below that
			// threshold, the candidate's exp is added only when isSet says its slot is empty, so
			// the next check includes it.
			int limit = SimGearLevelUtil.getLimitLevelMax (SimBaseDataUtil.GetBaseData (originGearData_), randomGearData_.exceedLimit);
			int maxExp = SimGearLevelUtil.getLimitLevelExp((limit - 1),SimBaseDataUtil.GetBaseData (originGearData_).rarity);
			if (randomGearData_.exp >= maxExp) {
				return true;
			} else {
				if(isSet){
					randomGearData_.exp += GetGearExp (SimBaseDataUtil.GetBaseData (materialGearData),materialGearData.level);
				}
				return false;
			}
		}

		private int GetLimitMax(SimJsonGearData gearData)
		{
			// Uses the same matching rule as GetLimitLevel, starting from the gear's own count and
			// clamped to its maximum; the result seeds randomGearData_.
			int limitCount = gearData.exceedLimit;
			foreach (SimJsonGearData materialGear in SimParamManager.strengthParameter.materialGear) {
				if (materialGear == null) {
					break;
				}
				if (SimBaseDataUtil.GetBaseData (gearData).id == materialGear.id ||
					(SimBaseDataUtil.GetBaseData (materialGear).monsterId == SimBaseDataUtil.GetBaseData (gearData).monsterId && SimBaseDataUtil.GetBaseData (materialGear).type == SimBaseDataUtil.GetBaseData (gearData).type && gearData.id != 0) ||
					IsSameMonsterId(SimBaseDataUtil.GetBaseData (gearData),SimBaseDataUtil.GetBaseData (materialGear),gearData.id)) {
					limitCount++;
				}
			}
			if (limitCount > SimBaseDataUtil.GetBaseData (gearData).exceedLimitMax) {
				return SimBaseDataUtil.GetBaseData (gearData).exceedLimitMax;
			}
			return limitCount;
		}

		private bool IsRandomMaterialSelect2(SimJsonGearData gearData)
		{
			SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData (gearData);

			// Rejects gear already among the candidates or in a slot, the six listed base ids, the
			// target itself, favorites, rarity above 2 with a medal, equipped gear, rarity above 3
			// unless purpose is 2, awakened gear and gear with any limit break. The remaining gear
			// qualifies when an enabled flag in strengthCondition_ matches its rarity, or purpose
			// 2 with familia 64.
			foreach (SimMaterialGearInfo materialGear in _materialGears) {
				if (materialGear == null) {
					break;
				}
				if (gearData.uniqueId == materialGear.uniqueId) {
					return false;
				}
			}

			// 素材ギアに選択したギアは選択から除外
			foreach (SimJsonGearData material in SimParamManager.strengthParameter.materialGear) {
				if (material == null) {
					break;
				}
				if (gearData.uniqueId == material.uniqueId) {
					return false;
				}
			}
			// モンスターの素材ギア以外は選択から除外
			if (baseData.id == 1110000000 ||
				baseData.id == 1130000000 ||
				baseData.id == 1140000000 ||
				baseData.id == 1010000000 ||
				baseData.id == 1020000000 ||
				baseData.id == 1030000000)
			{
				return false;
			}

			// && binds tighter than ||, so rarity and medal are tested together, while the target
			// match and favorite each reject on their own.
			if (gearData.uniqueId == originGearData_.uniqueId ||
				gearData.favorite ||
				baseData.rarity > 2 &&
				baseData.medal > 0) {
				return false;
			}

			if (checkEquipHunter(gearData) != null)
			{
				return false;
			}
			if (baseData.rarity > 3 && baseData.purpose != 2) {
				return false;
			}

			if (gearData.awakeCount > 0) {
				return false;
			}

			if (gearData.exceedLimit > 0) {
				return false;
			}

			// 比較方法
			// カエル展覧会
			if ((strengthCondition_ & SimStrengthDialogCondition.Frog) != 0 &&
				baseData.purpose == 2 &&
				baseData.familia == 64) {
				return true;
			}
			// レア
			if ((strengthCondition_ & SimStrengthDialogCondition.Rare) != 0 &&
				baseData.rarity == 3 && baseData.medal == 0) {
				return true;
			}
			// アンコモン
			if ((strengthCondition_ & SimStrengthDialogCondition.UnCommmon) != 0 &&
				baseData.rarity == 2) {
				return true;
			}
			// ノーマル
			if ((strengthCondition_ & SimStrengthDialogCondition.Commmon) != 0 &&
				baseData.rarity == 1) {
				return true;
			}
			return false;
		}
	}
}
