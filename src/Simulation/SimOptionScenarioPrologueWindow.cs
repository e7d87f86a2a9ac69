/*
 * Shows a single-cell prologue list in the option scenario menu and plays a fixed scenario when
 * the cell is clicked. cmdCreate builds the view in Prologue mode. cmdInput subscribes the cell,
 * accepts button presses and polls each call. A stored scenario id runs as a sequence and then
 * returns to input; a window result from a click or the UI manager leaves the window through Done.
 */
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// オプションシナリオプロローグ画面.
	/// </summary>
	public class SimOptionScenarioPrologueWindow : SimWindowBase
	{
		private SimOptionScenarioView view_;

		private SimWindowInputResult inputResult_;
		private SysCommandRequest cmdRequest_;

		// シナリオID.
		private int scenario_;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public SimOptionScenarioPrologueWindow ()
		{
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		public override SimViewBase OnInitialize ()
		{
			menuTitle = SysTextData.GetText ("scenario_event_prologue");

			view_ = new SimOptionScenarioView();

			return view_;
		}

		/// <summary>
		/// 作成.
		/// </summary>
		public override void cmdCreate ()
		{
			switch (phase) {
			// The view is built in Prologue mode, which gives one cell labelled Prologue and no
			// talk balloon.
			case 0:	WaitCommand (view_, view_.cmdCreate, SimOptionScenarioViewType.Prologue); phase ++; break;
			case 1:	Done();																	 break;
			}
		}

		/// <summary>
		/// 入力.
		/// </summary>
		public override void cmdInput ()
		{
			switch (phase) {
			case 0:
				phase = 0;
				inputResult_	= null;
				cmdRequest_		= null;
				addCallback_ ();
				SimUIManager.BeginAcceptButtonPress ();
				phase ++;
				break;
			case 1:
				// The order sets the priority: queued scenario, then pending request, then stored
				// result, then the UI manager's result.
				if (scenario_ > 0) {
					goto case 200;
				} else if (cmdRequest_ != null) {
					goto case 100;
				} else if (inputResult_ != null) {
					removeCallback_ ();
					SimUIManager.EndAcceptButtonPress ();
					Done (inputResult_);
				} else {
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) {
						return;
					}

					removeCallback_ ();
					SimUIManager.EndAcceptButtonPress ();
					Done (inputResult_);
				}
				break;
			case 100:
				phase = 100;
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				WaitRequest (cmdRequest_);
				phase ++;
				break;
			case 101:
				// A request without a window result restarts input at case 0 instead of leaving.
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null) {
					Done (inputResult_);
				} else {
					goto case 0;
				}
				break;
			// Input is released while the sequence plays; case 201 resets scenario_ to 0 so case 1
			// does not start the same scenario again.
			case 200:
				phase = 200;
				removeCallback_ ();
				SimUIManager.EndAcceptButtonPress ();
				WaitSequence (new SimSeqScenario (scenario_));
				phase ++;
				break;
			case 201:
				scenario_ = 0;
				goto case 0;
			}
		}

		/// <summary>
		/// 表示.
		/// </summary>
		public override void cmdShow ()
		{
			SimUIManager.ticker.Setup (10137);

			SelfCommand (base.cmdShow, args[0]);

			Done ();
		}

		/// <summary>
		/// コールバックの追加.
		/// </summary>
		private void addCallback_ () {
			foreach (SimUICellText cell in view_.cells) {
				cell.button.onClick += OnClickCell;
			}
		}

		/// <summary>
		/// コールバックの削除.
		/// </summary>
		private void removeCallback_ () {
			foreach (SimUICellText cell in view_.cells) {
				cell.button.onClick -= OnClickCell;
			}
		}

		/// <summary>
		/// セルがクリックされた時.
		/// </summary>
		/// <param name="buttonNo">ボタン番号.</param>
		private void OnClickCell (int buttonNo) {
			// シナリオ開始
			scenario_ = 10006;
		}
	}
}
