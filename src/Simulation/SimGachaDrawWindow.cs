/*
 * Plays out a gacha draw result and then waits for the player, using phase-driven commands that
 * resume from the stored phase each time they run. cmdShow plays the opening draw, reveals each
 * loose capsule and then each gear set with its contents, and gives new items above rarity 2 a
 * longer presentation. The skip button sends every path to one step that reveals everything at
 * once. It then brings back the shared UI bars, adds drawn gear to the user's count, applies
 * currency results, and shows rewards and box messages. cmdInput waits for a button or long tap,
 * refreshes the gacha lineup and closes with the chosen result. cmdRetryGacha buys again, rebuilds
 * the list and reruns cmdShow; addCallback_ and removeCallback_ must be paired around each input
 * period so each handler is attached once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DRAROTEC;

///<summary>
///ガチャ抽選ウィンドウ
///</summary>
namespace Simulation
{
	/// <summary>
	/// Window for one draw result; the draw, lineup and purchase steps hand control back whenever
	/// they queue a sequence, and resume on the phase they left.
	/// </summary>
	public class SimGachaDrawWindow : SimWindowBase
	{
		/// <summary>
		/// Set by onPressSkip_ and reset by addCallback2_; every reveal stage checks it and jumps
		/// to the reveal-all step.
		/// </summary>
		private bool					skip_;
		private SimGachaDrawView		view_;
		private SimJsonGachaPurchase	jsonData_;
		private SimJsonGachaData		gachaData_;
		private SimWindowInputResult	inputResult_;
		/// <summary>
		/// Index into the loose capsules during phases 100–200, then into the gear sets during
		/// phases 300–600.
		/// </summary>
		private int						index_;
		/// <summary>
		/// Index of the gear inside gearSets[index_] during phases 500–600.
		/// </summary>
		private int						index2_;
		private bool					single_;
		private bool					isMulti2_;
		private SimGachaTopView			topView_;
		private SimSeqGachaDraw			gachaDraw_;
		private SimSeqGachaDraw2		gachaDraw2_;
		private SimSeqGachaDraw2Set		gachaDraw2Set_;
		private SimJsonItemData			drawByItem_;
		private SimJsonGachaPurchase	purchase_;
		/// <summary>
		/// True while the shared resource, menu and ticker bars still need hiding; cleared once
		/// they are hidden and set again when a retry rebuilds the list.
		/// </summary>
		private bool					isDisplay_;
		/// <summary>
		/// Scroll progress toward the next page in steps of 10, from 0 up to 100; reset to 0
		/// whenever a capsule opens.
		/// </summary>
		private int						scrollProgress_;
		/// <summary>
		/// Ids that have already had the full new-item presentation; isNewCapsule_ checks it, and
		/// it is never cleared, so retries in the same window do not repeat it.
		/// </summary>
		private List<int>				shownGearIds_ = new List<int>();

		/// <summary>
		/// Only stores its inputs; the view is built later in OnInitialize from the same purchase
		/// data and gacha flags.
		/// </summary>
		public SimGachaDrawWindow(SimJsonGachaData gachaData, SimJsonGachaPurchase jsonData, SimGachaTopView topView, bool single, bool isMulti2)
		{
			gachaData_ = gachaData;
			jsonData_  = jsonData;
			topView_   = topView;
			isDisplay_ = true;
			single_    = single;
			isMulti2_  = isMulti2;
		}

		public override SimViewBase OnInitialize()
		{
			bgType = SimBGType.BgGachaTop;
			// The view reads jsonData_ and the free, retry and box flags only here; a retry
			// rebuilds only the gear list through gearList.Setup.
			view_  = new SimGachaDrawView(jsonData_, single_, gachaData_.isFree, gachaData_.canRetry, gachaData_.isBox);
			return view_;
		}

		/// <summary>
		/// Destroys any draw sequence still alive, for example when the window closes in the middle
		/// of a presentation, and then hands over to the base teardown.
		/// </summary>
		protected override void OnDestroy()
		{
			if (gachaDraw_ != null)
			{
				gachaDraw_.Destroy();
				gachaDraw_ = null;
			}

			if (gachaDraw2_ != null)
			{
				gachaDraw2_.Destroy();
				gachaDraw2_ = null;
			}

			if (gachaDraw2Set_ != null)
			{
				gachaDraw2Set_.Destroy();
				gachaDraw2Set_ = null;
			}

			base.OnDestroy();
		}

		public override void cmdShow()
		{
			switch(phase)
			{
			case 0:
				phase = 0;
				// Frees memory and unused assets before the draw presentation loads its own
				// resources.
				GC.Collect();
				Resources.UnloadUnusedAssets();

				if (single_ == true)
				{
					WaitSequence(new SysSeqFadeClear(0.2f));
				}
				phase++;
				break;

			case 1:
				// The draw sequence and skip button are set up only when the first argument casts
				// to 1; otherwise case 3 finishes without a presentation.
				if ((int)args[0] == 1)
				{
					addCallback2_();

					if (single_ == false)
					{
						// In multi mode the opening draw sequence plays over the main panel with
						// this view's panel given to it; in single mode the first set's capsule
						// effect starts instead.
						gachaDraw_ = new SimSeqGachaDraw(gachaData_, jsonData_, SysUIPanelId.Main, new SysUIPanelId[] { view_.panelId });
					}
					else
					{
						view_.gearList.gearSets[0].gearSet.PlayCapsuleEffect(true);
					}
				}
				phase++;
				break;

			case 2:
				if (gachaDraw_ != null)
				{
					// Stays in this phase on each call until the draw request is done, unless skip
					// was pressed, which cuts the wait short.
					if (skip_ == false && gachaDraw_.request.isDone == false)
					{
						break;
					}

					gachaDraw_.Destroy();
					gachaDraw_ = null;
				}

				// Runs the base show only after the opening sequence has finished, so the list
				// appears behind it rather than before it.
				SelfCommand(base.cmdShow, args);

				if (isDisplay_)
				{
					SimUIManager.resources.isDisplay   = false;
					SimUIManager.menuButtons.isDisplay = false;
					SimUIManager.ticker.isDisplay      = false;
					isDisplay_ = false;
				}

				phase++;
				break;

			case 3:
				SimUIManager.compositionType = SimWindowCompositionType.FadeBG;

				if ((int)args[0] != 1)
				{
					Done(null);
					return;
				}

				if (skip_)
				{
					// With skip pressed, the fade and the one-by-one reveals are bypassed.
					goto case 700;
				}

				WaitSequence(new SysSeqFadeClear(0.2f));
				phase++;
				break;

			case 4:
				index_ = 0;
				goto case 100;

			case 100:
				phase = 100;

				if (skip_)
				{
					goto case 700;
				}

				// After the last loose capsule, index_ is reset and reused for the gear-set pass.
				if (index_ >= view_.gearList.gears.Count)
				{
					index_ = 0;
					goto case 300;
				}

				int scrollCount = view_.gearList.scrollCount;

				// Scrolls once every scrollCount items. For example, with scrollCount 10 and
				// index_ 10 it moves one page (row size × row count) in ten tenths, waiting 1/30 s
				// between steps. Phase stays at 100, so each call adds 10 to scrollProgress_ until
				// it reaches 100 or the bar hits its end, and then the capsule opens.
				if (index_ >= scrollCount && (index_ % scrollCount) == 0 && scrollProgress_ < 100 &&
					view_.gearList.scrollBar.value < 1f)
				{
					view_.gearList.scrollView.MoveRelative(new Vector3(0f, (view_.gearList.scrollRowSize * view_.gearList.scrollRowCount) / 10f, 0f));
					scrollProgress_ += 10;
					WaitSequence(new SimSeqWaitForSeconds(1f / 30f));
				}
				else
				{
					scrollProgress_ = 0;
					view_.gearList.gears[index_].PlayCapsuleEffect(false);
					SysAudioPlayer.PlaySE("se_open_dropitem");

					// Only a capsule that is new, not yet shown, and above rarity 2 gets the full
					// presentation in phases 101–103; its id is recorded first so a duplicate
					// later in the list opens normally.
					if (isNewCapsule_(jsonData_.capsule[index_]) && jsonData_.capsule[index_].rarity > 2)
					{
						shownGearIds_.Add(jsonData_.capsule[index_].id);
						WaitSequence(new SimSeqWaitForSeconds(1f / 12f));
						phase++;
					}
					else
					{
						goto case 200;
					}
				}
				break;

			case 101:
				// Plays the per-item presentation over every UIPanel under this view's panel.
				gachaDraw2_ = new SimSeqGachaDraw2(gachaData_, jsonData_.capsule[index_], SysUIPanelManager.GetPanel(view_.panelId).panel.gameObject.GetComponentsInChildren<UIPanel>(), true);
				phase++;
				break;

			case 102:
				if (gachaDraw2_ != null)
				{
					if (!skip_ && !gachaDraw2_.request.isDone)
					{
						break;
					}

					gachaDraw2_.Destroy();
					gachaDraw2_ = null;
				}

				// Frees what the presentation loaded before the next capsule is revealed.
				GC.Collect();
				Resources.UnloadUnusedAssets();

				if (skip_)
				{
					goto case 700;
				}

				WaitSequence(new SysSeqFadeClear(0.2f));
				phase++;
				break;

			case 103:
				goto case 200;

			case 200:
				phase = 200;

				// Waits until the capsule's open effect has finished before moving to the next
				// index.
				if (view_.gearList.gears[index_].IsPlayingCapsuleEffect())
				{
					break;
				}

				index_++;
				goto case 100;

			case 300:
				phase = 300;

				if (skip_)
				{
					goto case 700;
				}

				if (index_ >= view_.gearList.gearSets.Count)
				{
					index_ = 0;
					goto case 800;
				}

				// Keeps the current set in view from the fifth set on. For example, with 8 sets,
				// index 4 gives (4−3)/(8−4) = 0.25 and index 7 gives 1.0. Because index_ is below
				// Count here, Count is at least 5 and the divisor is never zero.
				if (index_ >= 4)
				{
					view_.gearList.scrollBar.value = ((float)index_ - 3f) / ((float)view_.gearList.gearSets.Count - 4f);
				}

				// In single mode a set has no set-level effect or set presentation; its gears are
				// revealed directly.
				if (single_)
				{
					index2_ = 0;
					goto case 500;
				}
				else
				{
					view_.gearList.gearSets[index_].gearSet.PlayCapsuleEffect(false);
					SysAudioPlayer.PlaySE("se_open_dropitem");
					WaitSequence(new SimSeqWaitForSeconds(1f / 12f));
					phase++;
				}
				break;

			case 301:
				// Plays the set-level presentation using the set's own capsule data.
				gachaDraw2Set_ = new SimSeqGachaDraw2Set(gachaData_, view_.gearList.gearSets[index_].jsonData, SysUIPanelManager.GetPanel(view_.panelId).panel.gameObject.GetComponentsInChildren<UIPanel>());
				phase++;
				break;

			case 302:
				if (gachaDraw2Set_ != null)
				{
					if (!skip_ && !gachaDraw2Set_.request.isDone)
					{
						break;
					}

					gachaDraw2Set_.Destroy();
					gachaDraw2Set_ = null;
				}

				GC.Collect();
				Resources.UnloadUnusedAssets();

				if (skip_)
				{
					goto case 700;
				}

				// Activates the set's gear icons only after its set presentation has ended.
				foreach (SimUICommonIcon gear in view_.gearList.gearSets[index_].gears)
				{
					gear.gameObject.SetActive(true);
				}

				WaitSequence(new SysSeqFadeClear(0.2f));
				phase++;
				break;

			case 303:
				goto case 400;

			case 400:
				phase = 400;

				if (view_.gearList.gearSets[index_].gearSet.IsPlayingCapsuleEffect())
				{
					break;
				}

				index2_ = 0;
				goto case 500;

			case 500:
				phase = 500;

				if (skip_)
				{
					goto case 700;
				}

				// After the last gear of a set, moves to the next set.
				if (index2_ >= view_.gearList.gearSets[index_].gears.Count)
				{
					index2_ = 0;
					index_++;
					goto case 300;
				}

				view_.gearList.gearSets[index_].gears[index2_].PlayCapsuleEffect(false);
				SysAudioPlayer.PlaySE("se_open_dropitem");

				// Same new-item test as the loose capsules, applied to the set's entry at index2_.
				if (isNewCapsule_(view_.gearList.gearSets[index_].jsonData.set[index2_]) && view_.gearList.gearSets[index_].jsonData.set[index2_].rarity > 2)
				{
					shownGearIds_.Add(view_.gearList.gearSets[index_].jsonData.set[index2_].id);
					WaitSequence(new SimSeqWaitForSeconds(1f / 12f));
					phase++;
				}
				else
				{
					goto case 600;
				}
				break;

			case 501:
				gachaDraw2_ = new SimSeqGachaDraw2(gachaData_, view_.gearList.gearSets[index_].jsonData.set[index2_], SysUIPanelManager.GetPanel(view_.panelId).panel.gameObject.GetComponentsInChildren<UIPanel>(), true);
				phase++;
				break;

			case 502:
				if (gachaDraw2_ != null)
				{
					if (!skip_ && !gachaDraw2_.request.isDone)
					{
						break;
					}

					gachaDraw2_.Destroy();
					gachaDraw2_ = null;
				}

				GC.Collect();
				Resources.UnloadUnusedAssets();

				if (skip_)
				{
					goto case 700;
				}

				WaitSequence(new SysSeqFadeClear(0.2f));
				phase++;
				break;

			case 503:
				goto case 600;

			case 600:
				phase = 600;

				if (view_.gearList.gearSets[index_].gears[index2_].IsPlayingCapsuleEffect())
				{
					break;
				}

				index2_++;
				goto case 500;

			// Reveal-all step: clears the fade at once, plays the open effect on every capsule,
			// set and set gear, and activates all set gears, so any partly played path ends in the
			// same state.
			case 700:
				phase = 700;
				WaitSequence(new SysSeqFadeClearImmediate());

				for (int i = 0; i < view_.gearList.gears.Count; i++)
				{
					view_.gearList.gears[i].PlayCapsuleEffect(false);
				}

				for (int i = 0; i < view_.gearList.gearSets.Count; i++)
				{
					view_.gearList.gearSets[i].gearSet.PlayCapsuleEffect(false);

					for (int j = 0; j < view_.gearList.gearSets[i].gears.Count; j++)
					{
						view_.gearList.gearSets[i].gears[j].gameObject.SetActive(true);
						view_.gearList.gearSets[i].gears[j].PlayCapsuleEffect(false);
					}
				}
				goto case 800;

			case 800:
				phase = 800;
				// Brings the shared UI bars back that case 2 hid; these commands and the gear
				// dialog are the requests case 801 waits on.
				WaitCommand(SimUIManager.resources,   SimUIManager.resources.cmdAnimationIn);
				WaitCommand(SimUIManager.menuButtons, SimUIManager.menuButtons.cmdAnimationIn);
				WaitCommand(SimUIManager.ticker,      SimUIManager.ticker.cmdAnimationIn);
				removeCallback2_();

				// Counts only entries whose item type is Gear, from both the loose list and every
				// set. For example, with gear 98, gearMax 100 and 5 gears drawn, the count becomes
				// 103 and is clamped to 100, and the dialog reports 3.
				SimParamManager.jsonHome.userParam.gear += view_.gearList.gears.Where(p => p.itemType == SimItemType.Gear).Count();

				for (int i = 0; i < view_.gearList.gearSets.Count; i++)
				{
					SimParamManager.jsonHome.userParam.gear += view_.gearList.gearSets[i].gears.Where(p => p.itemType == SimItemType.Gear).Count();
				}

				if (SimParamManager.jsonHome.userParam.gear > SimParamManager.jsonHome.userParam.gearMax)
				{
					var diff = SimParamManager.jsonHome.userParam.gear - SimParamManager.jsonHome.userParam.gearMax;
					SimParamManager.jsonHome.userParam.gear = SimParamManager.jsonHome.userParam.gearMax;
					WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("gacha_draw_over_multi", diff.ToString()), SysUIPanelId.Dialog));
				}

				// Applies currency results from the purchase data recursively and pushes the user
				// parameters to the UI.
				updateGachaPurchaseResult_(jsonData_);
				phase++;
				break;

			case 801:
				if (!lastRequest.isDone)
				{
					break;
				}

				// Shows reward dialogs one at a time: case 802 drops the first entry and returns
				// here, so three rewards give three dialogs in array order.
				if (jsonData_.reward.Length > 0)
				{
					WaitSequence(new SimSeqItemMultiDialog(jsonData_.reward[0]));
					phase++;
				}
				else
				{
					goto case 803;
				}
				break;

			case 802:
				jsonData_.reward = jsonData_.reward.Skip(1).Take(jsonData_.reward.Length - 1).ToArray();
				goto case 801;

			case 803:
				// A box change only shows a message whose text depends on whether the box ended.
				if (jsonData_.changeBoxFlg)
				{
					if (jsonData_.endOfBox)
					{
						SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("gacha_box_do_reset_for_end"), SysUIPanelId.Dialog);
					}
					else
					{
						SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("gacha_box_do_reset_for_empty"), SysUIPanelId.Dialog);
					}
				}

				Done(null);
				break;
			}
		}

		private void updateGachaPurchaseResult_(SimJsonGachaPurchase jsonData)
		{
			updateGachaPurchaseResultCore_(jsonData.capsule);
			SimUserParamUtil.ApplyToUI();
		}

		/// <summary>
		/// Walks the capsules and, recursively, each capsule's set, changing user parameters only
		/// for the two ids the switch handles; any other id only has its set visited.
		/// </summary>
		private void updateGachaPurchaseResultCore_(SimJsonGachaCapsuleData[] capsuleDatas)
		{
			foreach (var capsuleData in capsuleDatas)
			{
				switch (capsuleData.id)
				{
				case 10000001: // 燦華石
					SimParamManager.jsonHome.userParam.gold += capsuleData.num;
					break;

				case 10000002: // cp
					SimParamManager.jsonHome.userParam.cp += capsuleData.num;

					// The cp change is split between the free and paid counters, free first. For
					// example, with num −30 and rainbowGearFree 20, paid drops by 10 and free
					// becomes 0; with num −10 and free 20, free becomes 10.
					if (SimParamManager.jsonHome.userParam.rainbowGearFree >= -capsuleData.num)
					{
						SimParamManager.jsonHome.userParam.rainbowGearFree -= -capsuleData.num;
					}
					else
					{
						SimParamManager.jsonHome.userParam.rainbowGearPaid -= (-capsuleData.num - SimParamManager.jsonHome.userParam.rainbowGearFree);
						SimParamManager.jsonHome.userParam.rainbowGearFree = 0;
					}
					break;
				}

				updateGachaPurchaseResultCore_(capsuleData.set);
			}
		}

		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
				phase = 0;
				// Clears any earlier result so that only a press made during this input period
				// counts.
				inputResult_ = null;
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;

			case 1:
				// inputResult_ may already have been set by OnPressOK or pressCapsuleCore_;
				// otherwise the UI manager's result is polled, and the phase repeats until one
				// exists.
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

				// While a tutorial step is pending, whatever was pressed is replaced by a move to
				// the home quest window.
				if (SimParamManager.jsonLoginData.nextTutorialId != 0)
				{
					inputResult_ = new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Top,
						nextWindow = new SimHomeQuestWindow(),
						select     = SimMenuButtonSelect.Home,
					};
					Done(inputResult_);
					return;
				}

				if (inputResult_ == null)
				{
					break;
				}

				goto case 200;

			case 200:
				phase = 200;
				WaitSequence(new SimSeqHttpRequestGachaLineup());
				phase++;
				break;

			case 201:
				// A failed lineup request is sent again without limit; the window closes only
				// after one succeeds.
				if (SimHttpUtil.IsFail(lastRequest))
				{
					WaitSequence(new SimSeqHttpRequestGachaLineup());
					break;
				}

				SimParamManager.jsonGachaLineup = (SimJsonGachaLineup)lastRequest.result;

				// Stores the new lineup and refreshes badges before closing with the chosen
				// result.
				SimGachaTopWindow.UpdateBadgeData(SimParamManager.jsonGachaLineup);

				Done(inputResult_);
				break;
			}
		}

		private void cmdRetryGacha()
		{
			var gachaId = (int)args[0];

			// The second multi option uses its own item count, item id and payment value; these
			// three locals are recomputed on every call.
			int	multiNum = isMulti2_ ? gachaData_.multiItemNum2	: gachaData_.multiItemNum;
			int itemId	 = isMulti2_ ? gachaData_.multiItemId2	: gachaData_.multiItemId;
			int trypay	 = isMulti2_ ? gachaData_.multiNum2		: gachaData_.multiNum;

			switch (phase)
			{
			case 0:
				phase = 0;

				if (gachaData_.multiNum == 0)
				{
					Done(null);
					return;
				}

				// The item list is fetched only when no cached copy exists; a failed fetch ends
				// the retry.
				if (SimParamManager.jsonItemGet == null)
				{
					WaitSequence(new SimSeqHttpRequestItemGet());
					phase++;
					break;
				}
				goto case 2;

			case 1:
				phase = 1;

				if (SimHttpUtil.IsFail(lastRequest))
				{
					Done(null);
					return;
				}
				SimParamManager.jsonItemGet = (SimJsonItemGet)lastRequest.result;
				goto case 2;

			case 2:
				phase = 2;
				// A draw item missing from the list is logged, and the retry ends without a
				// purchase.
				drawByItem_ = Array.Find(SimParamManager.jsonItemGet.items, p => p.id == itemId);

				if (drawByItem_ == null)
				{
					SysDebug.Log("Unknown itemId: {0}".FormatString(itemId));
					Done(null);
					return;
				}

				// When the player holds too few items, the phase is set to one of the shortage
				// dialogs by item id, and the next call resumes there.
				if (multiNum > drawByItem_.num)
				{
					switch (itemId)
					{
					// CP不足
					case 10000002:
						phase = 1100;
						break;

					// 燦華プラス不足
					case 10000004:
						phase = 1200;
						break;

					// 試験石不足
					case 10000005:
						phase = 1300;
						break;

					// 他
					default:
						phase = 1400;
						break;
					}
					return;
				}
				goto case 200;

			case 200:
				phase = 200;

				if (SimParamManager.jsonLoginData.nextTutorialId != 0 && SimUIManager.tutorialArrow != null)
				{
					// 回すボタンを押したので、矢印消す
					WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
				}

				// Three confirm dialogs are used: the tutorial one has a disabled cancel button,
				// the normal one adds paid and free counts for the cp item, and one is used when
				// the item count is zero.
				if (multiNum != 0)
				{
					if (SimParamManager.jsonLoginData.nextTutorialId != 0)
					{
						Vector2 pos = new Vector2(124f, -124f);
						Quaternion qua = new Quaternion(0f, 0f, 180f, 0f);

						WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreate, SysUIAnchorType.Center, pos, true, qua); // 確認ダイアログにも回すボタンがあるので、そっちを指す

						WaitSequence(new SimSeqMessageDialog(
									 SysTextData.GetText("gacha_retry_title", gachaData_.title),
						SysTextData.GetText("gacha_dialog_item2", SimItemUtil.GetItemName(itemId), SimItemUtil.GetItemNum(itemId, multiNum),
												trypay,
												SimItemUtil.GetItemName(itemId),
												SimItemUtil.GetItemNum(itemId, drawByItem_.num),
												string.Empty
												),
						SimDialogButtonInfo.NoEnable,
						new SimDialogButtonInfo
						{
							text  = SysTextData.GetText("common_retry"),
							color = SimDialogButtonColor.Yellow
						},
						null
						));
					}
					else
					{
						string paidOnly = string.Empty;
						string concatRainbowGear = string.Empty;

						if (itemId == 10000002)
						{
							if (gachaData_.paidOnly)
							{
								paidOnly = "[ff0000]有償[-] ";
							}

							concatRainbowGear = "(有償：" + SimParamManager.jsonHome.userParam.rainbowGearPaid + "個　無償：" + SimParamManager.jsonHome.userParam.rainbowGearFree + "個)";
						}

						WaitSequence(new SimSeqMessageDialog(
									 SysTextData.GetText("gacha_retry_title", gachaData_.title),
						SysTextData.GetText("gacha_dialog_item2", paidOnly + SimItemUtil.GetItemName(itemId), SimItemUtil.GetItemNum(itemId, multiNum),
												trypay,
												SimItemUtil.GetItemName(itemId),
												SimItemUtil.GetItemNum(itemId, drawByItem_.num),
												concatRainbowGear
												),
						SimDialogButtonInfo.No,
						new SimDialogButtonInfo
						{
							text  = SysTextData.GetText("common_retry"),
							color = SimDialogButtonColor.Yellow
						},
						null
						));
					}
				}
				else
				{
					WaitSequence(new SimSeqMessageDialog(
								 gachaData_.title,
					SysTextData.GetText("gacha_dialog_item_free", trypay),
					SimDialogButtonInfo.No,
					new SimDialogButtonInfo
					{
						text  = SysTextData.GetText("common_retry"),
						color = SimDialogButtonColor.Yellow
					},
					null
					));
				}
				// Input is detached while the dialog is open; every exit path below reattaches it
				// before finishing.
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				phase++;
				break;

			case 201:
				if (SimParamManager.jsonLoginData.nextTutorialId == 0)
				{
					// Result 1 is the first dialog button, so the purchase is dropped and input is
					// restored. In the tutorial that button is disabled, so the purchase always
					// goes ahead.
					if ((int)lastRequest.result == 1)
					{
						addCallback_();
						SimUIManager.BeginAcceptButtonPress();
						Done(null);
						return;
					}
				}
				else
				{
					if (lastRequest.isDone && SimUIManager.tutorialArrow != null)
					{
						// ガチャを回したので、矢印を消す
						WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
					}
				}

				// Always buys once; type selects the second multi option when isMulti2_ is set.
				WaitSequence(new SimSeqHttpRequestGachaPurchase
				{
					gachaId = gachaId,
					multi   = 1,
					type    = isMulti2_ ? 1 : 0,
				});
				phase++;
				break;

			case 202:
				if (SimHttpUtil.IsFail(lastRequest))
				{
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					Done(null);
					return;
				}

				purchase_ = (SimJsonGachaPurchase)lastRequest.result;
				// The local item count is reduced only after the server confirms the purchase.
				view_.UpdateButons(purchase_.boxStep, purchase_.canBoxGachaRetry);

				SimItemUtil.AddItemNum(itemId, -multiNum, gachaData_.paidOnly);
				goto case 300;

			case 300:
				phase = 300;

				if (purchase_.nextTutorialId != 0)
				{
					SimParamManager.jsonLoginData.nextTutorialId = purchase_.nextTutorialId;
				}
				goto case 600;

			case 600:
				phase = 600;
				WaitSequence(new SysSeqFadeBlack(0.2f));
				phase++;
				break;

			case 601:
				SimUIManager.compositionType = SimWindowCompositionType.FadeBlack;
				// Replaces the shown result with the new purchase before rebuilding the list and
				// rerunning cmdShow with the Next change type.
				jsonData_ = purchase_;
				view_.gearList.Setup(jsonData_.capsule, single_);
				isDisplay_ = true;

				SimUIManager.EndAcceptButtonPress();
				SelfCommand(cmdShow, SimWindowChangeType.Next);
				phase++;
				break;

			case 602:
				addCallback_();

				SimUIManager.BeginAcceptButtonPress();

				Done(null);
				break;

			// CP足りないので商店へのダイアログ
			case 1100:
				phase = 1100;
				WaitSequence(new SimSeqMessageDialog(SysTextData.GetText("gacha_dialog_lack_cp"), new SimDialogButtonInfo
				{
					text  = SysTextData.GetText("common_cancel"),
					color = SimDialogButtonColor.Red
				},
													 new SimDialogButtonInfo
				{
					text = SysTextData.GetText("common_shop"),
				},
													 null));
				phase++;
				break;

			case 1101:
				switch ((int)lastRequest.result)
				{
				case 1:
				default:
					Done(null);
					break;

				// 商店
				case 2:
					// The shop choice stores a shop-window result in inputResult_ but closes this
					// command with null.
					inputResult_ = new SimWindowInputResult()
					{
						changeType = SimWindowChangeType.Next,
						nextWindow = new SimShopWindow(),
					};
					Done(null);
					break;
				}
				break;

			// 試験石不足
			case 1300:
				phase = 1300;
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("gacha_dialog_lack_competition", SimItemUtil.GetItemNum(itemId, multiNum)), SysUIPanelId.Dialog));
				phase++;
				break;

			case 1301:
				Done(null);
				break;

			// 燦華プラス不足
			case 1200:
				phase = 1200;
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("gacha_dialog_lack_fp", SimItemUtil.GetItemNum(itemId, multiNum), trypay), SysUIPanelId.Dialog));
				phase++;
				break;

			case 1201:
				Done(null);
				break;

			// その他アイテム不足
			case 1400:
				phase = 1400;
				WaitSequence(SimSeqMessageDialog.CreateConfirm(SysTextData.GetText("gacha_dialog_lack_item", SimItemUtil.GetItemName(itemId), gachaData_.title, SimItemUtil.GetItemNum(itemId, multiNum)), SysUIPanelId.Dialog));
				phase++;
				break;

			case 1401:
				Done(null);
				break;
			}
		}

		public override void cmdRelease()
		{
			switch (phase)
			{
			case 0:
				SelfCommand(base.cmdRelease);
				phase++;
				break;

			case 1:
				Done(null);
				break;
			}
		}

		/// <summary>
		/// 新しい宝箱なら true を返す
		/// </summary>
		private bool isNewCapsule_(SimJsonGachaCapsuleData jsonData)
		{
			if (jsonData.isNew == false)
			{
				return false;
			}

			if (shownGearIds_.Exists(p => p == jsonData.id))
			{
				return false;
			}

			return true;
		}

		private void addCallback_()
		{
			view_.button.isDisplay = true;
			view_.button.isEnable  = true;
			view_.button.onPressOn += OnPressOK;

			if (view_.retryButton.isDisplay)
			{
				view_.retryButton.isEnable  = true;
				view_.retryButton.onPressOn += OnPressRetry;
			}

			if (view_.boxDetailButton.isDisplay)
			{
				view_.boxDetailButton.isEnable  = true;
				view_.boxDetailButton.onPressOn += OnPressBoxDetail;
			}

			view_.gearList.enableScroll = true;

			for (int i = 0; i < view_.gearList.gears.Count; i++)
			{
				view_.gearList.gears[i].button.onLongTap += OnPressCapsule;
				// Loose capsule buttons carry their list index, which OnPressCapsule uses to look
				// up capsuleGears.
				view_.gearList.gears[i].button.buttonNo = i;
			}

			for (int i = 0; i < view_.gearList.gearSets.Count; i++)
			{
				for (int j = 0; j < view_.gearList.gearSets[i].gears.Count; j++)
				{
					view_.gearList.gearSets[i].gears[j].button.onLongTap += OnPressGearSetCapsule;
					// Encodes the set and gear as i·100+j; OnPressGearSetCapsule decodes it with
					// /100 and %100, which works only while a set holds fewer than 100 gears. For
					// example, set 2, gear 5 gives 205.
					view_.gearList.gearSets[i].gears[j].button.buttonNo = (i * 100) + j;
				}
			}
		}

		private void removeCallback_()
		{
			view_.button.onPressOn -= OnPressOK;
			view_.button.isEnable   = false;

			if (view_.retryButton.isDisplay)
			{
				view_.retryButton.onPressOn -= OnPressRetry;
				view_.retryButton.isEnable   = false;
			}

			if (view_.boxDetailButton.isDisplay)
			{
				view_.boxDetailButton.onPressOn -= OnPressBoxDetail;
				view_.boxDetailButton.isEnable   = false;
			}

			view_.gearList.enableScroll = false;

			for (int i = 0; i < view_.gearList.gears.Count; i++)
			{
				view_.gearList.gears[i].button.onLongTap -= OnPressCapsule;
			}

			for (int i = 0; i < view_.gearList.gearSets.Count; i++)
			{
				for (int j = 0; j < view_.gearList.gearSets[i].gears.Count; j++)
				{
					view_.gearList.gearSets[i].gears[j].button.onLongTap -= OnPressGearSetCapsule;
				}
			}
		}

		private void OnPressOK(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Back,
			};

			// Stores a Back result for cmdInput to pick up on its next call.
			SimUIManager.compositionType = SimWindowCompositionType.FadeBlack;
		}

		private void OnPressRetry(int buttonNo)
		{
			// Starts a repurchase of the same gacha while the input command is still waiting.
			SelfCommand(cmdRetryGacha, gachaData_.gachaId);
		}

		private void OnPressBoxDetail(int buttonNo)
		{
			removeCallback_();

			// Detaches input and closes at once with a result that opens a web view; the gacha id
			// and multi value go into the query string.
			Done(new SimWindowInputResult()
			{
				changeType      = SimWindowChangeType.Open,
				nextWindow      = new SimWebViewWindow(
							"排出確率",
							SysBuildSetting.simServer + "/socialsv/webview/GachaRateView.do?gacha_id={0}&multi={1}".FormatString(gachaData_.gachaId, 1),
							WebViewSize.Dialog
							),
			});
		}
		/// <summary>
		/// 宝箱ギヤをタッチしたとき
		/// </summary>
		private void OnPressCapsule(int buttonNo)
		{
			pressCapsuleCore_(view_.gearList.capsuleGears[buttonNo]);
		}

		/// <summary>
		/// 宝箱ギヤ　ギヤセットをタッチしたとき
		/// </summary>
		private void OnPressGearSetCapsule(int buttonNo)
		{
			int i = buttonNo / 100;
			int j = buttonNo % 100;

			pressCapsuleCore_(view_.gearList.gearSets[i].jsonData.set[j]);
		}

		private void pressCapsuleCore_(SimJsonGachaCapsuleData capsule)
		{
			// Gear opens the detail window through inputResult_, which cmdInput returns; other
			// items open a detail dialog without leaving the input period.
			var type = SimItemUtil.GetItemType(capsule.id);

			if (type == SimItemType.Gear)
			{
				// ギヤ詳細
				var data = SimGearLevelUtil.CreateGearData(capsule.id, capsule.level);
				inputResult_ = new SimWindowInputResult()
				{
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimGearDetailWindow(data, -1, -1, 0, false),
				};
			}
			else
			{
				// アイテム詳細
				WaitSequence(new SimSeqItemDetailDialog(capsule.id, capsule.num, capsule.level));
			}
		}

		private void addCallback2_()
		{
			// Resets skip before attaching, so a skip from an earlier draw does not cut the new
			// one short.
			skip_ = false;
			topView_.buttonSkip.onClick += onPressSkip_;
			topView_.buttonSkip.isDisplay = true;
		}

		private void removeCallback2_()
		{
			topView_.buttonSkip.onClick -= onPressSkip_;
			topView_.buttonSkip.isDisplay = false;
		}

		private void onPressSkip_(int buttonNo)
		{
			// Hides the button at once so a second press has no effect; the flag stays set until
			// the next addCallback2_.
			skip_ = true;
			topView_.buttonSkip.isDisplay = false;
		}
	}
}
