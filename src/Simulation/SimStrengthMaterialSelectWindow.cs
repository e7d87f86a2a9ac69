/*
 * Drives a window for choosing material gears for the gear held in
 * SimParamManager.strengthParameter.strengthGear. The selection lives in the shared
 * strengthParameter.materialGear array as a packed prefix: filled slots come first, then nulls.
 * Nearly every loop here stops at the first null, so additions take the first free slot and
 * removals shift later entries down. Each change runs Refresh, which recomputes the dim state,
 * redraws the icon gallery and recalculates gold cost, gained exp and the projected level and
 * limit labels. cmdInput is a phase-driven poll: phase 1 waits for a callback result, a sort
 * dialog or a yes/no confirmation, and phases 100 and 200 wait on those.
 */
using UnityEngine;

namespace Simulation
{
	public class SimStrengthMaterialSelectWindow : SimWindowBase
	{
		private SimEquipGearSelectViewFast view_;
		private SimWindowInputResult inputResult_;
		private SimSeqSortDialog sortDialog_;
		/// <summary>
		/// Request of the yes/no dialog opened by OnPressOK; it is non-null while a confirmation is
		/// pending, and its result drives phase 201.
		/// </summary>
		private DRAROTEC.SysCommandRequest cmdDialogRequest_;
		/// <summary>
		/// Sort settings loaded for this occasion; tab presses and the sort dialog change them, and
		/// each change reruns sort_.
		/// </summary>
		private SimSortInfo sortInfo_;
		private int selectedTab_;
		private SimSeqHttpRequestGetEquipData equipData_;
		/// <summary>
		/// True once every material slot is filled; onSetupIcon_ then dims every icon that is not
		/// already selected.
		/// </summary>
		private bool isDimAll_;

		/// <summary>
		/// The type becomes the initial tab and overrides the remembered tab when OnInitialize
		/// copies it into sortInfo_.
		/// </summary>
		public SimStrengthMaterialSelectWindow(int type)
		{
			selectedTab_ = type;
		}

		public override SimViewBase OnInitialize()
		{
			sortInfo_ = SimSortMemorize.Load(SimSortOccasion.StrengthMaterialSelect);
			sortInfo_.selectedTab = selectedTab_;
			menuTitle = DRAROTEC.SysTextData.GetText("equip_material_select_title");
			view_ = new SimEquipGearSelectViewFast(null, 99, SimEquipGearSelectViewParam.StrengthMaterial);
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				WaitCommand(view_, view_.cmdCreate);
				phase++;
				break;
			case 1:
				// Phase 1 runs only after phase 0 has waited for the view's own cmdCreate, because
				// it uses the gallery and panel that the view builds.
				view_.iconGallery.simScrollView.SetAnchor(DRAROTEC.SysUIPanelManager.GetPanel(view_.panelId).panel.transform,
						SimUIScrollView.AnchorType.SelectSell);
				view_.onSetupIcon = onSetupIcon_;
				sort_();
				Refresh();
				phase++;
				break;
			case 2:
				// A zero position counts as nothing saved, and cmdRelease writes a position only
				// after the scroll view has moved off zero.
				if (SimParamManager.strengthParameter.scrollPosition != Vector3.zero)
				{
					view_.iconGallery.simScrollView.scrollView.transform.localPosition = SimParamManager.strengthParameter
							.scrollPosition;
					view_.iconGallery.simScrollView.scrollView.panel.clipOffset = SimParamManager.strengthParameter
							.scrollOffset;
				}
				Done(null);
				break;
			}
		}

		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
				startInput_();
				break;
			case 1:
				// Phase 1 is polled until something ends input. An open sort dialog or a pending
				// confirmation takes priority; otherwise the window finishes with a result set by
				// a callback or taken from SimUIManager.inputResult.
				if (sortDialog_ != null)
				{
					waitSortDialog_();
				}
				else if (cmdDialogRequest_ != null)
				{
					waitDialogRequest_();
				}
				else
				{
					// inputResult_ may already be set by OnLongPressIcon (Next to a gear detail
					// window) or by OnPressOK without a dialog; the UI manager's result is fetched
					// only when it is null.
					if (inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null)
						{
							return;
						}
						// A Back from the UI manager takes the same path as the OK button, so a
						// raised-level or limit-broken material still asks for confirmation; if a
						// dialog opened, the window leaves through phase 200 instead of finishing.
						if (inputResult_.changeType == SimWindowChangeType.Back)
						{
							OnPressOK(0);
							if (cmdDialogRequest_ != null)
							{
								waitDialogRequest_();
								break;
							}
						}
					}
					// Handlers are detached before finishing so presses after Done cannot change
					// the selection.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
				}
				break;
			case 100:
				waitSortDialog_();
				break;
			case 101:
				// The sort sequence's result replaces inputResult_; a null result means the dialog
				// simply closed, so input restarts with its handlers reattached.
				inputResult_ = lastRequest.result as SimWindowInputResult;
				DestroySortDialog();
				if (inputResult_ != null)
				{
					Done(inputResult_);
				} else
				{
					startInput_();
				}
				break;
			case 200:
				waitDialogRequest_();
				break;
			case 201:
				phase = 201;
				// Result 2 ends the window with Back and result 1 returns to normal input. Any
				// other value leaves the phase at 201, so the next poll checks the request again.
				switch ((int)cmdDialogRequest_.result)
				{
				case 2:
					inputResult_ = new SimWindowInputResult {
						changeType = SimWindowChangeType.Back
					};
					phase = 202;
					Done(inputResult_);
					break;
				case 1:
					startInput_();
					break;
				default:
					break;
				}
				break;
			case 202:
				// Phase 202 only repeats Done with the stored Back result.
				Done(inputResult_);
				break;
			}
		}

		/// <summary>
		/// Resets to a clean input state: it clears any pending result, sort dialog and request,
		/// redraws, attaches handlers, starts button acceptance, matches the scroll panel depth to
		/// the view's panel, and leaves the phase at 1.
		/// </summary>
		private void startInput_()
		{
			phase = 0;
			inputResult_ = null;
			sortDialog_ = null;
			cmdDialogRequest_ = null;
			Refresh();
			addCallback_();
			SimUIManager.BeginAcceptButtonPress();
			view_.iconGallery.simScrollView.scrollView.panel.depth = DRAROTEC.SysUIPanelManager.GetPanel(view_.panelId).panel
					.depth;
			phase++;
		}

		/// <summary>
		/// Stops normal input while the sort dialog runs; the phase ends at 101, so a later
		/// cmdInput step handles the dialog's result.
		/// </summary>
		private void waitSortDialog_()
		{
			phase = 100;
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			WaitSequence(sortDialog_);
			phase++;
		}

		/// <summary>
		/// Stops normal input while the yes/no dialog runs; the phase ends at 201, where the
		/// request result is read.
		/// </summary>
		private void waitDialogRequest_()
		{
			phase = 200;
			removeCallback_();
			SimUIManager.EndAcceptButtonPress();
			WaitRequest(cmdDialogRequest_);
			phase++;
		}

		public override void cmdShow()
		{
			SimWindowChangeType backType = (SimWindowChangeType)(int)args[0];
			// args[0] carries the change type the window is shown with; coming back removes
			// favorite gear from the selection.
			if (backType == SimWindowChangeType.Back)
			{
				BackSceneFavorite();
			}
			SimUIManager.ticker.Setup(10036);
			SelfCommand(base.cmdShow, args);
			Done(null);
		}

		public override void cmdRelease()
		{
			// Only a moved scroll view is saved, so a zero position never overwrites an earlier
			// saved one; cmdCreate restores it.
			if (view_.iconGallery.simScrollView.scrollView.transform.localPosition != Vector3.zero)
			{
				SimParamManager.strengthParameter.scrollPosition = view_.iconGallery.simScrollView.scrollView.transform
						.localPosition;
				SimParamManager.strengthParameter.scrollOffset = view_.iconGallery.simScrollView.scrollView.panel
						.clipOffset;
			}
			DestroySortDialog();
			Done(null);
		}

		/// <summary>
		/// Must stay the exact mirror of removeCallback_; every path to startInput_ removes the
		/// handlers first, so each add is paired with a remove before the next add.
		/// </summary>
		private void addCallback_()
		{
			view_.buttonSort.button.onPressOn += OnPressSortButton;
			view_.iconGallery.onClickWithoutDim += OnPressIcon;
			view_.iconGallery.onLongTap += OnLongPressIcon;
			foreach (SimUIEquipTabIcon ico in view_.tabGear.tabButton)
			{
				ico.button.onPressOn += OnPressTab;
			}
			view_.strengthMaterial.ResetButton.onPressOn += OnPressReset;
			view_.strengthMaterial.OkButton.onPressOn += OnPressOK;
		}

		private void removeCallback_()
		{
			view_.buttonSort.button.onPressOn -= OnPressSortButton;
			view_.iconGallery.onClickWithoutDim -= OnPressIcon;
			view_.iconGallery.onLongTap -= OnLongPressIcon;
			foreach (SimUIEquipTabIcon ico in view_.tabGear.tabButton)
			{
				ico.button.onPressOn -= OnPressTab;
			}
			view_.strengthMaterial.ResetButton.onPressOn -= OnPressReset;
			view_.strengthMaterial.OkButton.onPressOn -= OnPressOK;
		}

		private void OnPressSortButton(int buttonNo)
		{
			CreateSortDialog();
		}

		/// <summary>
		/// Only one dialog exists at a time. The sort button only creates it, and the phase 1 poll
		/// sees the non-null field and switches to waiting on it.
		/// </summary>
		private void CreateSortDialog()
		{
			if (sortDialog_ != null)
			{
				return;
			}
			sortDialog_ = new SimSeqSortDialog(sortInfo_, SimSortDialogType.GearExceedLimit, view_.iconGalleryNum);
			sortDialog_.OnSortInfoChange += onSortInfoChange_;
			view_.OnIconGalleryNumChange += sortDialog_.SetIconGalleryNum;
		}

		/// <summary>
		/// Both events are unsubscribed before the reference is dropped, so the discarded dialog no
		/// longer updates sortInfo_ or receives gallery counts.
		/// </summary>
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
			sort_();
		}

		/// <summary>
		/// buttonNo indexes the shared gear list directly, and the press toggles that gear into or
		/// out of the material slots.
		/// </summary>
		private void OnPressIcon(int buttonNo)
		{
			MaterialGearCheck(SimParamManager.jsonEquipDatas.gear[buttonNo]);
			Refresh();
		}

		/// <summary>
		/// Sets inputResult_ instead of finishing here; the phase 1 poll then detaches handlers and
		/// ends with this Next result. The detail window receives the first deck's first hunter's
		/// weapon id and the player's gender.
		/// </summary>
		private void OnLongPressIcon(int buttonNo)
		{
			if (SimParamManager.jsonEquipDatas.gear.Length <= buttonNo)
			{
				return;
			}
			inputResult_ = new SimWindowInputResult {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimGearDetailWindow(SimParamManager.jsonEquipDatas.gear[buttonNo],
					SimParamManager.jsonDeckDatas[0].hunterData[0].weapon.id,
					SimParamManager.jsonPlayerData.hunter.gender,
				    SimParamManager.jsonEquipDatas.gear[buttonNo].uniqueId, false, -1) {
							enableSkillMatch = true
						}
			};
		}

		/// <summary>
		/// Maps the five tab buttons to the tab codes stored in sortInfo_; any other button number
		/// returns without resorting.
		/// </summary>
		private void OnPressTab(int buttonNo)
		{
			switch (buttonNo)
			{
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
			sort_();
		}

		private void OnPressReset(int buttonNo)
		{
			// A fresh array of ten nulls empties the selection and sets its length to ten.
			SimParamManager.strengthParameter.materialGear = new SimJsonGearData[10];
			Refresh();
		}

		/// <summary>
		/// Defaults to a Back result, then scans the filled slots for a warning text. A material
		/// above level 1 selects one text, and any material with exceedLimit above 0 selects the
		/// other and stops the scan, so that one wins. For example, levels [1, 3] with no limit
		/// break give equip_evolution_dialog_text02, while a level 3 material with exceedLimit 1
		/// gives equip_dialog_select_strength. With no warning the Back result stands; otherwise
		/// the yes/no request is stored for the phase 1 poll.
		/// </summary>
		private void OnPressOK(int buttonNo)
		{
			inputResult_ = new SimWindowInputResult {
				changeType = SimWindowChangeType.Back
			};
			string label = string.Empty;
			for (int i = 0;i < SimParamManager.strengthParameter.materialGear.Length;i++)
			{
				if (SimParamManager.strengthParameter.materialGear[i] == null)
				{
					break;
				}
				if (SimParamManager.strengthParameter.materialGear[i].level > 1)
				{
					label = "equip_evolution_dialog_text02";
				}
				if (SimParamManager.strengthParameter.materialGear[i].exceedLimit > 0)
				{
					label = "equip_dialog_select_strength";
					break;
				}
			}
			if (label == string.Empty)
			{
				inputResult_ = SimWindowInputResult.Back;
				return;
			}
			cmdDialogRequest_ = SimSeqMessageDialog.CreateYesNo(DRAROTEC.SysTextData.GetText(label),
				DRAROTEC.SysUIPanelId.Dialog).request;
		}

		/// <summary>
		/// Walks the packed slots. The first null slot receives the gear and its 1-based number is
		/// returned: with two filled slots the gear goes to index 2 and 3 is returned. If the same
		/// gear comes first, it is removed, later entries shift down and 0 is returned. A full list
		/// that does not contain the gear returns 0 and adds nothing.
		/// </summary>
		private int MaterialGearCheck(SimJsonGearData gearData)
		{
			for (int i = 0;i < SimParamManager.strengthParameter.materialGear.Length;i++)
			{
				if (SimParamManager.strengthParameter.materialGear[i] == null)
				{
					SimParamManager.strengthParameter.materialGear[i] = gearData;
					return i + 1;
				} else if (SimParamManager.strengthParameter.materialGear[i] == gearData)
				{
					SimParamManager.strengthParameter.materialGear[i] = null;
					MaterialGearNumberDown(i + 1);
					MaterialGearAdjust(i);
					Refresh();
					return 0;
				}
			}
			return 0;
		}

		private void MaterialGearNumberDown(int startNo)
		{
		}

		/// <summary>
		/// Shifts every entry after startNo down one place and clears the last slot, keeping the
		/// filled entries packed; removing index 0 from [A, B, C, null] gives [B, C, null, null].
		/// </summary>
		private void MaterialGearAdjust(int startNo)
		{
			for (int i = startNo;i < SimParamManager.strengthParameter.materialGear.Length - 1;i++)
			{
				SimParamManager.strengthParameter.materialGear[i] = SimParamManager.strengthParameter.materialGear[i + 1];
			}
			int last = SimParamManager.strengthParameter.materialGear.Length - 1;
			SimParamManager.strengthParameter.materialGear[last] = null;
		}

		/// <summary>
		/// For each filled slot, adds a gold cost of (base level + material level) * 100 and the
		/// material's bonus-adjusted exp; base level 5 with materials at levels 1 and 3 costs (6 +
		/// 8) * 100 = 1400. Both totals are stored before the labels are drawn because
		/// GetLimitLevel reads getExp.
		/// </summary>
		private void ExpCaluculation()
		{
			int cost = 0;
			int exp = 0;
			foreach (SimJsonGearData data in SimParamManager.strengthParameter.materialGear)
			{
				if (data == null)
				{
					break;
				}
				SimJsonGearBaseData baseData = SimBaseDataUtil.GetBaseData(data);
				cost += (SimParamManager.strengthParameter.strengthGear.level + data.level) * 100;
				exp += GetGearExp(baseData, data.level);
			}
			SimParamManager.strengthParameter.needGold = cost;
			SimParamManager.strengthParameter.getExp = exp;
			StrengthMaterialLabel();
		}

		/// <summary>
		/// The bonus is a fraction built from two table values: one when the material shares the
		/// base gear's monster, and one when the types match or both types exceed 110. Exp is
		/// scaled by the bonus and the fractional part is truncated, so base exp 200 with a total
		/// bonus of 0.5 gives 200 + 100 = 300.
		/// </summary>
		private int GetGearExp(SimJsonGearBaseData baseData, int level)
		{
			float bonus = 0.0f;
			var besicLb = SimParamManager.jsonGameBaseData.levelBaseData;
			var baseData_ = SimBaseDataUtil.GetBaseData(SimParamManager.strengthParameter.strengthGear);
			if (baseData.monsterId == baseData_.monsterId)
			{
				bonus += besicLb.gearSameMonsterBonus;
			}
			if (baseData.type == baseData_.type
					|| (baseData.type > 110
							&& baseData_.type > 110))
			{
				bonus += besicLb.gearSamePartsBonus;
			}
			return SimGearLevelUtil.getGearExp(baseData, level) + (int)(SimGearLevelUtil.getGearExp(baseData, level) * bonus);
		}

		/// <summary>
		/// The after labels come from GetLimitLevel and GetLimitMax, and SetupColor receives
		/// whether each one rises or changes. OK and Reset are enabled only while slot 0 is filled,
		/// which with packed slots means at least one material is selected.
		/// </summary>
		private void StrengthMaterialLabel()
		{
			view_.strengthMaterial.needGoldLabel.text = SimParamManager.strengthParameter.needGold.ToString();
			view_.strengthMaterial.gainedExpLabel.text = SimParamManager.strengthParameter.getExp.ToString();
			view_.strengthMaterial.beforeLevel.text = SimParamManager.strengthParameter.strengthGear.level.ToString();
			view_.strengthMaterial.afterLevel.text = GetLimitLevel().ToString();
			view_.strengthMaterial.beforeMaxLevel.text = SimGearLevelUtil.getLimitLevelMax(
				SimBaseDataUtil.GetBaseData(SimParamManager.strengthParameter.strengthGear),
				SimParamManager.strengthParameter.strengthGear.exceedLimit).ToString();
			view_.strengthMaterial.afterMaxLevel.text = SimGearLevelUtil.getLimitLevelMax(
				SimBaseDataUtil.GetBaseData(SimParamManager.strengthParameter.strengthGear), GetLimitMax()).ToString();
			view_.strengthMaterial.SetupColor(
				SimParamManager.strengthParameter.strengthGear.level < GetLimitLevel() ? true : false,
				SimParamManager.strengthParameter.strengthGear.exceedLimit != GetLimitMax() ? true : false);
			if (SimParamManager.strengthParameter.materialGear[0] != null)
			{
				view_.strengthMaterial.OkButton.isEnable = true;
				view_.strengthMaterial.ResetButton.isEnable = true;
			} else
			{
				view_.strengthMaterial.OkButton.isEnable = false;
				view_.strengthMaterial.ResetButton.isEnable = false;
			}
		}

		/// <summary>
		/// Gives a gallery icon its 1-based slot number when its uniqueId is among the materials,
		/// otherwise 0, and flags the base gear. With every slot full, only selected icons stay
		/// undimmed; otherwise favorites, the base gear and gear for which checkEquipHunter returns
		/// a value are dimmed.
		/// </summary>
		private void onSetupIcon_(int num, SimUICommonIcon icon)
		{
			bool selected_ = false;
			for (int i = 0;i < SimParamManager.strengthParameter.materialGear.Length;i++)
			{
				SimJsonGearData materialData_ = SimParamManager.strengthParameter.materialGear[i];
				if (materialData_ != null && materialData_.uniqueId == icon.gearIcon.gearData.uniqueId)
				{
					icon.gearIcon.selection = i + 1;
					selected_ = true;
					break;
				}
			}
			if (!selected_)
			{
				icon.gearIcon.selection = 0;
			}
			icon.gearIcon.isBase = icon.gearIcon.gearData.uniqueId == SimParamManager.strengthParameter.strengthGear.uniqueId
					? true : false;
			if (isDimAll_)
			{
				icon.button.isDim = !selected_;
			} else
			{
				icon.button.isDim = icon.gearIcon.isFavorite
						|| icon.gearIcon.isBase
						|| view_.checkEquipHunter(icon.gearIcon.gearData) != null;
			}
		}

		/// <summary>
		/// Starts from the base gear's exceedLimit and adds 1 for each material that matches it by
		/// id, by the same monster and type with a non-zero base id, or through IsSameMonsterId,
		/// then caps the total at exceedLimitMax. For example, exceedLimit 1 with two matches and a
		/// cap of 2 yields 2.
		/// </summary>
		private int GetLimitMax()
		{
			int max = SimParamManager.strengthParameter.strengthGear.exceedLimit;
			SimJsonGearData strData = SimParamManager.strengthParameter.strengthGear;
			foreach (SimJsonGearData data in SimParamManager.strengthParameter.materialGear)
			{
				if (data == null)
				{
					break;
				}
				if (SimBaseDataUtil.GetBaseData(SimParamManager.strengthParameter.strengthGear).id == data.id
						|| (SimBaseDataUtil.GetBaseData(strData).monsterId == SimBaseDataUtil.GetBaseData(data).monsterId
								&& SimBaseDataUtil.GetBaseData(strData).type == SimBaseDataUtil.GetBaseData(data).type
								&& strData.id != 0)
						|| IsSameMonsterId(SimBaseDataUtil.GetBaseData(strData), SimBaseDataUtil.GetBaseData(data), data.id))
				{
					max += 1;
				}
			}
			if (max > SimBaseDataUtil.GetBaseData(SimParamManager.strengthParameter.strengthGear).exceedLimitMax)
			{
				return SimBaseDataUtil.GetBaseData(SimParamManager.strengthParameter.strengthGear).exceedLimitMax;
			}
			return max;
		}

		/// <summary>
		/// Builds a copy of the base gear, raises its exceedLimit by the same matching count as
		/// GetLimitMax (capped), and asks getLevelExp_ for the level reached with the pending
		/// getExp. The result is the lower of that level and the level cap for the raised limit.
		/// </summary>
		private int GetLimitLevel()
		{
			SimJsonGearData data_ = SimGearLevelUtil.CreateGearData(
				SimParamManager.strengthParameter.strengthGear.id,
				SimParamManager.strengthParameter.strengthGear.level);
			data_.exp = SimParamManager.strengthParameter.strengthGear.exp;
			data_.exceedLimit = SimParamManager.strengthParameter.strengthGear.exceedLimit;
			int limit = 0;
			foreach (SimJsonGearData data in SimParamManager.strengthParameter.materialGear)
			{
				if (data == null)
				{
					break;
				}
				if (data_.id == data.id
						|| (SimBaseDataUtil.GetBaseData(data_).monsterId == SimBaseDataUtil.GetBaseData(data).monsterId
								&& SimBaseDataUtil.GetBaseData(data_).type == SimBaseDataUtil.GetBaseData(data).type
								&& data_.id != 0)
						|| IsSameMonsterId(SimBaseDataUtil.GetBaseData(data_), SimBaseDataUtil.GetBaseData(data), data_.id))
				{
					limit += 1;
				}
			}
			int maxLimit = data_.exceedLimit + limit;
			if (maxLimit >= SimBaseDataUtil.GetBaseData(data_).exceedLimitMax)
			{
				maxLimit = SimBaseDataUtil.GetBaseData(data_).exceedLimitMax;
			}
			data_.exceedLimit = maxLimit;
			int levelExp_ = SimGearLevelUtil.getLevelExp_(data_, SimParamManager.strengthParameter.getExp);
			if (SimGearLevelUtil.getLimitLevelMax(SimBaseDataUtil.GetBaseData(data_), maxLimit) > levelExp_)
			{
				return levelExp_;
			} else
			{
				return SimGearLevelUtil.getLimitLevelMax(SimBaseDataUtil.GetBaseData(data_), maxLimit);
			}
		}

		/// <summary>
		/// Counts the filled slots to set isDimAll_ before the gallery redraw, since onSetupIcon_
		/// reads it, then recalculates cost, exp and labels.
		/// </summary>
		private void Refresh()
		{
			int count = 0;
			foreach (SimJsonGearData data in SimParamManager.strengthParameter.materialGear)
			{
				if (data == null)
				{
					break;
				}
				count += 1;
			}
			isDimAll_ = count >= SimParamManager.strengthParameter.materialGear.Length;
			view_.iconGallery.Refresh();
			ExpCaluculation();
		}

		/// <summary>
		/// Removes favorite materials in place; i-- re-checks the slot that just received the next
		/// entry, so [F, A, F, B] becomes [A, B].
		/// </summary>
		private void BackSceneFavorite()
		{
			for (int i = 0;i < SimParamManager.strengthParameter.materialGear.Length;i++)
			{
				if (SimParamManager.strengthParameter.materialGear[i] == null)
				{
					break;
				}
				if (SimParamManager.strengthParameter.materialGear[i].favorite)
				{
					SimParamManager.strengthParameter.materialGear[i] = null;
					MaterialGearNumberDown(i + 1);
					MaterialGearAdjust(i);
					i--;
				}
			}
		}

		/// <summary>
		/// True when the material's monster is listed in the base gear's sameMonsterIds, the types
		/// match and gearId is non-zero.
		/// </summary>
		private bool IsSameMonsterId(SimJsonGearBaseData strBase, SimJsonGearBaseData materialBase, int gearId)
		{
			foreach (int id in strBase.sameMonsterIds)
			{
				if (materialBase.monsterId == id && strBase.type == materialBase.type && gearId != 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// GetNoneSortCheckTab may replace the rule for the selected tab, and the replacement is
		/// kept in sortInfo_; the view then sorts the full gear list with the base gear passed
		/// along.
		/// </summary>
		private void sort_()
		{
			SimSortRule sortRule = SimIconUtil.GetNoneSortCheckTab(sortInfo_.sortRule, sortInfo_.selectedTab);
			if (sortRule != sortInfo_.sortRule)
			{
				sortInfo_.sortRule = sortRule;
			}
			view_.Sort(SimParamManager.jsonEquipDatas.gear, sortInfo_, true, SimParamManager.strengthParameter.strengthGear,
				null);
		}
	}
}
