/*
 * Runs the top equip menu window. It fetches equipment and item data, builds a SimEquipView, and
 * applies tutorial and menu-lock state to the view's cells; it then waits for a cell or help press
 * and returns a SimWindowInputResult naming the next window. cmdCreate and cmdInput are phase
 * machines called repeatedly, and a break without changing phase retries the same step on the next
 * call. The click handlers only store inputResult_; cmdInput's polling phase picks it up, removes
 * the callbacks and finishes with it. Equipment data lives in SimParamManager and is fetched again
 * when it is null at input time.
 */
using DRAROTEC;
using UnityEngine;


namespace Simulation
{
	public class SimEquipWindow : SimWindowBase
	{
		private SimEquipView					view_;

		private SimWindowInputResult			inputResult_;
		private DRAROTEC.SysCommandRequest			cmdRequest_;

		private SimSeqHttpRequestGetEquipData	equipData_;
		private SimSeqHttpRequestItemGet		itemData_;

		/// <summary>
		/// Menu ids indexed by cell index. A cell is locked when its id matches any menuLimit
		/// entry, so cells sharing an id are locked together. The array needs an entry for every
		/// cell the view creates.
		/// </summary>
		private int[] menuId = {
			0,
			1,
			0,
			0,
			13,
			0,
			0,
			0,
		};

		/**
		 * オブジェクト初期化.
		 */
		public override SimViewBase
		OnInitialize()
		{
			SetBGM("bgm_sim_common");
			bgType = SimBGType.BgEquip;

			// Both HTTP sequences are created here and polled in cmdCreate's first two phases.
			equipData_ = new SimSeqHttpRequestGetEquipData();
			itemData_ = new SimSeqHttpRequestItemGet();

			menuTitle = DRAROTEC.SysTextData.GetText("equip_top");

			// ビュー作成 + 追加.
			view_ = new SimEquipView();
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
				if(equipData_ != null){
					// Until the request finishes, phase stays 0 and this check repeats on the next
					// call.
					if(equipData_.request.isDone == false)
					{
						break;
					}
					// Stored before the view is built, because SimEquipView reads the merge
					// messages from it while creating cells.
					SimParamManager.jsonEquipDatas = equipData_.jsonResult;
					equipData_ = null;
				}
				WaitSequence(new SimSeqUpdateBadgeData());
				phase++;
				break;
			case 1:
				if(itemData_ != null){
					if(itemData_.request.isDone == false)
					{
						break;
					}
					SimParamManager.jsonItemGet = itemData_.jsonResult;
					itemData_ = null;
				}
				phase++;
				break;
			case 2:
				WaitCommand(view_, view_.cmdCreate);
				phase++;
				break;
			case 3:
				if(view_ == null) {
					break;
				}

				// When the next tutorial id is 8, only the first cell stays pressable. Menu
				// buttons, every other cell, all help buttons and scrolling are disabled, and an
				// arrow is shown 205 units below the top anchor.
				if(SimParamManager.jsonLoginData.nextTutorialId == 8)
				{
					SimUIManager.menuButtons.isEnable = false;
					Vector2 offset = new Vector2(0f, -205f);
					WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdCreate, SysUIAnchorType.Top, offset);

					foreach(SimUICellText cell in view_.cells)
					{
						cell.button.isEnable = false;
						cell.buttonHelp.isDisplay = false;
					}

					view_.cells[0].button.isEnable = true;
					view_.scrollView.scrollView.enabled = false;
				}

				// Runs after the tutorial setup, so a locked cell ends up disabled even if it is
				// cell 0. Its labels show the releaseMissionNo of the matching entry.
				for(int i=0; i<view_.cells.Count; i++)
				{
					int menuNum = menuId[i];
					foreach(SimJsonMenuLimitData menu in SimParamManager.jsonHome.menuLimit)
					{
						if(menuNum == menu.menuId)
						{
							view_.cells[i].inactive.SetActive(true);
							view_.cells[i].labelInactive = menu.releaseMissionNo;
							view_.cells[i].labelInactiveSub = menu.releaseMissionNo;
							view_.cells[i].button.isEnable = false;
							view_.cells[i].buttonHelp.isDisplay = false;
						}
					}
				}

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
				// Needed when arriving by goto from phase 101 or 200, so that the phase++ below
				// lands on 1.
				phase = 0;

				inputResult_ = null;
				cmdRequest_ = null;
				// Without equipment data, a new request is started, and phase 200 polls it before
				// input is accepted.
				if(SimParamManager.jsonEquipDatas == null){
					equipData_ = new SimSeqHttpRequestGetEquipData();
					goto case 200;
				} else {
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					phase++;
				}
				break;
			case 1:
				if(cmdRequest_ != null) {
					goto case 100;
				}
				// A result already set by a click handler takes precedence over one from
				// SimUIManager.
				if(inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
				}
				if(inputResult_ != null) {
					// Callbacks are removed before Done, so no further press changes inputResult_
					// after the window has finished.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
				}
				break;
			case 100:
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				WaitRequest(cmdRequest_);
				phase++;
				break;
			case 101:
				// A result that is not a window result sends the flow back to phase 0, which adds
				// the callbacks again and accepts input.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if(inputResult_ != null) {
					Done(inputResult_);
				} else {
					goto case 0;
				}
				break;
			case 200:
				phase = 200;
				// Phase stays 200 while the request is pending; once it is done, the data is
				// stored and input setup restarts from phase 0.
				if(equipData_ != null){
					if(equipData_.request.isDone == false)
					{
						break;
					}
					SimParamManager.jsonEquipDatas = equipData_.jsonResult;
					equipData_ = null;
				}
				goto case 0;
			}
		}

		/**
		 * 表示コマンド.
		 */
		public override void
		cmdShow()
		{
			SimUIManager.ticker.Setup(TickerDef.EQUIP_TOP);

			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		public override void cmdHide()
		{
			SelfCommand(base.cmdHide, args);
			Done();
		}

		private void
		addCallback_()
		{
			// Each subscription is undone in removeCallback_. The two must be called in pairs, or
			// a cell would raise its handler twice.
			foreach(SimUICellText cell in view_.cells) {
				cell.button.onClick += OnClickCell;
				cell.buttonHelp.onClick += OnClickHelp;
			}
		}

		private void
		removeCallback_()
		{
			foreach(SimUICellText cell in view_.cells) {
				cell.button.onClick -= OnClickCell;
				cell.buttonHelp.onClick -= OnClickHelp;
			}
		}

		/**
		 * ボタンが押された時に呼び出されるハンドラ.
		 * 
		 * @param  buttonNo
		 */
		private void
		OnClickCell(int buttonNo)
		{
			switch(buttonNo)
			{
			// Besides opening the gear window, this removes the tutorial arrow shown in cmdCreate
			// when one exists.
			case (int)SimEquipCellType.Gear_Equip:
				if(SimUIManager.tutorialArrow != null)
				{
					WaitCommand(SimUIManager.tutorialArrow, SimUIManager.tutorialArrow.cmdDestroy);
				}
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimEquipGearWindow(),
				};
				break;
			case (int)SimEquipCellType.Gear_Strengs:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimStrengthGearSelectWindow(0),
				};
				break;
			case (int)SimEquipCellType.Gear_Menu:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimGearWindow(),
				};
				break;
			case (int)SimEquipCellType.Orb_Menu:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimOrbWindow(),
				};
				break;
			case (int)SimEquipCellType.Moncore:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimMoncoreWindow(),
				};
				break;
			case (int)SimEquipCellType.Soul_Menu:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimSoulWindow(),
				};
				break;
			case (int)SimEquipCellType.Monster_Breed:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimBreedTopWindow(SimParamManager.jsonPlayerData.userId, true, true, false, true, true),
				};
				break;
			case (int)SimEquipCellType.Monster_Dictionary:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimReferenceWindow(),
				};
				break;
			// Any other button number opens the same window as Gear_Equip.
			default:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimEquipGearWindow(),
				};
				break;
			}
		}

		/**
		 * ヘルプボタンが押された時に呼び出されるハンドラ.
		 * 
		 * @param  buttonNo
		 */
		private void
		OnClickHelp(int buttonNo)
		{
			// The help button number is the cell index, which picks the page id from the view.
			inputResult_ = SimWebViewWindow.Create(view_.webViewID[buttonNo]);
		}
	}
}
