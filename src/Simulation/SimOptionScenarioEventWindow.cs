/*
 * Shows the event list of the option scenario menu, two cells with a talking character balloon.
 * cmdCreate builds the view in Event mode and the talk control in sequence, then fixes the balloon
 * text and position and hides it. cmdInput shows the balloon and scroll view, then polls until a
 * cell click or a UI manager result produces an input result and passes it on through Done. Each
 * cell is mapped by its index to the prologue or mission window.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// オプションシナリオイベント画面.
	/// </summary>
	public class SimOptionScenarioEventWindow : SimWindowBase
	{
		private SimOptionScenarioView view_;

		private SimWindowInputResult inputResult_;
		private SysCommandRequest cmdRequest_;

		private SimCtrlTalk talk_;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public SimOptionScenarioEventWindow ()
		{
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		public override SimViewBase OnInitialize ()
		{
			menuTitle = SysTextData.GetText ("scenario_top_event");

			talk_	= new SimCtrlTalk (SysUIAnchorType.CenterScale);
			view_ 	= new SimOptionScenarioView (true);

			return view_;
		}

		/// <summary>
		/// 作成.
		/// </summary>
		public override void cmdCreate ()
		{
			switch (phase) {
			// Each case starts one child command and advances phase, so the view, talk control and
			// model change run one after another; case 3 needs all three to have finished.
			case 0: WaitCommand (view_, view_.cmdCreate, SimOptionScenarioViewType.Event); phase ++; break;
			case 1:	WaitCommand (talk_, talk_.cmdCreate);				phase ++;	break;
			case 2:	WaitCommand (talk_, talk_.cmdChangeModel, SimTalkModelType.BROWNISH);					phase ++;	break;
			case 3:
				// Unlike the chapter window, the balloon is anchored at the center origin rather
				// than at a prefab transform.
				talk_.SetBalloonPosition (SysUIAnchorType.Center, Vector3.zero);
				talk_.balloon.balloonType 	= SimTalkBalloonType.Normal;
				talk_.balloon.message		= SysTextData.GetText ("scenario_potato_event");
				talk_.balloon.gameObject.SetActive (false);
				talk_.puppet.isDisplay		= false;
				Done();
				break;
			}
		}

		/// <summary>
		/// 入力.
		/// </summary>
		public override void cmdInput ()
		{
			switch (phase) {
			case 0:
				// Entered first and again from case 101. Results are cleared so that a stale click
				// cannot finish the window at once.
				phase = 0;
				inputResult_	= null;
				cmdRequest_		= null;
				addCallback_ ();
				SimUIManager.BeginAcceptButtonPress ();
				talk_.balloon.gameObject.SetActive (true);
				talk_.puppet.isDisplay = true;
				// Only the scroll view inside the option prefab is activated here; in talk mode
				// the view left it hidden.
				view_.optionScenario.scrollView.gameObject.SetActive (true);
				phase ++;
				break;
			case 1:
				if (cmdRequest_ != null) {
					goto case 100;
				} else if (inputResult_ != null) {
					removeCallback_ ();
					SimUIManager.EndAcceptButtonPress ();
					// Handlers and button acceptance are released before Done, so a later click
					// cannot replace the result.
					talk_.balloon.gameObject.SetActive (false);
					Done (inputResult_);
				} else {
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) {
						return;
					}

					removeCallback_ ();
					SimUIManager.EndAcceptButtonPress ();
					talk_.balloon.gameObject.SetActive (false);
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
			// Sets up the ticker with a fixed id, then runs the base show with this command's
			// first argument before finishing.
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
			// The index is the position the view gave the cell in cmdCreateCell, cast to the event
			// cell enum. An index matching neither member leaves inputResult_ null, so case 1
			// keeps polling.
			switch ((SimOptionScenarioEventCellType)buttonNo) {
			case SimOptionScenarioEventCellType.Prologue:
				// 遷移先プロローグ画面
				inputResult_ = new SimWindowInputResult () {
					changeType	= SimWindowChangeType.Next,
					nextWindow	= new SimOptionScenarioPrologueWindow(),
				};

				break;
			case SimOptionScenarioEventCellType.Mission:
				// 遷移先ミッション画面
				inputResult_ = new SimWindowInputResult () {
					changeType	= SimWindowChangeType.Next,
					nextWindow	= new SimOptionScenarioMissionWindow(),
				};
				break;
			}
		}
	}
}
