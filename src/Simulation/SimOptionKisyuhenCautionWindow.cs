/*
 * Shows the caution view as a window over a faded background and waits for its button. cmdCreate
 * waits for the view's own create before calling Setup. cmdInput subscribes to the view's button
 * and polls until either the button handler or SimUIManager supplies an input result. It then ends
 * button acceptance and returns that result. Button 0 goes back to a new SimOptionKisyuhenWindow.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	/// <summary>
	/// オプションメニュー等の機種変更の注意
	/// </summary>
	public class SimOptionKisyuhenCautionWindow : SimWindowBase
    {
        private SimOptionKisyuhenCautionView view_ = null;

        private SimWindowInputResult inputResult_;


        override public SimViewBase OnInitialize()
        {
            menuTitle = SysTextData.GetText( "title_option_model_change" );

            view_ = new SimOptionKisyuhenCautionView();

            return view_;
        }

		override public void cmdCreate()
		{
			switch( phase )
			{
			case 0:
				WaitCommand( view_ , view_.cmdCreate );
				phase++;
				break;

			case 1:
				view_.Setup();
				Done();
				break;
			}
        }

        override public void cmdShow()
        {
			switch( phase )
			{
			case 0:
				phase++;
				break;

			case 1:
				SimUIManager.compositionType = SimWindowCompositionType.FadeBG;
				// args[0] is forwarded, so this window is expected to be shown with at least one
				// argument.
				SelfCommand( base.cmdShow , args[0] );
				Done();
				break;
			}
		}

		public override void cmdRelease()
		{
			switch( phase )
			{
			case 0:
				phase = 1;
				break;
			case 1:
				SelfCommand( base.cmdRelease );
				Done();
				break;
			}
		}

		public override void cmdInput()
		{
			switch( phase )
			{
			case 0:	// 入力待ちの開始直前。
				phase = 0;
				inputResult_ = null;
				addCallback_();
                SimUIManager.BeginAcceptButtonPress();
                phase++;
				break;
			case 1:	// ボタン入力待ち。
				// A result already set by OnPressEquip is used first. Only when there is none is
				// SimUIManager asked, and a null answer from it keeps this phase waiting.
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
                Done( inputResult_ );
				break;
			}
		}

		private
		void addCallback_()
		{
            view_.selectButton.onClick += OnPressEquip;
        }

		private
		void removeCallback_()
		{
        }

        private void OnPressEquip(int buttonNo)
        {
            // Any other button number leaves inputResult_ null, so cmdInput keeps waiting.
            switch (buttonNo)
            {
                case 0:
                    //一つ下のウィンドウへ変更する
                    inputResult_ = new SimWindowInputResult();
                    inputResult_.changeType = SimWindowChangeType.Back;
                    inputResult_.nextWindow = new SimOptionKisyuhenWindow();
                    break;
                default:
                    break;
            }
        }
	}
}
