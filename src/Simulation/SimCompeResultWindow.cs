namespace Simulation
{
	/// <summary>
	/// Window for the result of a competition battle; it goes back on the menu's own buttons.
	/// </summary>
	public class SimCompeResultWindow : SimWindowBase
	{
		private SimCompeResultView view_;
		private SimWindowInputResult inputResult_;

		public override SimViewBase OnInitialize ()
		{
			menuTitle = DRAROTEC.SysTextData.GetText("compe_title_ko_s");
			view_ = new SimCompeResultView();
			return view_;
		}

		public override void cmdInput()
		{
			switch (phase) {
				case 0:
					inputResult_ = null;
					SimUIManager.BeginAcceptButtonPress();
					++phase;
					break;
				case 1:
					inputResult_ = SimUIManager.inputResult;
					if( inputResult_ == null )
					{
						break;
					}
					SimUIManager.EndAcceptButtonPress();
					Done(inputResult_);
					break;
			}
		}
	}
}
