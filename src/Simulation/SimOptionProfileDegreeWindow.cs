/*
 * Shows a profile the caller already holds, so no request is sent. The create step waits for the
 * view's own creation, then fills the view with the given profile and hunter data. The input step
 * polls SimUIManager.inputResult until a button press yields a result, and hands that result to
 * Done.
 */
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// ハンタープロフィール 称号：称号獲得ダイアログ（SimSeqDegreeDialog）から、取得済みのプロフィールで開く
	/// </summary>
	public class SimOptionProfileDegreeWindow : SimWindowBase
	{
		private SimOptionProfileView view_;
		private SimJsonProfile profile_;
		private SimJsonHunterData hunterData_;
		private SimWindowInputResult inputResult_;

		public SimOptionProfileDegreeWindow(SimJsonProfile profile, SimJsonHunterData hunterData)
		{
			profile_ = profile;
			hunterData_ = hunterData;
		}

		public override SimViewBase OnInitialize()
		{
			menuTitle = SysTextData.GetText("title_option_profile");
			view_ = new SimOptionProfileView();
			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				// Phase 1 runs after the view creation waited on here, so Setup has built UI to
				// fill.
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
			case 1:
				view_.Setup(profile_, hunterData_);
				Done();
				break;
			}
		}

		public override void cmdShow()
		{
			// The ticker is set before the base show runs. args[0] is forwarded so the panel
			// slides in the right direction.
			SimUIManager.ticker.Setup(TickerDef.OPTION_PROFILE_DEGREE);
			SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
				inputResult_ = null;
				SimUIManager.BeginAcceptButtonPress();
				++phase;
				break;
			case 1:
				inputResult_ = SimUIManager.inputResult;
				// A null result means no press has arrived yet. The phase stays at 1 and is polled
				// again on the next call.
				if (inputResult_ == null)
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
