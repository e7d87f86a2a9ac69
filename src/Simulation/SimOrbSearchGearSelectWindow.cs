/*
 * Lists the gears that hold a given orb and lets the player open one of them in a gear detail
 * window. The constructor builds gearList_ from SimParamManager.jsonEquipDatas.gear by matching
 * orb id and level. OnInitialize loads the stored sort settings and creates the view, and
 * cmdCreate fills the view once the view's own creation command has finished. cmdInput runs a
 * phase machine: it subscribes the view's button handlers, waits until a handler or SimUIManager
 * yields a result, and hands control to the sort dialog whenever one has been opened. Every
 * re-sort also rewrites the "matches/gearMax" counter label.
 */
namespace Simulation
{
	public class SimOrbSearchGearSelectWindow : SimWindowBase
	{
		private SimEquipGearSelectViewFast view_;
		private SimWindowInputResult inputResult_;
		private SimSeqSortDialog sortDialog_;
		private SimSortInfo sortInfo_;
		private int selectedTab_;
		private SimJsonOrbData orbData_;
		private SimJsonGearData[] gearList_;
		/// <summary>
		/// type becomes the initial sort tab, and orbData is the orb whose id and level every
		/// listed gear must carry.
		/// </summary>
		public SimOrbSearchGearSelectWindow(int type, SimJsonOrbData orbData)
		{
			this.selectedTab_ = type;
			this.bookmark = false;
			this.orbData_ = orbData;
			this.InitGearList();
		}
		/// <summary>
		/// Rebuilds gearList_ from scratch: a gear qualifies when any non-null orb slot matches
		/// both the id and the level of orbData_. The break stops at the first matching slot, so a
		/// gear with two identical matching orbs is still listed once, while a gear holding the
		/// same orb id at another level is left out.
		/// </summary>
		private void InitGearList()
		{
			System.Collections.Generic.List<SimJsonGearData> list = new System.Collections.Generic.List<SimJsonGearData>();
			foreach (SimJsonGearData simJsonGearData in SimParamManager.jsonEquipDatas.gear)
			{
				for (int i = 0; i < simJsonGearData.orb.Length; i++)
				{
					SimJsonOrbData simJsonOrbData = simJsonGearData.orb[i];
					if (simJsonOrbData != null)
					{
						if (simJsonOrbData.id == this.orbData_.id)
						{
							if (simJsonOrbData.level == this.orbData_.level)
							{
								list.Add(simJsonGearData);
								break;
							}
						}
					}
				}
			}
			this.gearList_ = list.ToArray();
		}
		public override SimViewBase OnInitialize()
		{
			// Overrides the remembered tab with the one passed to the constructor, so the window
			// opens on the requested tab whatever value was saved.
			this.sortInfo_ = SimSortMemorize.Load(SimSortOccasion.OrbSerchGearSelect);
			this.sortInfo_.selectedTab = this.selectedTab_;
			this.menuTitle = DRAROTEC.SysTextData.GetText("equip_search_result");
			this.view_ = new SimEquipGearSelectViewFast(null, 99, SimEquipGearSelectViewParam.None);
			return this.view_;
		}
		public override void cmdCreate()
		{
			switch (this.phase)
			{
			// The view's creation is awaited first; phase 1 then fills it, because the view's
			// controls do not exist until its cmdCreate has run.
			case 0:
				base.WaitCommand(this.view_, new System.Action(this.view_.cmdCreate));
				this.phase++;
				break;
			case 1:
				this.view_.Sort(this.gearList_, this.sortInfo_, true, null, null);
				// Counter text is "matches/capacity", e.g. 3 matching gears with gearMax 200 gives
				// "3/200".
				this.view_.iventory.numberLabel.text = this.gearList_.Length.ToString() + "/" + SimParamManager.jsonHome.userParam.gearMax.ToString();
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
			// Phase 1 is entered after beginInput_, and a pending sort dialog takes priority over
			// any icon result. If no handler has set inputResult_, the global
			// SimUIManager.inputResult is tried; a null there leaves phase at 1 so a later call
			// checks again.
			case 1:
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
				// Handlers are detached and button acceptance ended before Done, so no press can
				// overwrite the result after it is returned.
				this.removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				this.Done(this.inputResult_);
				break;
			case 100:
				this.waitSortDialog_();
				break;
			// Reached after waitSortDialog_ has waited on the dialog; a non-null dialog result
			// ends input with that result, otherwise input restarts from phase 0.
			case 101:
				this.inputResult_ = (this.lastRequest.result as SimWindowInputResult);
				this.DestroySortDialog();
				if (this.inputResult_ != null)
				{
					this.Done(this.inputResult_);
					return;
				}
				this.beginInput_();
				break;
			}
		}
		/// <summary>
		/// Resets per-round state and moves to phase 1; it also clears SimParamManager.isOrbCreate,
		/// the flag SimOrbSearchSelectWindow checks to decide whether to re-sort.
		/// </summary>
		private void beginInput_()
		{
			this.phase = 0;
			this.inputResult_ = null;
			this.sortDialog_ = null;
			SimParamManager.isOrbCreate = false;
			this.addCallback_();
			SimUIManager.BeginAcceptButtonPress();
			this.phase++;
		}
		/// <summary>
		/// Sets phase to 100 and immediately advances it to 101, so the next cmdInput call handles
		/// the dialog result.
		/// </summary>
		private void waitSortDialog_()
		{
			this.phase = 100;
			this.removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			base.WaitSequence(this.sortDialog_);
			this.phase++;
		}
		public override void cmdShow()
		{
			// args[0] carries the change type as an int. The list is rebuilt only on Back or
			// Bookmark, so the gears and counter match the current equipment data when this window
			// reappears.
			SimWindowChangeType simWindowChangeType = (SimWindowChangeType)((int)this.args[0]);
			if (simWindowChangeType == SimWindowChangeType.Back || simWindowChangeType == SimWindowChangeType.Bookmark)
			{
				this.InitGearList();
				this.view_.Sort(this.gearList_, this.sortInfo_, true, null, null);
				this.view_.iventory.numberLabel.text = this.gearList_.Length.ToString() + "/" + SimParamManager.jsonHome.userParam.gearMax.ToString();
			}
			SimUIManager.ticker.Setup(10128);
			base.SelfCommand(new System.Action(base.cmdShow), this.args[0]);
			this.Done(null);
		}
		public override void cmdRelease()
		{
			// Clears isNew on every gear, not only the listed ones, and waits on one request only
			// if at least one flag was actually set; with no new gears nothing is sent.
			SimSeqHttpRequestGearIsNewOff simSeqHttpRequestGearIsNewOff = null;
			bool flag = false;
			foreach (SimJsonGearData simJsonGearData in SimParamManager.jsonEquipDatas.gear)
			{
				if (simJsonGearData.isNew)
				{
					flag = true;
					simJsonGearData.isNew = false;
				}
			}
			if (flag)
			{
				simSeqHttpRequestGearIsNewOff = new SimSeqHttpRequestGearIsNewOff();
			}
			if (simSeqHttpRequestGearIsNewOff != null)
			{
				base.WaitSequence(simSeqHttpRequestGearIsNewOff);
			}
			this.Done(null);
		}
		/// <summary>
		/// Must stay paired with removeCallback_; removing with a fresh delegate works because
		/// delegates compare equal by target and method.
		/// </summary>
		private void addCallback_()
		{
			this.view_.buttonSort.button.onPressOn += new System.Action<int>(this.OnPressSortButton);
			this.view_.iconGallery.onClickWithoutDim += new System.Action<int>(this.OnPressIcon);
			foreach (SimUIEquipTabIcon simUIEquipTabIcon in this.view_.tabGear.tabButton)
			{
				simUIEquipTabIcon.button.onPressOn += new System.Action<int>(this.OnPressTab);
			}
		}
		private void removeCallback_()
		{
			this.view_.buttonSort.button.onPressOn -= new System.Action<int>(this.OnPressSortButton);
			this.view_.iconGallery.onClickWithoutDim -= new System.Action<int>(this.OnPressIcon);
			foreach (SimUIEquipTabIcon simUIEquipTabIcon in this.view_.tabGear.tabButton)
			{
				simUIEquipTabIcon.button.onPressOn -= new System.Action<int>(this.OnPressTab);
			}
		}
		private void OnPressSortButton(int buttonNo)
		{
			this.CreateSortDialog();
		}
		/// <summary>
		/// The null check keeps a second press from replacing an open dialog. The dialog's sort
		/// changes are applied live through onSortInfoChange_, and gallery count changes from the
		/// view are forwarded to it.
		/// </summary>
		private void CreateSortDialog()
		{
			if (this.sortDialog_ != null)
			{
				return;
			}
			this.sortDialog_ = new SimSeqSortDialog(this.sortInfo_, SimSortDialogType.Gear, this.view_.iconGalleryNum);
			this.sortDialog_.OnSortInfoChange += new System.Action<SimSortInfo>(this.onSortInfoChange_);
			this.view_.OnIconGalleryNumChange += new System.Action<SimUIIconGalleryNum>(this.sortDialog_.SetIconGalleryNum);
		}
		/// <summary>
		/// Unsubscribes in both directions before dropping the reference, so a discarded dialog no
		/// longer re-sorts this list.
		/// </summary>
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
			this.view_.Sort(this.gearList_, this.sortInfo_, true, null, null);
			this.view_.iventory.numberLabel.text = this.gearList_.Length.ToString() + "/" + SimParamManager.jsonHome.userParam.gearMax.ToString();
		}
		private void OnPressIcon(int buttonNo)
		{
			// Indexes at or beyond gearList_.Length are ignored rather than opening a detail
			// window.
			if (this.gearList_.Length <= buttonNo)
			{
				return;
			}
			// The detail window gets the weapon id of the first hunter in the first deck and the
			// player's gender alongside the chosen gear.
			this.inputResult_ = new SimWindowInputResult
			{
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGearDetailWindow(this.gearList_[buttonNo], SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id, SimParamManager.jsonPlayerData.hunter.gender, this.gearList_[buttonNo].uniqueId, true, -1)
			};
		}
		private void OnPressTab(int buttonNo)
		{
			// Tab buttons 0 to 4 map to fixed selectedTab codes; any other button number returns
			// without re-sorting.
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
			this.view_.Sort(this.gearList_, this.sortInfo_, true, null, null);
			this.view_.iventory.numberLabel.text = this.gearList_.Length.ToString() + "/" + SimParamManager.jsonHome.userParam.gearMax.ToString();
		}
		/// <summary>
		/// Shows the icon's button only when the gear holds an orb with orbData_'s id; unlike
		/// InitGearList, the level is not compared here.
		/// </summary>
		private void onSetupIcon_(int num, SimUICommonIcon icon)
		{
			SimJsonGearData gearData = icon.gearIcon.gearData;
			bool active = false;
			SimJsonOrbData[] orb = gearData.orb;
			for (int i = 0; i < orb.Length; i++)
			{
				SimJsonOrbData simJsonOrbData = orb[i];
				if (simJsonOrbData != null)
				{
					if (simJsonOrbData.id == this.orbData_.id)
					{
						active = true;
						break;
					}
				}
			}
			icon.gearIcon.button.isDisplay = active;
		}
	}
}
