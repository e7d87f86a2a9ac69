/*
 * Shows the player's gear box as a sortable, tab-filtered icon gallery, and opens a gear's detail
 * window when an icon is pressed. Sort settings are loaded for this occasion, and their tab is set
 * from the constructor. Sort changes, tab presses and returns to this window all re-sort the view
 * from SimParamManager.jsonEquipDatas.gear. Pressing the sort button only creates a
 * SimSeqSortDialog; cmdInput's polling phase notices it, runs it as a sequence, reads its result
 * and tears the dialog down. With quest data, icons of gear listed in its lockGear are labelled
 * and dimmed. On release, gear still flagged as new is cleared and one request is sent.
 */
using System;
using DRAROTEC;


namespace Simulation
{
	public class SimGearSelectWindow : SimWindowBase
	{
		private SimEquipGearSelectViewFast				view_;

		private SimWindowInputResult		inputResult_;

		private SimSeqSortDialog			sortDialog_;
		private SimSortInfo					sortInfo_;
		/// <summary>
		/// Tab chosen by the caller; OnInitialize copies it into sortInfo_.
		/// </summary>
		private int							selectedTab_;

		private SimSeqHttpRequestGetEquipData	equipData_;
		/// <summary>
		/// Optional; when null, no lock handler is attached to the view.
		/// </summary>
		private SimJsonQuestData				questData_;

		public SimGearSelectWindow(int type, SimJsonQuestData questData = null)
		{
			selectedTab_ = type;
			questData_ = questData;
		}

		/**
		 * オブジェクト初期化.
		 */
		public override SimViewBase
		OnInitialize()
		{
			// ソート設定の読み込み.
			sortInfo_ = SimSortMemorize.Load(SimSortOccasion.GearSelect);
			// The constructor's tab overrides whatever tab the stored sort settings held.
			sortInfo_.selectedTab = selectedTab_;

			// Set top bar title content.
			menuTitle = DRAROTEC.SysTextData.GetText("equip_gear_box");

			// Equipment data is requested only when none is held; cmdCreate waits for it before
			// sorting.
			if(SimParamManager.jsonEquipDatas == null){
				equipData_ = new SimSeqHttpRequestGetEquipData();
			}

			// ビュー作成 + 追加.
			view_ = new SimEquipGearSelectViewFast(null, 99, SimEquipGearSelectViewParam.EquipMoncoreView);
			return view_;
		}

		/**
		 * 生成コマンド.
		 */
		public override void
		cmdCreate()
		{
			switch(phase) {
			case 0 :
				// Phase stays 0 until the request is done, so phase 2 has gear data to sort.
				if(equipData_ != null){
					if(equipData_.request.isDone == false)
					{
						break;
					}
					SimParamManager.jsonEquipDatas = equipData_.jsonResult;
					equipData_ = null;
				}
				phase++;
				break;
			case 1 :
				// ビュー生成.
				WaitCommand(view_, view_.cmdCreate);
				phase++;
				break;
			case 2 :
				if(questData_ != null)
				{
					// Attached only when quest data exists, since onSetupIconLock reads
					// questData_.lockGear.
					view_.onSetupIcon += onSetupIconLock;
				}

				// ソート.
				view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true, null, null);

				Done();
				break;
			}
		}

		/**
		 * 入力コマンド.
		 */
		public override void
		cmdInput()
		{
			switch(phase) {
			case 0:
				// Reset because phase 101 jumps back here by goto while phase is still 101.
				phase = 0;

				// Variable initialization.
				inputResult_ = null;
				sortDialog_ = null;

				// Add callback to buttons.
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				
				phase++;
				break;
			case 1:
				// A dialog created by the sort button press takes over input; phase 100 passes
				// control to it.
				if(sortDialog_ != null) {
					goto case 100;
				}

				if(inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
				}
				if(inputResult_ != null) {
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
				}
				break;
			case 100:	// 子ウィンドウ呼び出し.
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitSequence(sortDialog_);
				phase++;
				break;
			case 101:
				// The dialog's result comes from the last waited request. The dialog is torn down
				// whether or not it produced a window result.
				inputResult_ = lastRequest.result as SimWindowInputResult;
				DestroySortDialog();
				if(inputResult_ != null) {
					Done(inputResult_);
				} else {
					goto case 0;
				}
				break;
			}
		}

		/**
		 * 表示コマンド.
		 */
		public override void
		cmdShow()
		{
			// args[0] carries how the window was reached. Only a return to this window re-sorts,
			// so the gallery reflects the current gear data.
			SimWindowChangeType changeType = (SimWindowChangeType)args[0];
			if( changeType == SimWindowChangeType.Back ) {
				// ソート.
				view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true, null, null);
			}
			SimUIManager.ticker.Setup(TickerDef.EQUIP_GEAR_BOX);

			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		/**
		 * 開放コマンド.
		 */
		public override void
		cmdRelease()
		{
			SimSeqHttpRequestGearIsNewOff gearIsNew = null;
			bool update = false;
			// Clears every new flag locally and notes whether any was set, so the request is sent
			// only when at least one flag changed.
			foreach(SimJsonGearData gear in SimParamManager.jsonEquipDatas.gear) {
				if(gear.isNew) {
					update = true;
					gear.isNew = false;
				}
			}
			if(update) {
				gearIsNew = new SimSeqHttpRequestGearIsNewOff();
			}
			if(gearIsNew != null) {
				WaitSequence(gearIsNew);
			}

			// Also drops the dialog's subscriptions if the window is released while a dialog is
			// still held.
			DestroySortDialog();

			Done();
		}

		/**
		 * Add callback to buttons.
		 */
		private void
		addCallback_()
		{
			// Each subscription is undone in removeCallback_; the two run in pairs around input
			// handling.
			view_.buttonSort.button.onPressOn += OnPressSortButton;
			view_.iconGallery.onClick += OnPressIcon;
			foreach(SimUIEquipTabIcon tabIcon in view_.tabGear.tabButton) {
				tabIcon.button.onPressOn += OnPressTab;
			}
		}

		/**
		 * Remove callback from buttons.
		 */
		private void
		removeCallback_()
		{
			view_.buttonSort.button.onPressOn -= OnPressSortButton;
			view_.iconGallery.onClick -= OnPressIcon;
			foreach(SimUIEquipTabIcon tabIcon in view_.tabGear.tabButton) {
				tabIcon.button.onPressOn -= OnPressTab;
			}
		}

		/**
		 * Handler for press sort buttons.
		 */
		private void
		OnPressSortButton(int buttonNo)
		{
			CreateSortDialog();
		}

		/**
		 * ソートダイアログを開く.
		 */
		private void
		CreateSortDialog()
		{
			// A second press is ignored while a dialog already exists.
			if(sortDialog_ != null) {
				return;
			}
			sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.Gear, view_.iconGalleryNum);
			sortDialog_.OnSortInfoChange += onSortInfoChange_;
			// Keeps the dialog's gallery size in step with the view until DestroySortDialog
			// unsubscribes.
			view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
		}

		/**
		 * ソートダイアログを閉じる.
		 */
		private void
		DestroySortDialog()
		{
			if(sortDialog_ == null) {
				return;
			}
			sortDialog_.OnSortInfoChange -= onSortInfoChange_;
			view_.OnIconGalleryNumChange -= sortDialog_.SetIconGalleryNum;
			sortDialog_ = null;
		}

		/**
		 * The handler for change sorting.
		 * 
		 * @param  sortInfo  The sorting content.
		 */
		private void
		onSortInfoChange_(SimSortInfo sortInfo)
		{
			// The dialog's settings replace the stored ones, and the view is re-sorted at once.
			sortInfo_ = sortInfo;
			view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true, null, null);
		}

		/**
		 * The handler for eqiup icon button.
		 */
		private void
		OnPressIcon(int buttonNo)
		{
			// The button number is used directly as an index into the gear array, so numbers past
			// its end are ignored.
			if(SimParamManager.jsonEquipDatas.gear.Length <= buttonNo) {
				return;
			}

			// The detail window receives the gear, the weapon id of the first hunter in the first
			// deck, the player's hunter gender and the gear's unique id.
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGearDetailWindow(SimParamManager.jsonEquipDatas.gear[buttonNo], SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id,
				                                     SimParamManager.jsonPlayerData.hunter.gender, SimParamManager.jsonEquipDatas.gear[buttonNo].uniqueId, true),
			};
		}

		/**
		 * ラジオボタンが押された時に呼び出されるハンドラ.
		 * 
		 * @param  buttonNo
		 */
		private void
		OnPressTab(int buttonNo)
		{
			// Tab order maps to the gear tab types All, Weapon, Head, Body, Hand; any other
			// number changes nothing and skips the re-sort.
			switch(buttonNo) {
			case 0:
				sortInfo_.selectedTab = (int)SimSortGearTab.All;
				break;
			case 1:
				sortInfo_.selectedTab = (int)SimSortGearTab.Weapon;
				break;
			case 2:
				sortInfo_.selectedTab = (int)SimSortGearTab.Head;
				break;
			case 3:
				sortInfo_.selectedTab = (int)SimSortGearTab.Body;
				break;
			case 4:
				sortInfo_.selectedTab = (int)SimSortGearTab.Hand;
				break;
			default:
				return;
			}

			view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true, null, null);
		}

		/// <summary>
		/// The handler of icon setup for lock
		/// </summary>
		/// <param name="num">icon Number</param>
		/// <param name="icon">icon</param>
		private void onSetupIconLock(int num, SimUICommonIcon icon)
		{
			SimJsonGearData gear = icon.gearIcon.gearData;
			// Array.Find returns 0 when no lock id matches, so a non-zero result means this gear
			// is in the quest's lock list.
			long lockGear = Array.Find(questData_.lockGear, p => p == gear.uniqueId);
			if(lockGear != 0)
			{
				icon.gearIcon.labelGeneral = SysTextData.GetText("tower_lock_gear");
				icon.gearIcon.button.isDim = true;
			}else{
				// Gear that is not locked gets an empty label.
				icon.gearIcon.labelGeneral = string.Empty;
			}
		}
	}
}
