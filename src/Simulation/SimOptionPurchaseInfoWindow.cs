/*
 * Window for the purchase-history option. It keeps the user parameters passed to its constructor
 * and creates the purchase info view. Once the view's create command completes, it fills the view
 * with those parameters. Showing uses a faded background and sets up the ticker. cmdInput waits
 * until the UI manager reports a button result and then returns it.
 */
namespace Simulation
{
	using DRAROTEC;


	public class SimOptionPurchaseInfoWindow : SimWindowBase
    {
		SimOptionPurchaseInfoView view_;
		SimWindowInputResult inputResult_;
        SimJsonUserParam userParam_;

		public SimOptionPurchaseInfoWindow(SimJsonUserParam userParam)
		{
            userParam_ = userParam;
		}

		public override SimViewBase OnInitialize ()
		{
            menuTitle = SysTextData.GetText("title_option_history");

			view_ = new SimOptionPurchaseInfoView ();

            return view_;
		}

		public override void cmdCreate()
		{
			switch(phase){
			case 0:
				// Runs the view's create command and waits for it; phase 1 then fills the view,
				// which needs the view's component to exist.
				WaitCommand(view_, view_.cmdCreate);
				phase++;
				break;

			case 1:
				view_.Setup(userParam_);
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			switch(phase){
			case 0:

				SimUIManager.compositionType = SimWindowCompositionType.FadeBG;
				SimUIManager.ticker.Setup(10062);

				// Only the first show argument is forwarded to the base show.
				SelfCommand(base.cmdShow, args[0]);
				Done();
				break;
			}
		}


		public override void cmdRelease()
		{
			switch(phase){
			case 0:

				SelfCommand(base.cmdRelease);
				Done();
				break;
			}
		}


		public override void cmdInput()
		{
			switch(phase){
			case 0:
				phase = 0;
				inputResult_ = null;

				addCallback_();
				SimUIManager.BeginAcceptButtonPress();

				phase++;
				break;

			case 1:
				// The UI manager's result is polled on each step; the method returns early until
				// one exists, then ends button acceptance and passes the result to Done.
				if (inputResult_ == null) {
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) {
						return;
					}
				}
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();

				Done(inputResult_);
				break;
			}
		}

		private void addCallback_()
		{
		}

		private void removeCallback_()
		{
		}
	}
}
