/*
 * Shows the player's orbs whose equip possession count is non-zero, and opens the gear list for a
 * chosen orb or its profile on a long press. If equipment data is not yet loaded, OnInitialize
 * starts an HTTP sequence and cmdCreate polls it, storing the result in
 * SimParamManager.jsonEquipDatas before the view is created and sorted. cmdInput is a phase
 * machine: phase 1 waits for input, phases 100/101 wait on a command request, 200/201 on the sort
 * dialog, and 300 re-sorts. beginInput_ restores the gallery panel depth and can turn straight
 * into a re-sort or a tutorial dialog.
 */
namespace Simulation
{
	public class SimOrbSearchSelectWindow : SimWindowBase
	{
		private SimOrbSelectViewFast view_;
		private SimWindowInputResult inputResult_;
		private DRAROTEC.SysCommandRequest cmdRequest_;
		private SimSeqHttpRequestGetEquipData equipData_;
		private SimSeqSortDialog sortDialog_;
		private SimSortInfo sortInfo_;
		private int selectedTab_;
		/// <summary>
		/// type is written into the loaded sort info as the starting tab in OnInitialize.
		/// </summary>
		public SimOrbSearchSelectWindow(int type)
		{
			this.selectedTab_ = type;
		}
		public override SimViewBase OnInitialize()
		{
			this.sortInfo_ = SimSortMemorize.Load(SimSortOccasion.OrbSerch);
			this.sortInfo_.selectedTab = this.selectedTab_;
			// The request is only created when no equipment data is cached; cmdCreate phase 0
			// moves straight on when equipData_ is null.
			if (SimParamManager.jsonEquipDatas == null)
			{
				this.equipData_ = new SimSeqHttpRequestGetEquipData();
			}
			this.menuTitle = DRAROTEC.SysTextData.GetText("equip_orb_search");
			this.view_ = new SimOrbSelectViewFast(1);
			return this.view_;
		}
		public override void cmdCreate()
		{
			switch (this.phase)
			{
			case 0:
				if (this.equipData_ == null)
				{
					this.phase++;
					return;
				}
				// Returns with phase unchanged until the HTTP request reports done, then publishes
				// the result globally before anything reads it.
				if (!this.equipData_.request.isDone)
				{
					return;
				}
				SimParamManager.jsonEquipDatas = this.equipData_.jsonResult;
				this.equipData_ = null;
				this.phase++;
				break;
			case 1:
				base.WaitCommand(this.view_, new System.Action(this.view_.cmdCreate));
				this.phase++;
				break;
			// onSetupIcon_ is subscribed here, once per create, before the first sort, so every
			// built icon gets its possession count.
			case 2:
				this.view_.onSetupIcon += new System.Action<int, SimUICommonIcon>(this.onSetupIcon_);
				this.sort_(false);
				this.Done(null);
				break;
			}
		}
		public override void cmdInput()
		{
			switch (this.phase)
			{
			case 0:
				this.beginInput_();
				break;
			// Checks run in a fixed order: a pending command request first, then an open sort
			// dialog, then an icon result, then SimUIManager.inputResult. A null result in the
			// last step keeps phase at 1 for another poll.
			case 1:
				if (this.cmdRequest_ != null)
				{
					this.waitRequest_();
					break;
				}
				if (this.sortDialog_ != null)
				{
					this.waitSortDialog_();
					break;
				}
				if (this.inputResult_ == null)
				{
					this.inputResult_ = SimUIManager.inputResult;
					if (this.inputResult_ == null)
					{
						return;
					}
				}
				this.removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				this.Done(this.inputResult_);
				break;
			case 100:
				this.waitRequest_();
				break;
			// A non-null result from the request finishes input; a null one restarts input through
			// beginInput_.
			case 101:
				this.inputResult_ = (this.cmdRequest_.result as SimWindowInputResult);
				if (this.inputResult_ != null)
				{
					this.Done(this.inputResult_);
					return;
				}
				this.beginInput_();
				break;
			case 200:
				this.waitSortDialog_();
				break;
			// Reads the sort dialog's outcome from lastRequest, then detaches the dialog before
			// deciding whether to finish or restart input.
			case 201:
				this.inputResult_ = (this.lastRequest.result as SimWindowInputResult);
				this.DestroySortDialog();
				if (this.inputResult_ != null)
				{
					this.Done(this.inputResult_);
					return;
				}
				this.beginInput_();
				break;
			case 300:
				this.resort_();
				break;
			}
		}
		/// <summary>
		/// Resets per-round state, then puts the gallery panel one above the view's own panel,
		/// undoing the -100 depth set by OnLongPressIcon.
		/// </summary>
		private void beginInput_()
		{
			this.phase = 0;
			this.inputResult_ = null;
			this.cmdRequest_ = null;
			this.sortDialog_ = null;
			this.view_.iconGallery.simScrollView.scrollView.panel.depth = DRAROTEC.SysUIPanelManager.GetPanel(this.view_.panelId).panel.depth + 1;
			// isOrbCreate is cleared before resort_ runs; resort_ calls beginInput_ again, so
			// leaving the flag set would recurse without end.
			if (SimParamManager.isOrbCreate)
			{
				SimParamManager.isOrbCreate = false;
				this.resort_();
				return;
			}
			// When tutorial 128 applies, input ends at once with an Open result for the tutorial
			// dialog, and no handlers are attached.
			if (SimTutorialUtil.IsOptionTutorial(128))
			{
				this.inputResult_ = new SimWindowInputResult
				{
					changeType = SimWindowChangeType.Open,
					nextWindow = new SimTutorialDialogWindow(128, this.view_.iconGallery.simScrollView.scrollView)
				};
				this.Done(this.inputResult_);
				return;
			}
			this.addCallback_();
			SimUIManager.BeginAcceptButtonPress();
			this.phase++;
		}
		/// <summary>
		/// Phase 300 marks the re-sort; beginInput_ then resets phase to 0 and, on its normal path,
		/// leaves it at 1.
		/// </summary>
		private void resort_()
		{
			this.phase = 300;
			this.sort_(false);
			this.beginInput_();
		}
		/// <summary>
		/// This and waitSortDialog_ set a base phase and step it by one (100 to 101, 200 to 201),
		/// so the next cmdInput call reads the waited result.
		/// </summary>
		private void waitRequest_()
		{
			this.phase = 100;
			this.removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			base.WaitRequest(this.cmdRequest_);
			this.phase++;
		}
		private void waitSortDialog_()
		{
			this.phase = 200;
			this.removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			base.WaitSequence(this.sortDialog_);
			this.phase++;
		}
		public override void cmdShow()
		{
			SimWindowChangeType simWindowChangeType = (SimWindowChangeType)((int)this.args[0]);
			if (simWindowChangeType == SimWindowChangeType.Back)
			{
				this.sort_(false);
			}
			SimUIManager.ticker.Setup(10127);
			base.SelfCommand(new System.Action(base.cmdShow), this.args[0]);
			this.Done(null);
		}
		public override void cmdRelease()
		{
			// Clears isNew on every orb and waits on one reset request only when at least one flag
			// was set; the sort dialog is detached afterwards.
			SimSeqHttpRequestOrbIsNewOff simSeqHttpRequestOrbIsNewOff = null;
			bool flag = false;
			foreach (SimJsonOrbData simJsonOrbData in SimParamManager.jsonEquipDatas.orb)
			{
				if (simJsonOrbData.isNew)
				{
					flag = true;
					simJsonOrbData.isNew = false;
				}
			}
			if (flag)
			{
				simSeqHttpRequestOrbIsNewOff = new SimSeqHttpRequestOrbIsNewOff();
			}
			if (simSeqHttpRequestOrbIsNewOff != null)
			{
				base.WaitSequence(simSeqHttpRequestOrbIsNewOff);
			}
			this.DestroySortDialog();
			this.Done(null);
		}
		private void onSetupIcon_(int num, SimUICommonIcon icon)
		{
			// Shows the count from GetOrbPossession and turns the lack indicator off.
			icon.orbIcon.possession = this.view_.GetOrbPossession(icon.orbIcon.orbData);
			icon.orbIcon.showPossession = true;
			icon.orbIcon.showLack = false;
		}
		private void addCallback_()
		{
			this.view_.buttonSort.button.onPressOn += new System.Action<int>(this.OnPressSortButton);
			foreach (SimUIEquipTabIcon simUIEquipTabIcon in this.view_.tabGear.tabButton)
			{
				simUIEquipTabIcon.button.onPressOn += new System.Action<int>(this.OnPressTab);
			}
			this.view_.iconGallery.onClick += new System.Action<int>(this.OnPressIcon);
			this.view_.iconGallery.onLongTap += new System.Action<int>(this.OnLongPressIcon);
		}
		private void removeCallback_()
		{
			this.view_.buttonSort.button.onPressOn -= new System.Action<int>(this.OnPressSortButton);
			foreach (SimUIEquipTabIcon simUIEquipTabIcon in this.view_.tabGear.tabButton)
			{
				simUIEquipTabIcon.button.onPressOn -= new System.Action<int>(this.OnPressTab);
			}
			this.view_.iconGallery.onClick -= new System.Action<int>(this.OnPressIcon);
			this.view_.iconGallery.onLongTap -= new System.Action<int>(this.OnLongPressIcon);
		}
		private void OnPressIcon(int buttonNo)
		{
			// buttonNo indexes the full jsonEquipDatas.orb array, the same array handed to the
			// view by sort_; the next window starts on tab 0.
			this.inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimOrbSearchGearSelectWindow(0, SimParamManager.jsonEquipDatas.orb[buttonNo])
			};
		}
		private void OnLongPressIcon(int buttonNo)
		{
			// Pushes the gallery panel to depth -100 while the profile dialog is open; beginInput_
			// restores it afterwards.
			this.view_.iconGallery.simScrollView.scrollView.panel.depth = -100;
			this.inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimOrbProfileDialogWindow(SimParamManager.jsonEquipDatas.orb[buttonNo])
			};
		}
		private void OnPressSortButton(int buttonNo)
		{
			this.CreateSortDialog();
		}
		private void CreateSortDialog()
		{
			if (this.sortDialog_ != null)
			{
				return;
			}
			this.sortDialog_ = new SimSeqSortDialog(this.sortInfo_, SimSortDialogType.Orb, this.view_.iconGalleryNum);
			this.sortDialog_.OnSortInfoChange += new System.Action<SimSortInfo>(this.onSortInfoChange_);
			this.view_.OnIconGalleryNumChange += new System.Action<SimUIIconGalleryNum>(this.sortDialog_.SetIconGalleryNum);
		}
		private void DestroySortDialog()
		{
			if (this.sortDialog_ == null)
			{
				return;
			}
			this.sortDialog_.OnSortInfoChange -= new System.Action<SimSortInfo>(this.onSortInfoChange_);
			this.view_.OnIconGalleryNumChange -= new System.Action<SimUIIconGalleryNum>(this.sortDialog_.SetIconGalleryNum);
			this.sortDialog_ = null;
		}
		private void onSortInfoChange_(SimSortInfo sortInfo)
		{
			this.sortInfo_ = sortInfo;
			this.sort_(false);
		}
		private void OnPressTab(int buttonNo)
		{
			// Same mapping as the gear window: buttons 0 to 4 pick fixed tab codes, and other
			// numbers leave the sort untouched.
			switch (buttonNo)
			{
			case 0:
				this.sortInfo_.selectedTab = 0;
				break;
			case 1:
				this.sortInfo_.selectedTab = 110;
				break;
			case 2:
				this.sortInfo_.selectedTab = 101;
				break;
			case 3:
				this.sortInfo_.selectedTab = 102;
				break;
			case 4:
				this.sortInfo_.selectedTab = 103;
				break;
			default:
				return;
			}
			this.sort_(false);
		}
		/// <summary>
		/// The selector admits an orb only when the multiset does not already report it as
		/// contained and GetEquipPossession is non-zero, and then records it in the set. An orb
		/// with 0 equip possession is rejected before being added. A new multiset per call keeps
		/// earlier sorts from hiding orbs.
		/// </summary>
		private void sort_(bool dontMove = false)
		{
			SimOrbMultiSet multiSet = new SimOrbMultiSet();
			this.view_.Sort(SimParamManager.jsonEquipDatas.orb, this.sortInfo_, true, delegate(SimJsonOrbData orbData)
			{
				if (multiSet.Contains(orbData))
				{
					return false;
				}
				if (this.view_.GetEquipPossession(orbData) == 0)
				{
					return false;
				}
				multiSet.Add(orbData);
				return true;
			});
		}
	}
}
