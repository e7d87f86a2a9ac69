/*
 * Shows the top level of the option scenario menu: two cells, one leading to the event window and
 * one to the chapter window. cmdCreate builds the view in Top mode. cmdInput subscribes the cells,
 * accepts button presses and polls until a click or a UI manager result gives an input result. It
 * passes that result on through Done after unsubscribing. A request result is waited on the same
 * way, falling back to input when it yields no window result.
 */
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// オプションシナリオ画面.
	/// </summary>
	public class SimOptionScenarioWindow : SimWindowBase
	{
		private SimOptionScenarioView view_;

		private SimWindowInputResult inputResult_;
		private SysCommandRequest cmdRequest_;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public SimOptionScenarioWindow ()
		{
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		public override SimViewBase OnInitialize ()
		{
			menuTitle = SysTextData.GetText ("option_scenario");

			view_ = new SimOptionScenarioView();

			return view_;
		}

		/// <summary>
		/// 作成.
		/// </summary>
		public override void cmdCreate ()
		{
			switch (phase) {
			case 0:	WaitCommand (view_, view_.cmdCreate, SimOptionScenarioViewType.Top); phase ++; break;
			case 1:	Done();																 break;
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
				// Priority order: a pending request first, then a click stored by OnClickCell,
				// then the UI manager's result.
				if (cmdRequest_ != null) {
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
				// Input is released before waiting, so no click lands while the request runs.
				WaitRequest (cmdRequest_);
				phase ++;
				break;
			case 101:
				inputResult_ = cmdRequest_.result as SimWindowInputResult;
				if (inputResult_ != null) {
					Done (inputResult_);
				} else {
					goto case 0;
				}
				break;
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
			// The index is read as the top cell enum, the same enum the view used to pick each
			// label, so labels and targets stay aligned.
			switch ((SimOptionScenarioTopCellType)buttonNo) {
			case SimOptionScenarioTopCellType.Event:
				// 遷移先イベント画面
				inputResult_ = new SimWindowInputResult () {
					changeType	= SimWindowChangeType.Next,
					nextWindow	= new SimOptionScenarioEventWindow(),
				};

				break;
			case SimOptionScenarioTopCellType.Chapter:
				// 遷移先チャプター画面
				inputResult_ = new SimWindowInputResult () {
					changeType	= SimWindowChangeType.Next,
					nextWindow	= new SimOptionScenarioChapterWindow(),
				};
				break;
			}
		}
	}
}
