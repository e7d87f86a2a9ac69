/*
 * Runs the region quest screen. OnInitialize sets the title, music and background and creates the
 * view, and cmdCreate waits on the view's own cmdCreate, passing it the region list. cmdInput is a
 * polled state machine. Phase 0 resets state, hooks the cell buttons and the info button, and
 * opens button input. Phase 1 finishes once a handler or the UI manager supplies a result, which
 * is returned through Done. Phases 100 and 101 wait on a command request, then return its result
 * or start over at phase 0 if it gives none.
 */
namespace Simulation
{
	public class SimRegionQuestWindow : SimWindowBase
	{
		#region members
		private SimRegionQuestView view_	= null;	//!< ビュー.

		private SimWindowInputResult	inputResult_	= null;	//!< フェーズ用.
		private DRAROTEC.SysCommandRequest	cmdRequest_		= null;

		SimJsonRegionQuestList regionList_;
		#endregion


		public SimRegionQuestWindow(SimJsonRegionQuestList regionList)
		{
			regionList_ = regionList;
		}


		public override SimViewBase OnInitialize()
		{
			menuTitle = DRAROTEC.SysTextData.GetText("title_region_quest");

			SetBGM("bgm_sim_quest");
			bgType = SimBGType.BgQuestEvent;

			view_ = new SimRegionQuestView();

			return view_;
		}

		public override void cmdCreate()
		{
			switch(phase) {
			case 0:
				// The view's cmdCreate reads regionList_ as its first argument.
				WaitCommand(view_, view_.cmdCreate, regionList_);
				Done();
				break;
			}
		}

		public override void cmdInput()
		{
			switch(phase) {
			case 0: {
					phase = 0;

					inputResult_ = null;
					cmdRequest_ = null;

					addCallback_();

					SimUIManager.BeginAcceptButtonPress();

					phase++;
				}
				break;

			case 1: {
					if(cmdRequest_ != null) {
						goto case 100;
					}

					if(inputResult_ == null) {
						// A button handler may already have set inputResult_; otherwise the
						// manager's result is polled on every call.
						inputResult_ = SimUIManager.inputResult;
						if(inputResult_ == null) {
							return;
						}
					}

					// Handlers are detached before Done, so later presses cannot replace the
					// chosen result.
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
					return;
				}

			case 100: {
					phase = 100;

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					WaitRequest(cmdRequest_);

					phase++;
					return;
				}

			case 101: {
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if(inputResult_ != null) {
						Done(inputResult_);
						return;
					}
					// A request without a window result re-enters phase 0, which restores the
					// callbacks and input acceptance removed in case 100.
					goto case 0;
				}
			}
		}

		private void addCallback_()
		{
			// Each button number equals the cell's position in view_.cells, which OnPressQuest
			// uses as an index.
			var buttonNo = 0;
			foreach(var cell in view_.cells) {
				//リストセルのボタンにコールバックを貼る
				cell.button.buttonNo = buttonNo;
				cell.button.onClick += OnPressQuest;

				buttonNo++;
			}
			// Delegates stack on +=, so removeCallback_ must run before phase 0 adds these again,
			// or each press would fire twice.
			view_.buttonInfo.onPressOn += OnPressInfo;
		}

		private void removeCallback_()
		{
			foreach(var cell in view_.cells) {
				cell.button.onClick -= OnPressQuest;
			}
			view_.buttonInfo.onPressOn -= OnPressInfo;
		}

		/// <summary>
		/// Opens the difficulty window for the pressed cell's quest; for example, buttonNo 2 reads
		/// view_.cells[2].jsonData.
		/// </summary>
		private void OnPressQuest(int buttonNo)
		{
			//次画面へ進む
			inputResult_ = new SimWindowInputResult() {
				nextWindow	= new SimQuestDifficultyWindow(
					view_.cells[buttonNo].jsonData, SimCallFrom.RegionQuest
				),
				changeType	= SimWindowChangeType.Open,
			};
		}

		private void OnPressInfo(int buttonNo)
		{
			// The button number is ignored; the page always comes from the region list's URL.
			inputResult_ = new SimWindowInputResult() {
				changeType = SimWindowChangeType.Next,
				nextWindow = new SimWebViewWindow(
					DRAROTEC.SysTextData.GetText("title_region_quest"),
					regionList_.url,
					WebViewSize.Window
				)
			};
		}
	}
}
