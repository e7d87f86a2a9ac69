/*
 * Runs the mission list window as phase-numbered state machines driven by the base window class.
 * cmdCreate loads mission data from the server, splits the event missions into extra and limited
 * lists and builds the view. cmdInput attaches the tab, cell and close callbacks and sends each
 * tap to its own phase range. cmdDialog runs for a tapped mission: it either claims a reward over
 * HTTP and writes the updated data back into SimParamManager, or builds a SimWindowInputResult
 * that moves to another window. Fields such as getReward_, scenario_, gearPresentNum_ and
 * itemGroup_ carry cmdDialog results back to awake, which shows the matching follow-up.
 */
using UnityEngine;
using DRAROTEC;
using System.Collections.Generic;
using System.Linq;

namespace Simulation
{
	public class SimDailyMissionWindow : SimWindowBase
	{
		/// <summary>
		/// Index into the selected type's mission array, taken from the tapped cell's listIndex and
		/// not from its button position.
		/// </summary>
		private int listIndex_;

		private SimDailyMissionView view_;

		private SimSeqHttpRequestMission requestMission_;

		private SimWindowInputResult inputResult_;

		private SysCommandRequest cmdRequest_;

		/// <summary>
		/// Set when any menuLimit entry has menuId 10; MissionTabSetting then switches to DailyOff
		/// mode.
		/// </summary>
		private bool tabChangeLock_ = true;

		/// <summary>
		/// Tab index; it equals the int value of missionType_, so tab order must match the
		/// MissionType enum.
		/// </summary>
		private int selectedTab_;

		private SimJsonMissionData missionData_;

		private SimJsonNormalMissionItemData normalMissionData_;

		private SimJsonEventMissionItemData eventMissionData_;

		/// <summary>
		/// Seconds left on the daily missions, loaded from dailyMission.time and counted down in
		/// Update.
		/// </summary>
		private float timeLimit_;

		/// <summary>
		/// Set after a successful claim so that the next awake shows the reward; awake clears it.
		/// </summary>
		private bool getReward_;

		private MissionMode missionMode_;

		private MissionType missionType_;

		/// <summary>
		/// Set by OnPressTab so that waitInput reruns awake through change after the cells are
		/// rebuilt.
		/// </summary>
		private bool missionChange_;

		private int transition_;

		private string scenario_;

		/// <summary>
		/// Scenario started in tutorial(); phase 301 waits until it reports isDestroyed.
		/// </summary>
		private SimSeqScenario tutorialScenario_;

		private int missionId_;

		/// <summary>
		/// Blocks further mission taps from the moment one is handled until awake clears it.
		/// </summary>
		private bool clickMission_;

		/// <summary>
		/// Mission type captured at claim time, so a later tab switch does not change which record
		/// awake reads the reward from.
		/// </summary>
		private MissionType rewardMissionType_;

		private bool openItemDetail_;

		private SimJsonItemGroupData itemGroup_;

		private int pageId_;

		/// <summary>
		/// Count returned by a claim; awake shows it in a message once, then resets it to zero.
		/// </summary>
		private int gearPresentNum_;

		public SimDailyMissionWindow(MissionType missionType = MissionType.Normal)
		{
			// SetTutorialInit may overwrite the type passed in, and MissionTabSetting can change
			// it again once data has loaded.
			missionType_ = missionType;
			SetTutorialInit();
			// FullOpen is only a placeholder; cmdCreate recomputes the mode from the loaded data.
			missionMode_ = MissionMode.FullOpen;
		}

		public override SimViewBase OnInitialize()
		{
			SetBGM("bgm_sim_common");
			menuTitle = SysTextData.GetText("title_mission");
			bgType = SimBGType.Bg;
			// Starting the request here lets cmdCreate phase 0 poll it.
			requestMission_ = new SimSeqHttpRequestMission();
			view_ = new SimDailyMissionView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					// Polls once per call until the request finishes. A failed request is replaced
					// by a new one, so loading retries with no limit.
					if (!requestMission_.request.isDone)
					{
						break;
					}
					if (requestMission_.isFail)
					{
						requestMission_ = new SimSeqHttpRequestMission();
						break;
					}
					SimParamManager.jsonMission = requestMission_.jsonResult;
					requestMission_ = null;

					// missionSort must run before MissionTabSetting, because MissionTabSetting
					// reads the length of the split normal-mission array.
					missionSort();
					MissionTabSetting();
					if (missionMode_ != MissionMode.DailyOff)
					{
						// The daily timer is loaded only while the daily tab is available; in
						// DailyOff mode Update does not run the countdown either.
						timeLimit_ = SimParamManager.jsonMission.dailyMission.time;
					}
					WaitCommand(view_, view_.cmdCreate, missionType_);
					phase++;
					break;
				// Runs after the view has built its cells, since tab selection, badges and the
				// tutorial layout all touch the built tab and cells.
				case 1:
					missionTabSelect();
					TimeLineDisp();
					SetTabBadge();
					view_.tab.goInactive.SetActive(false);
					SetTutorialLayout();
					Done();
					break;
			}
		}

		public override void cmdShow()
		{
			// Ticker id 10004 is passed through unchanged; its meaning is not defined in this
			// class.
			SimUIManager.ticker.Setup(10004);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		public override void cmdInput()
		{
			// Phase ranges: 0–1 wait for input, 100–101 run a mission command, 200 switches tabs,
			// 300–302 run the tutorial, 400–402 show the item panel, 500–501 show the item group
			// dialog, and 600–601 play a scenario.
			switch (phase)
			{
				case 0:
					awake();
					break;
				case 1:
					waitInput();
					break;
				case 100:
					normal();
					break;
				case 101:
					// The cmdDialog result. When it carries a window change, this window finishes
					// with it; otherwise input is accepted again.
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if (inputResult_ != null)
					{
						Done(inputResult_);
						return;
					}
					awake();
					break;
				case 200:
					change();
					break;
				case 300:
					tutorial();
					break;
				case 301:
					// The arrow is moved to the Equip menu button only after the tutorial scenario
					// has closed.
					if (tutorialScenario_.isDestroyed)
					{
						WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, SimUIManager.menuButtons.GetTransform(SimMenuButtonSelect.Equip), true);
						phase++;
					}
					break;
				case 302:
					// Waits for any UI input, then removes the arrow and finishes the window with
					// that input.
					if (inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null)
						{
							return;
						}
					}
					if (SimUIManager.tutorialArrow != null)
					{
						WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
					}
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
					break;
				case 400:
					itemDetailAwake();
					break;
				case 401:
					// Phase 401 waits both for the open animation to finish and for OnClickClose
					// to clear openItemDetail_.
					if (DRAROTEC.SysAnimationExtension.IsAnimating(view_.itemDetail.animOpen))
					{
						break;
					}
					if (openItemDetail_)
					{
						break;
					}
					phase++;
					break;
				case 402:
					// Waits for the close animation before the panel is hidden and its OK handler
					// removed. Otherwise the reverse animation would be cut off.
					if (DRAROTEC.SysAnimationExtension.IsAnimating(view_.itemDetail.animOpen))
					{
						break;
					}
					view_.itemDetail.gameObject.SetActive(false);
					view_.itemDetail.okButton.onClick -= OnClickClose;
					if (SimParamManager.jsonLoginData.nextTutorialId != 0 && SimUIManager.tutorialArrow != null)
					{
						SimUIManager.tutorialArrow.isDisplay = true;
					}
					awake();
					break;
				case 500:
					itemDetail();
					break;
				case 501:
					itemGroup_ = null;
					awake();
					break;
				case 600:
					plusScenario();
					break;
				case 601:
					plusScenarioEnd();
					break;
				default:
					break;
			}
		}

		private void awake()
		{
			// Resets the interaction flags and attaches the callbacks again. Every path that
			// leaves input mode removes them first, so each handler stays attached once.
			phase = 0;
			inputResult_ = null;
			cmdRequest_ = null;
			missionChange_ = false;
			clickMission_ = false;
			openItemDetail_ = false;
			addCallback_();
			SimUIManager.BeginAcceptButtonPress();
			// The else-if chain handles only one follow-up per call, in this order: reward, then
			// gear message, then scenario. The rest stay pending for a later awake.
			if (getReward_)
			{
				SimJsonRewardData simJsonRewardData;
				int itemGroupId = 0;
				// The Daily case falls to default: it reads missionData_ and uses item group 0.
				switch (rewardMissionType_)
				{
					case MissionType.Normal:
						simJsonRewardData = normalMissionData_.reward;
						itemGroupId = normalMissionData_.rewardItemGroupId;
						break;
					case MissionType.Extra:
					case MissionType.Limited:
						simJsonRewardData = eventMissionData_.reward;
						itemGroupId = eventMissionData_.rewardItemGroupId;
						break;
					default:
						simJsonRewardData = missionData_.reward;
						itemGroupId = 0;
						break;
				}
				// If a reward item group is found, a multi-item dialog lists the group's items
				// with the reward item as its icon. Otherwise a single item-get window is opened
				// through inputResult_.
				itemGroup_ = SimBaseDataUtil.GetItemGroupBaseData(itemGroupId);
				if (itemGroup_ != null)
				{
					var svMissionItem = new SimJsonMultiRewardData();
					svMissionItem.iconId = simJsonRewardData.itemId;
					svMissionItem.reward = itemGroup_.itemList;
					WaitSequence(new SimSeqItemMultiDialog(svMissionItem));
				}
				else
				{
					// waitInput later passes this inputResult_ to Done, so the window switches to
					// the item-get dialog.
					inputResult_ = new SimWindowInputResult
					{
						changeType = SimWindowChangeType.Open, 
						nextWindow = new SimItemGetDialogWindow(simJsonRewardData)
					};
					SysUIPanelManager.PushRaycastPriority(SysUILayerId.Dialog);
					// Items 10000002 and 10000001 are added to cp and gold on the local home data
					// at once, and the UI is refreshed.
					if (simJsonRewardData.itemId == 10000002)
					{
						SimParamManager.jsonHome.userParam.cp += simJsonRewardData.num;
						SimUserParamUtil.ApplyToUI();
					}
					else if (simJsonRewardData.itemId == 10000001)
					{
						SimParamManager.jsonHome.userParam.gold += simJsonRewardData.num;
						SimUserParamUtil.ApplyToUI();
					}
				}
				getReward_ = false;
			}
			else if (gearPresentNum_ > 0)
			{
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("gacha_draw_over_multi", gearPresentNum_.ToString()), SysUIPanelId.Dialog));
				gearPresentNum_ = 0;
			}
			else if (!scenario_.IsNullOrEmpty())
			{
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				plusScenario();
				return;
			}
			// Tutorial step 8 takes over only when no reward or window change is pending.
			if (!getReward_ && inputResult_ == null && SimParamManager.jsonLoginData.nextTutorialId == 8)
			{
				tutorial();
				return;
			}
			if (SimParamManager.jsonLoginData.nextTutorialId == 7)
			{
				// Tutorial step 7 plays scenario 10006 before input is accepted; phase++ still
				// moves on to waitInput.
				WaitSequence(new SimSeqScenario(10006));
			}
			phase++;
		}

		private void waitInput()
		{
			// Order of checks: a pending mission command, then a tab change, then an item tap,
			// then a window result. The window result is either set by awake or read from
			// SimUIManager.
			if (cmdRequest_ == null)
			{
				if (missionChange_)
				{
					change();
					return;
				}
				if (openItemDetail_)
				{
					itemDetailAwake();
					return;
				}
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
				return;
			}
			// cmdRequest_ was set by OnClickMission, so the mission command has to be awaited
			// first.
			normal();
		}

		private void normal()
		{
			// Setting phase to 100 before phase++ makes the resulting phase 101 whichever phase
			// called this method.
			phase = 100;
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			WaitRequest(cmdRequest_);
			phase++;
		}

		private void change()
		{
			phase = 200;
			removeCallback_();
			// awake sets phase 0 and then advances it to 1, so control goes straight back to
			// waitInput.
			awake();
		}

		private void tutorial()
		{
			phase = 300;
			tutorialScenario_ = new SimSeqScenario(10007);
			// Every cell's mission and item buttons are disabled, so during the tutorial only the
			// arrow target can be used.
			for (int i = 0; i < view_.cells.Count; i++)
			{
				view_.cells[i].buttonMission.isEnable = false;
				view_.cells[i].buttonItem.isEnable = false;
			}
			removeCallback_();
			SimUIManager.menuButtons.EquipOtherNone();
			phase++;
		}

		private void itemDetailAwake()
		{
			phase = 400;
			if (SimParamManager.jsonLoginData.nextTutorialId != 0 && SimUIManager.tutorialArrow != null)
			{
				SimUIManager.tutorialArrow.isDisplay = false;
			}
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			// OnClickItem sets itemGroup_ only when the item belongs to a group; that case shows a
			// text dialog instead of the animated panel.
			if (itemGroup_ != null)
			{
				itemDetail();
				return;
			}
			// The OK handler is attached only for the panel path; phase 402 removes it again.
			view_.itemDetail.okButton.onClick += OnClickClose;
			phase++;
		}

		private void itemDetail()
		{
			phase = 500;
			// The dialog body comes from getItemGroupText. Phase 501 clears itemGroup_ so that a
			// later tap starts fresh.
			WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("title_item_detail"), getItemGroupText(itemGroup_), SysUIPanelId.Dialog));
			phase++;
		}

		private void plusScenario()
		{
			phase = 600;
			WaitSequence(new SimSeqScenario(scenario_));
			// scenario_ is cleared at once so that awake does not play the same scenario again.
			scenario_ = null;
			phase++;
		}

		private void plusScenarioEnd()
		{
			// The scenario's int result becomes a window change, or null to go back to input.
			inputResult_ = SimSeqScenario.ToInputResult((int)lastRequest.result);
			if (inputResult_ != null)
			{
				Done(inputResult_);
			}
			else
			{
				awake();
			}
		}

		public override void Update()
		{
			// In DailyOff mode the timer is neither counted down nor displayed.
			if (missionMode_ == MissionMode.DailyOff)
			{
				return;
			}
			if (view_ == null)
			{
				return;
			}
			// Time is subtracted on every frame, whichever tab is shown; only the Daily tab writes
			// it to the label.
			timeLimit_ -= Time.deltaTime;
			switch (missionType_)
			{
				case MissionType.Daily:
					// Rounds up to whole seconds: 12.3 + 0.999 = 13.299, shown as 13. Only a
					// remainder below 0.001 s rounds down, for example 5.0005 shows 5.
					int num = (int)(timeLimit_ + 0.999f);
					view_.timeLimit = num;
					break;
			}
		}

		private void addCallback_()
		{
			// Iterates over a ToList copy of the tab buttons.
			using (List<SimUIEquipTabIcon>.Enumerator enumerator = view_.tab.tabButton.ToList<SimUIEquipTabIcon>().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SimUIEquipTabIcon tabIcon = enumerator.Current;
					tabIcon.button.onPressOn += OnPressTab;
				}
			}
			int num = 0;
			foreach (SimUICellDailyMission cell in view_.cells)
			{
				// buttonNo is the cell's position. The mission and receive buttons share
				// OnClickMission, so both run the same mission command.
				cell.buttonMission.buttonNo = num;
				cell.buttonMission.onClick += OnClickMission;
				cell.buttonReceive.buttonNo = num;
				cell.buttonReceive.onClick += OnClickMission;
				cell.buttonItem.buttonNo = num;
				cell.buttonItem.onClick += OnClickItem;
				num++;
			}
			if (view_.buttonGoogleAward != null)
			{
				view_.buttonGoogleAward.onPressOn += OnPressGoogleAward;
			}
		}

		/// <summary>
		/// Must mirror addCallback_ exactly. A handler left out here would be attached twice after
		/// the next awake and fire twice.
		/// </summary>
		private void removeCallback_()
		{
			using (List<SimUIEquipTabIcon>.Enumerator enumerator = view_.tab.tabButton.ToList<SimUIEquipTabIcon>().GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					SimUIEquipTabIcon tabIcon = enumerator.Current;
					tabIcon.button.onPressOn -= OnPressTab;
				}
			}
			foreach (SimUICellDailyMission cell in view_.cells)
			{
				cell.buttonMission.onClick -= OnClickMission;
				cell.buttonReceive.onClick -= OnClickMission;
				cell.buttonItem.onClick -= OnClickItem;
			}
			if (view_.buttonGoogleAward != null)
			{
				view_.buttonGoogleAward.onPressOn -= OnPressGoogleAward;
			}
		}

		private void OnPressGoogleAward(int buttonNo)
		{
			SocialPlatformManager.instance.ShowAchievementUI();
		}

		private void OnPressTab(int buttonNo)
		{
			selectedTab_ = buttonNo;
			// The tab index is cast straight to MissionType. The cells, the tab and the time line
			// are rebuilt now; missionChange_ makes waitInput rerun awake.
			missionType_ = (MissionType)selectedTab_;

			WaitCommand(view_, view_.cmdCreateCell, missionType_);
			if (view_.tab != null)
			{
				view_.tab.Setup(selectedTab_, true);
			}
			TimeLineDisp();
			missionTabSelect();
			missionChange_ = true;
		}

		private void OnClickMission(int buttonNo)
		{
			if (clickMission_)
			{
				return;
			}
			// The cell's listIndex selects the record; cmdDialog reads it from args[0].
			var num = view_.cells[buttonNo].listIndex;
			// Stored in cmdRequest_ so that waitInput sees a pending command on its next call and
			// moves to phase 100.
			cmdRequest_ = SelfCommandParallel(cmdDialog, num);
			if (SimUIManager.tutorialArrow != null)
			{
				WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
			}
		}

		private void OnClickItem(int buttonNo)
		{
			// openItemDetail_ makes waitInput go to itemDetailAwake. When no item group is found,
			// the animated panel opens here at once.
			openItemDetail_ = true;
			itemGroup_ = SimBaseDataUtil.GetItemGroupBaseData(view_.cells[buttonNo].itemGroup.id);
			if (itemGroup_ == null)
			{
				view_.itemDetail.Setup(view_.cells[buttonNo].itemData);
				view_.itemDetail.gameObject.SetActive(true);
				DRAROTEC.SysAnimationExtension.PlayForward(view_.itemDetail.animOpen);
			}
		}

		private void OnClickClose(int buttonNo)
		{
			// Clearing the flag lets phase 401 move on once the open animation is done.
			openItemDetail_ = false;
			DRAROTEC.SysAnimationExtension.PlayReverse(view_.itemDetail.animOpen);
		}

		private void TimeLineDisp()
		{
			// Normal shows the remaining missions, Daily the rounded timer, and every other type a
			// fixed clear text.
			switch (missionType_)
			{
				case MissionType.Normal:
					view_.RestMission(SimParamManager.jsonMission.normalMission);
					break;
				case MissionType.Daily:
					view_.timeLimit = (int)(timeLimit_ + 0.999f);
					break;
				default:
					view_.timeLabel = SysTextData.GetText("mission_event_clear");
					break;
			}
		}

		private void SetTutorialInit()
		{
			// Tutorial steps 6 and 7 force the Extra tab and step 9 the Normal tab; any other step
			// keeps the constructor's type.
			switch (SimParamManager.jsonLoginData.nextTutorialId)
			{
				case 6:
					missionType_ = MissionType.Extra;
					break;
				case 7:
					missionType_ = MissionType.Extra;
					break;
				case 9:
					missionType_ = MissionType.Normal;
					break;
			}
		}

		private void SetTutorialLayout()
		{
			// Only applies while a tutorial step is active, meaning nextTutorialId is not 0.
			if (SimParamManager.jsonLoginData.nextTutorialId == 0)
			{
				return;
			}
			SimUIManager.menuButtons.isEnable = false;
			Vector2 pos = new Vector2(0f, -60f);
			Quaternion rotation = new Quaternion(0f, 0f, 180f, 0f);
			// Places the tutorial arrow on the first cell with the given offset and rotation.
			WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, view_.cells[0].transform, true, pos, rotation);
			// With more than one cell, every item button and every mission button except the first
			// one's are disabled; a single cell keeps both of its buttons.
			if (view_.cells.Count != 1)
			{
				for (int i = 0; i < view_.cells.Count; i++)
				{
					view_.cells[i].buttonItem.isEnable = false;
					if (i != 0)
					{
						view_.cells[i].buttonMission.isEnable = false;
					}
				}
			}
			if (SimParamManager.jsonLoginData.nextTutorialId == 6)
			{
				// Rewriting step 6 to 106 means this branch can fire only once; later code
				// compares against 106 or other values.
				SimParamManager.jsonLoginData.nextTutorialId = 106;
			}
			// Darkens every tab except the selected one, and zeroes all badges, so the other tabs
			// do not stand out during the tutorial.
			for (int i = 0; i < view_.tab.tabButton.Length; i++)
			{
				if (i != selectedTab_)
				{
					view_.tab.tabButton[i].Setup(SimEquipTabType.Dark);
				}
			}
			view_.tab.tabBadgeNum0 = 0;
			view_.tab.tabBadgeNum1 = 0;
			view_.tab.tabBadgeNum2 = 0;
			view_.tab.tabBadgeNum3 = 0;
			view_.tab.tabBadgeNotice0 = false;
			view_.tab.tabBadgeNotice1 = false;
			view_.tab.tabBadgeNotice2 = false;
			view_.tab.tabBadgeNotice3 = false;
			view_.scrollView.scrollView.enableScroll = false;
		}

		private void SetMultiTutorialLayout()
		{
			// The arrow goes to cell 0 for uncleared Extra mission 9 and to cell 1 for mission 10;
			// the first match ends the search.
			foreach (SimJsonEventMissionItemData mission in SimParamManager.jsonMission.eventMission.mission)
			{
				if (mission.missionId == 9 && !mission.isClear && missionType_ == MissionType.Extra)
				{
					Vector2 pos = new Vector2(0f, -30f);
					WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, view_.cells[0].transform, true, pos);
					return;
				}
				if (mission.missionId == 10 && !mission.isClear && missionType_ == MissionType.Extra)
				{
					Vector2 pos = new Vector2(0f, -30f);
					WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreateAsChild, view_.cells[1].transform, true, pos);
					return;
				}
			}
		}

		private string GetWeaponName(int questId)
		{
			return SimGearUtil.GetName(SimGearUtil.GetEquipTypeFromTutorialQuestId(questId));
		}

		private void MissionTabSetting()
		{
			this.tabChangeLock_ = false;
			// The lock is recomputed from scratch on each call, so it clears again when menuId 10
			// is no longer in menuLimit.
			foreach (var menuLimit in SimParamManager.jsonHome.menuLimit) {
				if (menuLimit.menuId == 10) {
					tabChangeLock_ = true;
				}
			}
			if (this.tabChangeLock_)
			{
				this.missionMode_ = MissionMode.DailyOff;
				// Daily cannot stay selected while locked, so the type falls back to Normal.
				if (this.missionType_ == MissionType.Daily)
				{
					this.missionType_ = MissionType.Normal;
				}
			}
			else
			{
				// With no normal missions the Normal tab is turned off, and a Normal selection
				// falls back to Daily.
				if (SimParamManager.jsonNormalMissionData.Length == 0)
				{
					this.missionMode_ = MissionMode.NormalOff;
					if (this.missionType_ == MissionType.Normal)
					{
						this.missionType_ = MissionType.Daily;
					}
				}
				else
				{
					this.missionMode_ = MissionMode.FullOpen;
				}
			}
		}

		private void missionTabSelect()
		{
			this.selectedTab_ = (int)this.missionType_;
			if (this.view_.tab != null)
			{
				this.view_.tab.Setup(this.selectedTab_, true);
			}
			// Tab index 1 is disabled in DailyOff mode and tab index 0 in NormalOff mode.
			switch (this.missionMode_)
			{
				case MissionMode.FullOpen:
					break;
				case MissionMode.DailyOff:
					this.view_.tab.tabButton[1].Setup(SimEquipTabType.Dark);
					this.view_.tab.tabButton[1].button.isEnable = false;
					break;
				case MissionMode.NormalOff:
					this.view_.tab.tabButton[0].Setup(SimEquipTabType.Dark);
					this.view_.tab.tabButton[0].button.isEnable = false;
					break;
				default:
					return;
			}
		}

		private void SetTabBadge()
		{
			if (this.view_ == null)
			{
				return;
			}
			this.view_.tab.tabBadgeNum0 = 0;
			this.view_.tab.tabBadgeNum1 = 0;
			// Tabs 2 and 3 show the number of extra and limited missions; tabs 0 and 1 never show
			// a count.
			this.view_.tab.tabBadgeNum2 = SimParamManager.jsonExtraMissionData.Length;
			this.view_.tab.tabBadgeNum3 = SimParamManager.jsonLimitedMissionData.Length;
			// Only enabled tabs get their notice recomputed; a disabled tab's notice keeps its
			// last value.
			switch (this.missionMode_)
			{
				case MissionMode.FullOpen:
					this.view_.tab.tabBadgeNotice0 = this.checkRewardNormal_();
					this.view_.tab.tabBadgeNotice1 = this.checkRewardDaily_();
					this.view_.tab.tabBadgeNotice2 = this.checkRewardExtra_();
					this.view_.tab.tabBadgeNotice3 = this.checkRewardLimited_();
					break;
				case MissionMode.DailyOff:
					this.view_.tab.tabBadgeNotice0 = this.checkRewardNormal_();
					this.view_.tab.tabBadgeNotice2 = this.checkRewardExtra_();
					this.view_.tab.tabBadgeNotice3 = this.checkRewardLimited_();
					break;
				case MissionMode.NormalOff:
					this.view_.tab.tabBadgeNotice1 = this.checkRewardDaily_();
					this.view_.tab.tabBadgeNotice2 = this.checkRewardExtra_();
					this.view_.tab.tabBadgeNotice3 = this.checkRewardLimited_();
					break;
			}
		}

		private string getItemGroupText(SimJsonItemGroupData itemGroup)
		{
			// Builds the group name, a blank line, then one "name count" line per item, for
			// example a group "G" with two items gives "G\n\nA 1\nB 3\n".
			string text = itemGroup.groupName + "\n\n";
			foreach (SimJsonRewardData reward in itemGroup.itemList)
			{
				text = string.Concat(new string[]
				{
					text,
					SimItemUtil.GetItemName(reward.itemId),
					" "
				});
				text += SimItemUtil.GetItemNum(reward.itemId, reward.num);
				text += "\n";
			}
			return text;
		}

		private void cmdDialog()
		{
			switch (phase)
			{
				// args[0] is the cell's listIndex. The set*Phase_ helpers pick the next phase from
				// the record's clear and claim flags.
				case 0:
					phase = 0;
					listIndex_ = (int)args[0];
					inputResult_ = null;
					clickMission_ = true;
					switch (missionType_)
					{
						case MissionType.Normal:
							normalMissionData_ = SimParamManager.jsonNormalMissionData[listIndex_];
							setNormalPhase_();
							break;
						case MissionType.Daily:
							missionData_ = SimParamManager.jsonDailyMissionData[listIndex_];
							setDailyPhase_();
							break;
						case MissionType.Extra:
							eventMissionData_ = SimParamManager.jsonExtraMissionData[listIndex_];
							setEventPhase_();
							break;
						case MissionType.Limited:
							eventMissionData_ = SimParamManager.jsonLimitedMissionData[listIndex_];
							setEventPhase_();
							break;
						// An unknown type ends the command with no result, so cmdInput phase 101
						// goes back to input.
						default:
							Done();
							break;
					}
					break;
				case 1100:
					setDailyPhase_();
					break;
				case 100:
					{
						this.phase = 100;
						switch (this.missionType_)
						{
							case MissionType.Normal:
								// Normal and event claims send missionId; the default (daily)
								// claim sends missionUniqueId.
								this.WaitSequence(new SimSeqHttpRequestNormalMissionRewardGet
								{
									missionId = this.normalMissionData_.missionId
								});
								break;
							case MissionType.Extra:
							case MissionType.Limited:
								this.WaitSequence(new SimSeqHttpRequestEventMissionRewardGet
								{
									missionId = this.eventMissionData_.missionId
								});
								break;
							default:
								this.WaitSequence(new SimSeqHttpRequestMissionRewardGet
								{
									missionUniqueId = this.missionData_.missionUniqueId
								});
								break;
						}
						phase++;
						break;
					}
				case 101:
					{
						// A failed request ends the command with no result, so the list simply
						// returns to input.
						if (SimHttpUtil.IsFail(this.lastRequest))
						{
							Done();
						}
						else
						{
							string text = string.Empty;
							switch (this.missionType_)
							{
								case MissionType.Normal:
									text = SysTextData.GetText("mission_normal_time_over");
									break;
								case MissionType.Daily:
									text = SysTextData.GetText("mission_daily_time_over");
									break;
								case MissionType.Extra:
								case MissionType.Limited:
									text = SysTextData.GetText("mission_event_time_over");
									break;
							}
							int resCode = SimHttpUtil.GetResCode(this.lastRequest);
							// Result code 90000 is not treated as a claim: the type's time-over
							// text is shown and the command ends without a result.
							if (resCode != 90000)
							{
								this.getReward_ = true;
								// The claim's scenario, gear count and updated mission block are
								// copied back into shared data. missionSort then rebuilds the
								// split arrays the cells read.
								this.rewardMissionType_ = this.missionType_;
								switch (this.missionType_)
								{
									case MissionType.Normal:
										this.scenario_ = ((SimJsonNormalMissionRewardGet)this.lastRequest.result).scenario;
										this.gearPresentNum_ = ((SimJsonNormalMissionRewardGet)this.lastRequest.result).gearPresentNum;
										SimParamManager.jsonMission.normalMission = ((SimJsonNormalMissionRewardGet)this.lastRequest.result).normalMission;
										break;
									case MissionType.Extra:
									case MissionType.Limited:
										{
											int num = ((SimJsonEventMissionRewardGet)this.lastRequest.result).nextTutorialId;
											// The tutorial step from the response is applied only
											// if the response and the current login data both have
											// a nonzero step.
											if (num != 0 && SimParamManager.jsonLoginData.nextTutorialId != 0)
											{
												SimParamManager.jsonLoginData.nextTutorialId = num;
											}
											this.scenario_ = ((SimJsonEventMissionRewardGet)this.lastRequest.result).scenario;
											this.gearPresentNum_ = ((SimJsonEventMissionRewardGet)this.lastRequest.result).gearPresentNum;
											SimParamManager.jsonMission.eventMission = ((SimJsonEventMissionRewardGet)this.lastRequest.result).eventMission;
											break;
										}
									default:
										this.scenario_ = ((SimJsonMissionRewardGet)this.lastRequest.result).scenario;
										this.gearPresentNum_ = ((SimJsonMissionRewardGet)this.lastRequest.result).gearPresentNum;
										SimParamManager.jsonMission.dailyMission = ((SimJsonMissionRewardGet)this.lastRequest.result).dailyMission;
										break;
								}
								this.missionSort();
								this.phase = 200;
							}
							else
							{
								this.WaitSequence(SimSeqMessageDialog.CreateConfirm(text, SysUIPanelId.Dialog));
								this.phase = 9999;
							}
						}
						break;
					}
				case 200:
					this.phase = 200;
					// The ticker is locked while badge counts are recomputed and unlocked on the
					// next call.
					SimUIManager.ticker.Lock = true;
					this.upadteBatch_(SimParamManager.jsonMission);
					this.phase++;
					break;
				case 201:
					SimUIManager.ticker.Lock = false;
					this.phase++;
					break;
				case 202:
					MissionTabSetting();
					if (missionMode_ != MissionMode.DailyOff)
					{
						timeLimit_ = SimParamManager.jsonMission.dailyMission.time;
					}
					// A pending scenario_ is left set here; phase 500 refreshes the tabs and awake
					// plays the scenario after the command ends.
					if (!scenario_.IsNullOrEmpty())
					{
						phase = 500;
					}
					else
					{
						phase = 600;
					}
					break;
				case 600:
					phase = 600;
					// Rebuilds the cells for the current type and refreshes the time line and
					// badges, then ends the command with no window change.
					this.WaitCommand(this.view_, this.view_.cmdCreateCell, this.missionType_);
					this.TimeLineDisp();
					this.SetTabBadge();
					this.phase = 9999;
					break;
				case 300:
					// An uncleared daily mission jumps to a window chosen by its type. Any other
					// type leaves inputResult_ null and the list stays open.
					switch (this.missionData_.type)
					{
						case 1:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimQuestMapWindow(SimQuestMapStartType.Normal, -1),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 2:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimEventQuestWindow(1),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 3:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimGachaQuestTopWindow(),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 4:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimGachaTopWindow(1),
								select = SimMenuButtonSelect.Gacha
							};
							break;
						case 5:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimStrengthGearSelectWindow(0),
								select = SimMenuButtonSelect.Equip
							};
							break;
					}
					this.phase = 9999;
					break;
				case 400:
					setNormalPhase_();
					break;
				case 401:
					// An uncleared normal mission uses its transition code and id, and then phase
					// 800 dispatches.
					transition_ = normalMissionData_.transition;
					missionId_ = normalMissionData_.missionId;
					phase = 800;
					break;
				case 800:
					phase = 800;
					// Mission ids 8 and 12 take special handling before transition_ is looked at.
					if (this.missionId_ == 8)
					{
						openGearWeb_();
						break;
					}
					if (this.missionId_ == 12)
					{
						playLobi_();
						break;
					}
					switch (this.transition_)
					{
						case 1:
							// Transition 1 runs cmdBattle as its own command and keeps its request
							// in cmdRequest_.
							cmdRequest_ = SelfCommand(cmdBattle);
							break;
						case 2:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimQuestMapWindow(SimQuestMapStartType.Normal, -1),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 3:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimGachaTopWindow(1),
								select = SimMenuButtonSelect.Gacha
							};
							break;
						case 4:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimEquipGearWindow(null),
								select = SimMenuButtonSelect.Equip
							};
							break;
						case 5:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimEventQuestWindow(1),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 6:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimGachaQuestTopWindow(),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 7:
							// Transition 7 switches to tab 1 in place and sets missionChange_, not
							// a window change.
							this.OnPressTab(1);
							break;
						case 8:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimNoticeSetupWindow(),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 9:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimStrengthGearSelectWindow(0),
								select = SimMenuButtonSelect.Equip
							};
							break;
						case 10:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimArousalGearSelectWindow(0),
								select = SimMenuButtonSelect.Equip
							};
							break;
						case 11:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimDeliverySelectWindow(0),
								select = SimMenuButtonSelect.Equip
							};
							break;
						case 12:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimOrbGenerateSelectWindow(0),
								select = SimMenuButtonSelect.Equip
							};
							break;
						case 13:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimOrbChangeSelectWindow(0),
								select = SimMenuButtonSelect.Equip
							};
							break;
						case 14:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimOrbSellWindow(0),
								select = SimMenuButtonSelect.Equip
							};
							break;
						case 15:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimSoulSellSelectWindow(0),
								select = SimMenuButtonSelect.Equip
							};
							break;
						case 16:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimHomeQuestWindow(null),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 17:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimOptionDownloadWindow(),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 18:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimLobiSettingWindow(),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 19:
							this.cmdRequest_ = new SimSeqLobiPlay("{}").request;
							break;
						case 20:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimEvolutionGearSelectWindow(0),
								select = SimMenuButtonSelect.Equip
							};
							break;
						case 21:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimAdventTopWindow(this.pageId_),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 22:
							// guildStatus 2 opens the guild home; any other status opens the guild
							// info window.
							if (SimParamManager.jsonPlayerData.guildStatus == 2)
							{
								this.inputResult_ = new SimWindowInputResult
								{
									changeType = SimWindowChangeType.Top,
									nextWindow = new SimGuildWindow(null, SimGuildWinodwType.Home, true),
									select = SimMenuButtonSelect.Guild
								};
							}
							else
							{
								this.inputResult_ = new SimWindowInputResult
								{
									changeType = SimWindowChangeType.Top,
									nextWindow = new SimGuildInfoWindow(true),
									select = SimMenuButtonSelect.Guild
								};
							}
							break;
						case 23:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimEventQuestWindow(2),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 24:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimEventQuestWindow(3),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 25:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimTowerQuestWindow(false),
								select = SimMenuButtonSelect.Home
							};
							break;
						case 26:
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimPvpWindow(),
								select = SimMenuButtonSelect.Pvp
							};
							break;
					}
					// Unmatched transition codes leave inputResult_ null, and phase 9999 then ends
					// with no window change.
					this.phase = 9999;
					break;
				case 700:
					setEventPhase_();
					break;
				case 701:
					{
						this.transition_ = this.eventMissionData_.transition;
						this.missionId_ = this.eventMissionData_.missionId;
						this.scenario_ = this.eventMissionData_.startScenario;
						this.pageId_ = this.eventMissionData_.transitionParam;
						// Missions 9 and 10 each store a new two-element flag array with only
						// their own slot, 0 or 1, set.
						if (this.eventMissionData_.missionId == 9)
						{
							SimParamManager.isSelectMultiMission = new bool[2];
							SimParamManager.isSelectMultiMission[0] = true;
						}
						else
						{
							if (this.eventMissionData_.missionId == 10)
							{
								SimParamManager.isSelectMultiMission = new bool[2];
								SimParamManager.isSelectMultiMission[1] = true;
							}
						}
						// With no start scenario the command dispatches at once; otherwise the
						// scenario plays first in phases 702–703.
						if (this.scenario_.IsNullOrEmpty())
						{
							this.phase = 800;
						}
						else
						{
							this.phase++;
						}
						break;
					}
				case 702:
					this.WaitSequence(new SimSeqScenario(this.scenario_));
					this.scenario_ = null;
					this.phase++;
					break;
				case 703:
					// A scenario result that maps to a window change ends the command; null falls
					// through to the normal transition.
					this.inputResult_ = SimSeqScenario.ToInputResult((int)this.lastRequest.result);
					if (this.inputResult_ != null)
					{
						this.Done(this.inputResult_);
					}
					else
					{
						this.phase = 800;
					}
					break;
				case 500:
					this.phase = 500;
					MissionTabSetting();
					missionTabSelect();
					SetTabBadge();
					phase = 600;
					break;
				case 900:
					openGearWeb_();
					break;
				case 901:
					// The achievement report follows the web page; phase 200 then refreshes the
					// badge counts.
					WaitSequence(new SimSeqHttpRequestClientAchieve { achievementId = 103 });
					phase = 200;
					break;
				case 1000:
					playLobi_();
					break;
				case 1001:
					this.requestMission_ = new SimSeqHttpRequestMission();
					this.phase++;
					break;
				case 1002:
					{
						// The mission list is reloaded after playLobi_, retrying on failure,
						// before phase 600 rebuilds the cells.
						if (!this.requestMission_.request.isDone)
						{
							break;
						}
						if (this.requestMission_.isFail)
						{
							this.requestMission_ = new SimSeqHttpRequestMission();
							break;
						}
						SimParamManager.jsonMission = this.requestMission_.jsonResult;
						this.requestMission_ = null;
						this.phase = 600;
						break;
					}
				case 9999:
					this.phase = 9999;
					// inputResult_ may be null here; cmdInput phase 101 then returns to input.
					this.Done(this.inputResult_);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Cleared and claimed leads to 9999 (nothing to do), cleared but unclaimed to 100 (claim),
		/// and uncleared to 300 (jump to a window).
		/// </summary>
		private void setDailyPhase_()
		{
			if (missionData_.isClear)
			{
				if (missionData_.isGet)
				{
					phase = 9999;
				}
				else
				{
					phase = 100;
				}
			}
			else
			{
				phase = 300;
			}
		}

		private void setNormalPhase_()
		{
			// Same rule as the daily case, except that an uncleared mission goes to 401 for the
			// transition dispatch.
			phase = 400;
			if (normalMissionData_.isClear)
			{
				if (normalMissionData_.isGet)
				{
					phase = 9999;
				}
				else
				{
					phase = 100;
				}
			}
			else
			{
				phase++;
			}
		}

		private void setEventPhase_()
		{
			// An uncleared event mission goes to 701, which may play a start scenario before
			// dispatching.
			phase = 700;
			if (eventMissionData_.isClear)
			{
				if (eventMissionData_.isGet)
				{
					phase = 9999;
				}
				else
				{
					phase = 100;
				}
			}
			else
			{
				phase++;
			}
		}

		private void openGearWeb_()
		{
			phase = 900;
			// Opens the URL of web base entry 8; phase 901 then sends the achievement request.
			var svWebBase = SimBaseDataUtil.GetWebBaseData(8);
			Application.OpenURL(svWebBase.url);
			phase++;
		}

		private void playLobi_()
		{
			phase = 1000;
			// The request is kept in cmdRequest_, and phase 1001 then reloads the mission list.
			cmdRequest_ = new SimSeqLobiPlay("{}").request;
			phase++;
		}

		private void cmdBattle()
		{
			int num;
			// The quest id comes from the Normal or Extra record's transitionParam; any other type
			// exits the window without a battle.
			switch (this.missionType_)
			{
				case MissionType.Normal:
					num = this.normalMissionData_.transitionParam;
					break;
				case MissionType.Extra:
					num = this.eventMissionData_.transitionParam;
					break;
				default:
					this.Done(new SimWindowInputResult
					{
						changeType = SimWindowChangeType.Exit
					});
					return;
			}
			switch (this.phase)
			{
				case 0:
					{
						this.phase = 0;
						this.WaitSequence(SimSeqMessageDialog.CreateYesNo(SysTextData.GetText("mission_battle_tutorial", this.GetWeaponName(num)), SysUIPanelId.Dialog));
						this.phase++;
						break;
					}
				case 1:
					// A dialog result of 2 goes on to the battle request; any other answer ends
					// with no result.
					switch ((int)this.lastRequest.result)
					{
						case 2:
							this.phase = 100;
							break;
						default:
							this.Done();
							break;
					}
					break;
				case 100:
					{
						this.phase = 100;
						this.WaitSequence(new SimSeqHttpRequestTutorialBattleParameter
						{
							questId = num
						});
						this.phase++;
						break;
					}
				case 101:
					{
						// Result code 90004 sends the player to the equip window instead of
						// starting the battle.
						if (SimHttpUtil.GetResCode(this.lastRequest) == 90004)
						{
							this.inputResult_ = new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Top,
								nextWindow = new SimEquipWindow(),
								select = SimMenuButtonSelect.Equip
							};
							this.Done(this.inputResult_);
						}
						else
						{
							string questName = (this.missionType_ == MissionType.Normal) ? this.normalMissionData_.title : this.eventMissionData_.title;
							string strDifficulty = string.Empty;
							// Stores the battle data and the caller info in shared state, then
							// exits the window so that another scene can use them.
							SimParamManager.battleParameter = new SimBattleParameter
							{
								battleData = ((SimJsonTutorialBattleParameter)this.lastRequest.result).battleParameter,
								questName = questName,
								strDifficulty = strDifficulty
							};
							SimParamManager.callOtherScene = new SimCallOtherScene
							{
								callFrom = SimCallFrom.TutorialBattle,
								questId = num
							};
							this.Done(new SimWindowInputResult
							{
								changeType = SimWindowChangeType.Exit
							});
						}
						break;
					}
			}
		}

		private void upadteBatch_(SimJsonMission jsonMission)
		{
			// Counts cleared but unclaimed missions across all four blocks, for example 2 normal +
			// 1 daily + 0 event + 1 weekly = 4 on the reward badge.
			SimParamManager.jsonBadgeData.missionReward = jsonMission.normalMission.mission.Count((SimJsonNormalMissionItemData p) => p.isClear && !p.isGet)
				+ jsonMission.dailyMission.mission.Count((SimJsonMissionData p) => p.isClear && !p.isGet)
				+ jsonMission.eventMission.mission.Count((SimJsonEventMissionItemData p) => p.isClear && !p.isGet)
				+ jsonMission.weeklyMission.mission.Count((SimJsonMissionData p) => p.isClear && !p.isGet);
			
			SimParamManager.jsonBadgeData.eventMission = jsonMission.eventMission.mission.Length; // イベントミッション数
			SimParamManager.OnBadgeData();
		}

		private bool checkRewardNormal_()
		{
			// Each check* method looks only at element 0 of its array, and an empty array gives
			// false.
			if (SimParamManager.jsonNormalMissionData.Length > 0)
			{
				return SimParamManager.jsonNormalMissionData[0].isClear && !SimParamManager.jsonNormalMissionData[0].isGet;
			}
			return false;
		}

		private bool checkRewardDaily_()
		{
			if (SimParamManager.jsonDailyMissionData.Length > 0)
			{
				return SimParamManager.jsonDailyMissionData[0].isClear && !SimParamManager.jsonDailyMissionData[0].isGet;
			}
			return false;
		}

		private bool checkRewardEvent_()
		{
			if (SimParamManager.jsonMission.eventMission.mission.Length > 0)
			{
				return SimParamManager.jsonMission.eventMission.mission[0].isClear && !SimParamManager.jsonMission.eventMission.mission[0].isGet;
			}
			return false;
		}

		private bool checkRewardExtra_()
		{
			if (SimParamManager.jsonExtraMissionData.Length != 0)
			{
				return SimParamManager.jsonExtraMissionData[0].isClear && !SimParamManager.jsonExtraMissionData[0].isGet;
			}
			return false;
		}

		private bool checkRewardLimited_()
		{
			if (SimParamManager.jsonLimitedMissionData.Length != 0)
			{
				return SimParamManager.jsonLimitedMissionData[0].isClear && !SimParamManager.jsonLimitedMissionData[0].isGet;
			}
			return false;
		}

		private void missionSort()
		{
			// Normal and daily arrays are shared as they are. Event missions are split by
			// limitMsg: empty goes to extra, anything else to limited, and the server order is
			// kept.
			SimParamManager.jsonNormalMissionData = SimParamManager.jsonMission.normalMission.mission;
			SimParamManager.jsonDailyMissionData = SimParamManager.jsonMission.dailyMission.mission;
			List<SimJsonEventMissionItemData> extraMissions = new List<SimJsonEventMissionItemData>();
			List<SimJsonEventMissionItemData> limitedMissions = new List<SimJsonEventMissionItemData>();
			SimJsonEventMissionItemData[] array = SimParamManager.jsonMission.eventMission.mission;
			for (int i = 0; i < array.Length; i++)
			{
				SimJsonEventMissionItemData item = array[i];
				if (item.limitMsg.IsNullOrEmpty())
				{
					extraMissions.Add(item);
				}
				else
				{
					limitedMissions.Add(item);
				}
			}
			SimParamManager.jsonExtraMissionData = extraMissions.ToArray();
			SimParamManager.jsonLimitedMissionData = limitedMissions.ToArray();
		}
	}
}
