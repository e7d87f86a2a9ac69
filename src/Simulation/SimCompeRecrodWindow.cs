/*
 * Opens the competition record screen. OnInitialize sets the title and creates a
 * SimCompeRecrodView, and cmdCreate waits on the view's cmdCreate. cmdInput wires the tab buttons
 * to OnPressTab and polls until an input result is available.
 */
namespace Simulation
{
	public class SimCompeRecrodWindow : SimWindowBase
	{
		private SimCompeRecrodView view_;
		private SimWindowInputResult inputResult_;
		private DRAROTEC.SysCommandRequest cmdRequest_;

		public override SimViewBase OnInitialize ()
		{
			menuTitle = DRAROTEC.SysTextData.GetText("compe_title_ko_s");
			view_ = new SimCompeRecrodView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
				case 0:
					if( view != null )
					{
						// With no view, phase still advances and Done is called on the next pass.
						WaitCommand( view, view.cmdCreate );
					}
					phase++;
					break;
				case 1:
					// 次に進みます
					Done();
					break;
			}
		}

		public override void cmdShow()
		{
			switch (phase) {
				case 0:
					phase = 0;
					// Phase 0 passes the base show to SelfCommand; the following pass at phase 1
					// ends the command.
					SelfCommand(base.cmdShow, args);
					++phase;
					break;
				case 1:
					Done();
					break;
			}
		}

		public override void cmdInput()
		{
			switch (phase) {
				case 0:
					phase = 0;
					inputResult_ = null;
					cmdRequest_ = null;
					// Tab handlers stay registered only while input is accepted; both exits from
					// phase 1 remove them and end button acceptance.
					addCallback_();
					SimUIManager.BeginAcceptButtonPress();
					++phase;
					break;
				case 1:
					if( cmdRequest_ != null )
					{
						// Setting 100 and then incrementing leaves phase at 101, where the
						// request's result is read.
						phase = 100;
						removeCallback_();
						SimUIManager.EndAcceptButtonPress();
						WaitRequest( cmdRequest_ );
						++phase;
						break;
					}
					if( inputResult_ == null )
					{
						inputResult_ = SimUIManager.inputResult;
						if( inputResult_ == null )
						{
							break;
						}
					}
					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					Done(inputResult_);
					break;
				case 101:
					inputResult_ = cmdRequest_.result as SimWindowInputResult;
					if( inputResult_ != null )
					{
						Done(inputResult_);
						return;
					}
					break;
			}
		}

		private void addCallback_()
		{
			foreach (SimUIEquipTabIcon tabButton in view_.compeTab.tabButton) {
				tabButton.button.onPressOn += new System.Action<int>(OnPressTab);
			}
		}

		private void removeCallback_()
		{
			foreach (SimUIEquipTabIcon tabButton in view_.compeTab.tabButton) {
				// Using -= with a new delegate for the same method and instance removes the one
				// added in addCallback_.
				tabButton.button.onPressOn -= new System.Action<int>(OnPressTab);
			}
		}

		// タブ選択
		private void OnPressTab(int buttonNo)
		{
			switch (buttonNo) {
			case 0:
				view_.rScrollView.gameObject.SetActive (true);
				view_.rScrollView.ResetPosition (true);
				view_.tScrollView.gameObject.SetActive (false);
				break;
			case 1:
				view_.tScrollView.gameObject.SetActive (true);
				view_.tScrollView.ResetPosition (true);
				view_.rScrollView.gameObject.SetActive (false);
				break;
			}
			// Redraws the tab bar with the pressed number as the selected tab.
			view_.compeTab.Setup (buttonNo, true);
		}

		private void OnPressOk( int buttonNo )
		{
			inputResult_ = new SimWindowInputResult();
			inputResult_.changeType = SimWindowChangeType.Next;
			inputResult_.nextWindow = new SimCompeResultWindow();
		}
	}
}
