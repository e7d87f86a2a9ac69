/*
 * Runs the gear submenu window. It builds a SimGearView and locks cells whose menu ids are
 * limited, then waits for a cell or help press and returns a SimWindowInputResult naming the next
 * window. cmdCreate and cmdInput are phase machines called repeatedly. Input handling matches the
 * equip top window, including fetching equipment data again when none is held. Click handlers only
 * store inputResult_, which cmdInput's polling phase picks up before removing the callbacks and
 * finishing.
 */
using DRAROTEC;
using UnityEngine;


namespace Simulation
{
	public class SimGearWindow : SimWindowBase
	{
		private SimGearView					view_;

		private SimWindowInputResult		inputResult_;
		private DRAROTEC.SysCommandRequest		cmdRequest_;

		/// <summary>
		/// Set only when cmdInput finds no equipment data, and polled in phase 200.
		/// </summary>
		private SimSeqHttpRequestGetEquipData	equipData_;
		private SimSeqHttpRequestItemGet		itemData_;

		/// <summary>
		/// Menu ids indexed by cell index; each entry must line up with the SimEquipGearCellType
		/// order and cover every cell.
		/// </summary>
		private int[] menuId = {
			8,
			12,
			2,
			0,
			15,
			0,
		};

		/**
		 * オブジェクト初期化.
		 */
		public override SimViewBase
		OnInitialize()
		{
			menuTitle = DRAROTEC.SysTextData.GetText("equip_gear_menu");

			// ビュー作成 + 追加.
			view_ = new SimGearView();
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
				WaitCommand(view_, view_.cmdCreate);
				phase++;
				break;
			case 1:
				for(int i=0; i<view_.cells.Count; i++)
				{
					int menuNum = menuId[i];
					SimUICellText cell = view_.cells[i];
					// A match with any menuLimit entry locks the cell: it shows the mission number
					// from releaseMissionNo and hides the help button.
					foreach(SimJsonMenuLimitData menu in SimParamManager.jsonHome.menuLimit)
					{
						if(menuNum == menu.menuId)
						{
							cell.inactive.SetActive(true);
							cell.labelInactive = menu.releaseMissionNo;
							cell.labelInactiveSub = menu.releaseMissionNo;
							cell.button.isEnable = false;
							cell.buttonHelp.isDisplay = false;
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
				// Reset for arrivals by goto from phase 101 or 200, so the phase++ below lands on
				// 1.
				phase = 0;

				inputResult_ = null;
				cmdRequest_ = null;
				// Without equipment data, a new request is started and polled in phase 200 before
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
				// A result set by a click handler wins over one from SimUIManager.
				if(inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
				}
				if(inputResult_ != null) {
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
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if(inputResult_ != null) {
					Done(inputResult_);
				} else {
					goto case 0;
				}
				break;
			case 200:
				phase = 200;
				// Polls until the request is done, then stores the data and restarts input setup
				// from phase 0.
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
			case (int)SimEquipGearCellType.Gear_Arousal:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimArousalGearSelectWindow(0),
				};
				break;
			case (int)SimEquipGearCellType.Gear_Evolution:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimEvolutionGearSelectWindow(0),
				};
				break;
			case (int)SimEquipGearCellType.Gear_Delivery:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimDeliverySelectWindow(0),
				};
				break;
			case (int)SimEquipGearCellType.Gear_Box:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimGearSelectWindow(0),
				};
				break;
			case (int)SimEquipGearCellType.Gear_OrbSlot:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimOrbSlotGearSelectWindow(0),
				};
				break;
			case (int)SimEquipGearCellType.Moncore_Strength:
				inputResult_ = new SimWindowInputResult() {
					changeType = SimWindowChangeType.Next,
					nextWindow = new SimStrengthMoncoreSelectWindow(0),
				};
				break;
			// Any other number leaves inputResult_ null, so cmdInput keeps waiting.
			default:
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
			// The cell index picks the help page id from the view.
			inputResult_ = SimWebViewWindow.Create(view_.webViewID[buttonNo]);
		}
	}
}
