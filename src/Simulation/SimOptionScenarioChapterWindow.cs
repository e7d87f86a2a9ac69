/*
 * Shows the chapter list of the option scenario menu with a talking character balloon. cmdCreate
 * first polls an HTTP request for the chapter scenario list and stores its JSON in
 * SimParamManager.jsonScenarioList. The view then reads that list to build one cell per chapter,
 * after which the talk control is built and the balloon placed. cmdInput enables the cells and
 * balloon, then polls until a clicked cell or a UI manager result yields an input result, which it
 * hands on through Done. Clicking a cell opens a world window for that chapter index.
 */
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// オプションシナリオチャプター画面.
	/// </summary>
	public class SimOptionScenarioChapterWindow : SimWindowBase
	{
		private SimOptionScenarioView view_;

		private SimWindowInputResult inputResult_;
		private SysCommandRequest cmdRequest_;

		private SimCtrlTalk talk_;

		/// <summary>
		/// Created in OnInitialize, so the request is already under way when cmdCreate first polls
		/// it; it is replaced whenever it fails.
		/// </summary>
		private SimSeqHttpRequestChapterScenarioList chapterScenarioList_;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public SimOptionScenarioChapterWindow ()
		{
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		public override SimViewBase OnInitialize ()
		{
			menuTitle = SysTextData.GetText ("option_scenario");

			chapterScenarioList_ = new SimSeqHttpRequestChapterScenarioList ();
			talk_				 = new SimCtrlTalk (SysUIAnchorType.CenterScale);
			view_ 				 = new SimOptionScenarioView (true);

			return view_;
		}

		/// <summary>
		/// 作成.
		/// </summary>
		public override void cmdCreate ()
		{
			switch (phase) {
			// Until the request finishes, phase stays 0 and this case runs again on the next poll.
			// A failed request is replaced by a fresh one with phase still 0, so loading repeats
			// until one succeeds. The list must be stored before case 1, because the Chapter view
			// sizes its cells from it.
			case  0: if (!chapterScenarioList_.request.isDone) { break; }
					 if (chapterScenarioList_.isFail) {
						 chapterScenarioList_ = new SimSeqHttpRequestChapterScenarioList ();
					 } else {
						 SimParamManager.jsonScenarioList = chapterScenarioList_.jsonResult;
						 phase ++;
					 }
					 break;
			case 1:	WaitCommand (view_, view_.cmdCreate, SimOptionScenarioViewType.Chapter);				phase ++;	break;
			case 2:	WaitCommand (talk_, talk_.cmdCreate);													phase ++;	break;
			case 3:	WaitCommand (talk_, talk_.cmdChangeModel, SimTalkModelType.BROWNISH);					phase ++;	break;
			case 4:
				// Anchors the balloon at the potato transform of the option scenario prefab, which
				// exists only after the view's cmdCreate in case 1. The balloon and puppet stay
				// hidden until cmdInput shows them.
				talk_.SetBalloonPosition (SysUIAnchorType.Center, view_.optionScenario.transPotato.position);
				talk_.balloon.balloonType 	= SimTalkBalloonType.Normal;
				talk_.balloon.message		= SysTextData.GetText ("scenario_potato_chapter");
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
				phase = 0;
				// Clearing both results lets a return to case 0 from case 101 start a fresh wait.
				inputResult_	= null;
				cmdRequest_		= null;
				addCallback_ ();
				SimUIManager.BeginAcceptButtonPress ();
				talk_.balloon.gameObject.SetActive (true);
				talk_.puppet.isDisplay = true;
				view_.optionScenario.gameObject.SetActive (true);
				view_.optionScenario.scrollView.gameObject.SetActive (true);
				phase ++;
				break;
			case 1:
				// Checked in order: a pending request, then a result set by OnClickCell, then the
				// UI manager's result. With none of them, the method returns and this case is
				// polled again.
				if (cmdRequest_ != null) {
					goto case 100;
				} else if (inputResult_ != null) {
					// Handlers are removed and button acceptance ended before Done, so no later
					// click can overwrite the result being handed on.
					removeCallback_ ();
					SimUIManager.EndAcceptButtonPress ();
					talk_.balloon.gameObject.SetActive (false);
					view_.optionScenario.gameObject.SetActive (false);
					Done (inputResult_);
				} else {
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) {
						return;
					}

					removeCallback_ ();
					SimUIManager.EndAcceptButtonPress ();
					talk_.balloon.gameObject.SetActive (false);
					view_.optionScenario.gameObject.SetActive (false);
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
				// A request that yields no window result sends control back to case 0, which
				// re-subscribes the cells and accepts input again.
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
			// Subscribes every cell the view built. Each return to case 0 follows a
			// removeCallback_, so a cell never carries the handler twice.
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
			//  遷移先ワールド画面
			inputResult_ = new SimWindowInputResult () {
				changeType 	= SimWindowChangeType.Next,
				nextWindow 	= new SimOptionScenarioWorldWindow (buttonNo),
			};
		}
	}
}
