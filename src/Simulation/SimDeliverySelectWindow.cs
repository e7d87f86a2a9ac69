/*
 * Lets the player choose gears to sell and shows what the sale would bring. cmdCreate fetches the
 * equipment list when none is cached, builds the gear gallery and sorts it; cmdInput waits for a
 * button, and while the sort dialog is open it hands control over through phases 100 and 101. The
 * icon, reset and tab callbacks change the ten delivery slots or the sort, and Refresh then sums
 * the gains, decides whether all icons are dimmed and redraws the gallery, whose icons are drawn
 * by onSetupIcon_.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// Picks up to ten gears to deliver (sell); the choices live in
	/// SimParamManager.deliveryParameter.deliveryGear, and OK opens SimDeliveryDialogWindow, which
	/// sends the sale and leaves isDelivery set so the list is rebuilt here.
	/// </summary>
	public class SimDeliverySelectWindow : SimWindowBase
	{
		private SimEquipGearSelectViewFast view_;
		private SimWindowInputResult inputResult_;
		private SimSeqSortDialog sortDialog_;
		private SimSortInfo sortInfo_;
		private int selectedTab_;
		private SimSeqHttpRequestGetEquipData equipData_;
		/// <summary>
		/// Set by Refresh when every slot is full, and read by onSetupIcon_.
		/// </summary>
		private bool isDimAll_;

		public SimDeliverySelectWindow(int type = 0)
		{
			selectedTab_ = type;

			SimDeliveryParameter param = new SimDeliveryParameter();
			// Ten slots, always packed from the front with no gaps; OnPressIcon keeps this, and
			// Refresh and OnPressOK depend on it.
			param.deliveryGear = new SimJsonGearData[10];
			param.isDelivery = false;
			SimParamManager.deliveryParameter = param;
		}

		public override SimViewBase OnInitialize()
		{
			sortInfo_ = SimSortMemorize.Load(SimSortOccasion.DeliverySelect);
			sortInfo_.selectedTab = selectedTab_;
			menuTitle = SysTextData.GetText("equip_gear_delivery");

			// Fetched only when nothing is cached; cmdRelease clears the cache, so the next window
			// fetches again.
			if (SimParamManager.jsonEquipDatas == null)
			{
				equipData_ = new SimSeqHttpRequestGetEquipData();
			}

			view_ = new SimEquipGearSelectViewFast(null, 99, SimEquipGearSelectViewParam.Delivery);
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				if (equipData_ != null)
				{
					// Polls on each call until the request is done.
					if (!equipData_.request.isDone)
					{
						break;
					}
					SimParamManager.jsonEquipDatas = equipData_.jsonResult;
					equipData_ = null;
				}
				++phase;
				break;
			case 1:
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
			case 2:
				view_.iconGallery.simScrollView.SetAnchor(SysUIPanelManager.GetPanel(view_.panelId).panel.transform,
						SimUIScrollView.AnchorType.SelectSell);
				// The icon callback is set before sorting, so the first draw already shows the
				// selection.
				view_.onSetupIcon = onSetupIcon_;
				view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true);
				Refresh();
				Done();
				break;
			}
		}

		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
				// Needed when case 101 jumps here with goto: the phase is set back so that the
				// increment below lands on 1.
				phase = 0;
				inputResult_ = null;
				sortDialog_ = null;

				// A sale was made in the dialog: the list is rebuilt from the new equipment once.
				if (SimParamManager.deliveryParameter.isDelivery)
				{
					SimParamManager.deliveryParameter.isDelivery = false;
					view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true);
				}
				Refresh();

				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				++phase;
				break;
			case 1:
				if (sortDialog_ != null)
				{
					// The sort dialog takes over; case 100 sets the phase itself, because the jump
					// arrives while the phase is still 1.
					goto case 100;
				}
				if (inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null)
					{
						break;
					}
				}
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				Done(inputResult_);
				break;
			case 100:
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitSequence(sortDialog_);
				++phase;
				break;
			case 101:
				// A window change from the sort dialog ends the input; anything else restarts
				// input through case 0 in the same call, which adds the callbacks again.
				inputResult_ = lastRequest.result as SimWindowInputResult;
				DestroySortDialog();
				if (inputResult_ != null)
				{
					Done(inputResult_);
					break;
				}
				goto case 0;
			}
		}

		public override void cmdShow()
		{
			SimWindowChangeType type = (SimWindowChangeType)args[0];
			// On Back or Bookmark the gallery is sorted again from the current jsonEquipDatas.
			if (type == SimWindowChangeType.Back || type == SimWindowChangeType.Bookmark)
			{
				view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true);
			}
			SimUIManager.ticker.Setup(TickerDef.EQUIP_SELL_GEAR);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		public override void cmdRelease()
		{
			DestroySortDialog();
			// Clears the shared equipment cache, so other screens fetch it again too.
			SimParamManager.jsonEquipDatas = null;
			Done();
		}

		private void addCallback_()
		{
			view_.buttonSort.button.onPressOn += OnPressSortButton;
			view_.iconGallery.onClickWithoutDim += OnPressIcon;
			view_.iconGallery.onLongTap += OnLongPressIcon;
			foreach (SimUIEquipTabIcon tabIcon in view_.tabGear.tabButton)
			{
				tabIcon.button.onPressOn += OnPressTab;
			}
			view_.deliveryParam.OkButton.onPressOn += OnPressOK;
			view_.deliveryParam.ResetButton.onPressOn += OnPressReset;
		}

		private void removeCallback_()
		{
			view_.buttonSort.button.onPressOn -= OnPressSortButton;
			view_.iconGallery.onClickWithoutDim -= OnPressIcon;
			view_.iconGallery.onLongTap -= OnLongPressIcon;
			foreach (SimUIEquipTabIcon tabIcon in view_.tabGear.tabButton)
			{
				tabIcon.button.onPressOn -= OnPressTab;
			}
			view_.deliveryParam.OkButton.onPressOn -= OnPressOK;
			view_.deliveryParam.ResetButton.onPressOn -= OnPressReset;
		}

		private void OnPressSortButton(int buttonNo)
		{
			// Only one sort dialog at a time; later presses are ignored until DestroySortDialog
			// runs.
			if (sortDialog_ != null)
			{
				return;
			}
			sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum);
			sortDialog_.OnSortInfoChange += onSortInfoChange_;
			// The dialog follows gallery size changes; DestroySortDialog removes both
			// subscriptions.
			view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
		}

		private void DestroySortDialog()
		{
			if (sortDialog_ == null)
			{
				return;
			}
			sortDialog_.OnSortInfoChange -= onSortInfoChange_;
			view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
			sortDialog_ = null;
		}

		private void onSortInfoChange_(SimSortInfo sortInfo)
		{
			sortInfo_ = sortInfo;
			view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true);
		}

		/// <summary>
		/// Tapping a gear toggles it: an unselected gear fills the first empty slot, a selected one
		/// is removed and the later ones move up.
		/// </summary>
		private void OnPressIcon(int buttonNo)
		{
			// Presses beyond the gear list are ignored.
			if (SimParamManager.jsonEquipDatas.gear.Length <= buttonNo)
			{
				return;
			}
			SimJsonGearData gearData = SimParamManager.jsonEquipDatas.gear[buttonNo];
			SimJsonGearData[] deliveryGear = SimParamManager.deliveryParameter.deliveryGear;
			// Compares by reference; e.g. slots [A, B, C, empty...]: tapping B shifts it out,
			// giving [A, C, empty...], and then tapping D fills slot 2. With all ten slots full, a
			// new gear finds no slot and nothing changes.
			for (int i = 0; i < deliveryGear.Length; i++)
			{
				if (deliveryGear[i] == null)
				{
					deliveryGear[i] = gearData;
					break;
				}
				if (deliveryGear[i] == gearData)
				{
					for (int j = i; j < deliveryGear.Length - 1; j++)
					{
						deliveryGear[j] = deliveryGear[j + 1];
					}
					deliveryGear[deliveryGear.Length - 1] = null;
					break;
				}
			}
			Refresh();
		}

		private void OnLongPressIcon(int buttonNo)
		{
			if (SimParamManager.jsonEquipDatas.gear.Length <= buttonNo)
			{
				return;
			}
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			// The detail uses the first deck's first hunter's weapon id and the player's gender.
			inputResult_.nextWindow = new SimGearDetailWindow(SimParamManager.jsonEquipDatas.gear[buttonNo],
																SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id,
																SimParamManager.jsonPlayerData.hunter.gender,
																SimParamManager.jsonEquipDatas.gear[buttonNo].uniqueId,
																false, -1);
		}

		private void OnPressTab(int buttonNo)
		{
			switch (buttonNo)
			{
			// Maps the tab button number to the selectedTab code used for sorting; an unknown
			// button returns without sorting again.
			case 0:
				sortInfo_.selectedTab = 0;
				break;
			case 1:
				sortInfo_.selectedTab = 110;
				break;
			case 2:
				sortInfo_.selectedTab = 101;
				break;
			case 3:
				sortInfo_.selectedTab = 102;
				break;
			case 4:
				sortInfo_.selectedTab = 103;
				break;
			default:
				return;
			}
			view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true);
		}

		private void OnPressOK(int buttonNo)
		{
			// Because the slots are packed, an empty first slot means nothing is selected.
			if (SimParamManager.deliveryParameter.deliveryGear[0] == null)
			{
				return;
			}
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Open;
			inputResult_.nextWindow = new SimDeliveryDialogWindow();
		}

		private void OnPressReset(int buttonNo)
		{
			SimJsonGearData[] deliveryGear = SimParamManager.deliveryParameter.deliveryGear;
			for (int i = 0; i < deliveryGear.Length; i++)
			{
				deliveryGear[i] = null;
			}
			Refresh();
		}

		/// <summary>
		/// Selected icons show their slot number; with all ten slots full every other icon is
		/// dimmed, otherwise favorites and equipped gear are.
		/// </summary>
		private void onSetupIcon_(int num, SimUICommonIcon icon)
		{
			bool selected = false;
			SimJsonGearData[] deliveryGear = SimParamManager.deliveryParameter.deliveryGear;
			for (int i = 0; i < deliveryGear.Length; i++)
			{
				// Matched by uniqueId; the number shown is the slot position from 1 to 10.
				if (deliveryGear[i] != null && deliveryGear[i].uniqueId == icon.gearIcon.gearData.uniqueId)
				{
					icon.gearIcon.selection = i + 1;
					selected = true;
					break;
				}
			}
			if (!selected)
			{
				icon.gearIcon.selection = 0;
			}
			if (isDimAll_)
			{
				// When the selection is full, only the selected icons stay usable.
				icon.button.isDim = !selected;
			}
			else
			{
				// Favorites and gear equipped by a hunter cannot be chosen.
				icon.button.isDim = icon.gearIcon.isFavorite || view_.checkEquipHunter(icon.gearIcon.gearData) != null;
			}
		}

		/// <summary>
		/// Sums the sale of the selection from the gear base data: its price in gold, its medals,
		/// and its sell reward other than medals.
		/// </summary>
		private void Refresh()
		{
			SimDeliveryParameter param = SimParamManager.deliveryParameter;
			int count = 0;
			param.gainGold = 0;
			param.gainMedal = 0;
			param.gainReward = 0;
			foreach (SimJsonGearData gearData in param.deliveryGear)
			{
				if (gearData == null)
				{
					// Stops at the first empty slot, since every slot after it is empty too.
					break;
				}
				SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(gearData);
				param.gainGold += baseData.price;
				param.gainMedal += baseData.medal;
				// Rewards with item id 0 or that are hunter medals are left out; e.g. three gears
				// each with a sell reward of 2 gives gainReward 6.
				if (baseData.sellReward != null && baseData.sellReward.itemId != 0 && baseData.sellReward.itemId != GameDef.RESOURCE_ID_HUNTER_MEDAL)
				{
					param.gainReward += baseData.sellReward.num;
				}
				count++;
			}
			// True only with all ten slots filled.
			isDimAll_ = count >= param.deliveryGear.Length;

			view_.deliveryParam.gainGoldLabel.text = param.gainGold.ToString();
			view_.deliveryParam.gainHunterMedalLabel.text = param.gainMedal.ToString();
			view_.deliveryParam.gainHunterRewardLabel.text = param.gainReward.ToString();
			// Shows the count against the slot total, e.g. "3/10".
			view_.deliveryParam.selectNumber.text = count.ToString() + "/" + param.deliveryGear.Length.ToString();
			view_.deliveryParam.OkButton.isEnable = count > 0;
			view_.deliveryParam.ResetButton.isEnable = count > 0;
			// The gallery is redrawn last, so the icons pick up the new isDimAll_.
			view_.iconGallery.Refresh();
		}
	}
}
