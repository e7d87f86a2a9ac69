/*
 * Drives the gem selection window over a SimMoncoreGemSelectViewFast. OnInitialize loads the
 * remembered sort settings and, if equip data is missing, starts a request; cmdCreate stores its
 * result in SimParamManager before building and sorting the view. cmdInput alternates between
 * waiting for a window result and running a sort dialog. Sort changes, tab presses and icon clicks
 * all arrive through callbacks that addCallback_ and removeCallback_ hook and unhook in pairs.
 * cmdRelease clears the new flags on all soul entries and sends an update request if any were set.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation {
	public class SimMoncoreGemSelectWindow : SimWindowBase {
		private const int DEPTH_BACK = -100;
		private const int MODE_SOUL_SEAL = 1;
		private const int MODE_SOUL_SEAL_BOX = 2;

		private SimMoncoreGemSelectViewFast view_;
		private SimWindowInputResult inputResult_;
		private SimSeqSortDialog sortDialog_;
		private SimSortOrder sortOrder_;
		private SysCommandRequest cmdDialogRequest_;
		/// <summary>
		/// タブ情報
		/// </summary>
		private int selectedTab_;
		private SimSeqHttpRequestGetEquipData equipData_;
		private SimJsonGearData originGearData_;

		/// <summary>
		/// ソートの規則
		/// </summary>
		private SimSortRule sortRule_ = SimSortRule.Rarity;
		/// <summary>
		/// 属性ソート
		/// </summary>
		private SimSortAttribute sortAttributes_ = SimSortAttribute.All;
		/// <summary>
		/// Chooses the icon click handler: MODE_SOUL_SEAL opens a profile dialog,
		/// MODE_SOUL_SEAL_BOX opens a detail dialog, and any other value leaves icon clicks
		/// unhandled.
		/// </summary>
		private int mode_ = MODE_SOUL_SEAL;


		/// <summary>
		/// コンストラクタ
		/// </summary>
		public SimMoncoreGemSelectWindow(int type,SimJsonGearData originGearData,int mode) {
			selectedTab_ = type;
			originGearData_ = originGearData;
			mode_ = mode;
		}

		/// <summary>
		/// 初期化処理
		/// </summary>
		public override SimViewBase OnInitialize() {
			SimSortMemorize.Load(SimSortOccasion.SoulSelect, ref sortRule_, ref sortAttributes_, ref sortOrder_);
			menuTitle = DRAROTEC.SysTextData.GetText("equip_gem_box");
			//------ userdata作成か、既に作成されていないかの確認
			if (SimParamManager.jsonEquipDatas == null) {
				equipData_ = new SimSeqHttpRequestGetEquipData();
			}
			view_ = new SimMoncoreGemSelectViewFast();
			return view_;
		}

		/// <summary>
		/// 作成処理
		/// </summary>
		public override void cmdCreate() {
			switch (phase) {
				case 0:
					if (equipData_ != null) {
						// Breaking without moving phase on repeats this check each frame until the
						// request is done.
						if (equipData_.request.isDone == false) break;
						SimParamManager.jsonEquipDatas = equipData_.jsonResult;
						equipData_ = null;
					}
					phase++;
					break;
				case 1:
					WaitCommand(view_, view_.cmdCreate);
					phase++;
					break;
				case 2:
					view_.Sort(sortRule_, sortAttributes_, sortOrder_, selectedTab_, true, originGearData_);
					Done();
					break;
			}
		}

		public override void cmdInput() {
			switch (phase) {
				case 0:
					phase = 0;
					inputResult_ = null;
					sortDialog_ = null;
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
					break;
				case 1:
					// With no sort dialog pending, a result from an icon click or from
					// SimUIManager closes the window. A sort dialog created by the sort button
					// goes to case 100 instead.
					if (sortDialog_ == null) {
						if (inputResult_ == null) {
							inputResult_ = SimUIManager.inputResult;
							if (inputResult_ == null) {
								return;
							}
						}
						// Close
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						Done(inputResult_);
						return;
					}
					goto case 100;
				case 100:
					phase = 100;
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					WaitSequence(sortDialog_);
					phase++;
					break;
				case 101:
				{
					// A non-null window result from the sort dialog closes this window. Otherwise
					// the dialog's handler is removed and input restarts at case 0, which hooks
					// the callbacks again.
					inputResult_ = lastRequest.result as SimWindowInputResult;
					if (inputResult_ != null) {
						// Close
						Done(inputResult_);
						return;
					}
					sortDialog_.onSortChange -= OnSortChange;
					sortDialog_ = null;
					goto case 0;
				}
			}
		}

		public override void cmdShow() {
			SimUIManager.ticker.Setup(10140);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		public override void cmdRelease() {
			SimSeqHttpRequestSoulIsNewOff isNewOffRequest = null;
			bool isNewSet = false;
			if (SimParamManager.jsonEquipDatas != null) {
				// 変更を全フラグに反映
				foreach (var data in SimParamManager.jsonEquipDatas.soul) {
					if (data.isNew) {
						isNewSet = true;
						data.isNew = false;
					}
				}
			}
			if (isNewSet) {
				isNewOffRequest = new SimSeqHttpRequestSoulIsNewOff();
			}
			if (isNewOffRequest != null) {
				WaitSequence(isNewOffRequest);
			}
			Done();
		}

		private void addCallback_() {
			view_.buttonSort.button.onPressOn += OnPressSortButton;
			if (mode_ == MODE_SOUL_SEAL) {
				view_.iconGallery.onClick += OnPressIcon;
			} else if (mode_ == MODE_SOUL_SEAL_BOX) {
				view_.iconGallery.onClick += OnPressIconBox;
			}
			foreach (var tab in view_.tabGem.tabButton) {
				tab.button.onPressOn += OnPressTab;
			}
		}

		private void removeCallback_() {
			view_.buttonSort.button.onPressOn -= OnPressSortButton;
			if (mode_ == MODE_SOUL_SEAL) {
				view_.iconGallery.onClick -= OnPressIcon;
			} else if (mode_ == MODE_SOUL_SEAL_BOX) {
				view_.iconGallery.onClick -= OnPressIconBox;
			}
			foreach (var tab in view_.tabGem.tabButton) {
				tab.button.onPressOn -= OnPressTab;
			}
		}

		private void OnPressSortButton(int buttonNo) {
			sortDialog_ = new SimSeqSortDialog(sortRule_, sortAttributes_, sortOrder_, SimSortDialogType.Soul, string.Empty);
			sortDialog_.onSortChange += OnSortChange;
		}

		private void OnSortChange(SimSortRule sortRule, SimSortAttribute sortAttributes, SimSortOrder sortOrder) {
			// Re-sorts and saves only when at least one of the three settings differs from the
			// current one.
			if ((sortRule_ != sortRule) || (sortAttributes_ != sortAttributes) || (sortOrder_ != sortOrder)) {
				sortRule_ = sortRule;
				sortAttributes_ = sortAttributes;
				sortOrder_ = sortOrder;
				view_.Sort(sortRule_, sortAttributes_, sortOrder_, selectedTab_, true, originGearData_);
				SimSortMemorize.Save(SimSortOccasion.SoulSelect, sortRule_, sortAttributes_, sortOrder_, 0, string.Empty);
			}
		}

		private void OnPressIcon(int buttonNo) {
			// GetFreeSlotNum is read at click time, so the dialog gets the number of slots free at
			// that moment.
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimMoncoreProfileDialogWindow(SimParamManager.jsonEquipDatas.gem[buttonNo],GetFreeSlotNum(), originGearData_)
			};
		}

		private void OnPressIconBox(int buttonNo) {
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Open,
				nextWindow = new SimMoncoreDetailDialogWindow(SimParamManager.jsonEquipDatas.gem[buttonNo])
			};
		}

		private int GetFreeSlotNum() {
			int result = 0;

			// Counts empty material slots; for example, [gem, null, null] gives 2.
			for (int i = 0; i < SimParamManager.strengthParameter.materialGem.Length; i++) {
				if (SimParamManager.strengthParameter.materialGem[i] == null) {
					result++;
				}
			}
			return result;
		}

		private int MaterialGemCheck(SimJsonGemData gemData) {
			// Puts the gem in the first empty slot and returns that slot's 1-based number. If the
			// gem is met first, it removes it, shifts later slots down and returns 0. For [A, B,
			// null] and B, slot 1 is cleared and the rest move left.
			for (int i = 0; i < SimParamManager.strengthParameter.materialGem.Length; i++) {
				if (SimParamManager.strengthParameter.materialGem[i] == null) {
					SimParamManager.strengthParameter.materialGem[i] = gemData;
					return i+1;
				} else if (SimParamManager.strengthParameter.materialGem[i] == gemData) {
					SimParamManager.strengthParameter.materialGem[i] = null;
					MaterialGemAdjust(i);
					return 0;
				}
			}
			return 0;
		}

		private void MaterialGemAdjust(int startNo) {
			// Copies each later slot one place left, starting at startNo, then clears the slot at
			// index materialGear.Length - 1.
			for (int i = startNo; i < SimParamManager.strengthParameter.materialGem.Length - 1; i++) {
				SimParamManager.strengthParameter.materialGem[i] = SimParamManager.strengthParameter.materialGem[i + 1];
			}
			int materialNum = SimParamManager.strengthParameter.materialGear.Length - 1;
			SimParamManager.strengthParameter.materialGem[materialNum] = null;
		}

		private void OnPressTab(int buttonNo) {
			selectedTab_ = buttonNo;
			// Changing the tab re-sorts with the same settings, so the view's Sort applies the new
			// tab filter.
			view_.Sort(sortRule_, sortAttributes_, sortOrder_, selectedTab_, true, originGearData_);
			SimSortMemorize.Save(SimSortOccasion.SoulSelect, sortRule_, sortAttributes_, sortOrder_, 0, string.Empty);
		}
	}
}
