/*
 * Shows a dialog where the user picks a quantity of one gem with a slider and plus/minus buttons,
 * then closes with OK or cancel. On OK it copies that gem into empty slots of
 * SimParamManager.strengthParameter.materialGem. OnInitialize creates the view, and cmdCreate
 * waits for the view's own create command before filling the profile window. cmdInput is a phased
 * loop: it hooks the buttons, then polls every frame for a result. Once a result exists it unhooks
 * the buttons, plays the window animation in reverse, and returns the result when the animation
 * stops.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimMoncoreProfileDialogWindow : SimWindowBase
	{
		private SimMoncoreProfileDialogView view_;
		private SimWindowInputResult inputResult_;
		private SimJsonGemData gemData_;
		private SimJsonGearData gearData_;
		/// <summary>
		/// Number of gem copies chosen. AlchemyCountUpdate keeps it at 1 or more, and
		/// MaterialGemCheck fills that many slots.
		/// </summary>
		private int selectNum_;
		private int freeSlot_;


		public SimMoncoreProfileDialogWindow(SimJsonGemData gemData, int freeSlot, SimJsonGearData gearData)
		{
			gemData_ = gemData;
			selectNum_ = 1;			
			freeSlot_ = freeSlot;	
			gearData_ = gearData;	
		}

		public override SimViewBase OnInitialize()
		{
			view_ = new SimMoncoreProfileDialogView();
			return(view_);
		}
		
		public override void cmdCreate()
		{
			switch(phase)
			{
			case 0:
				// Setup is deferred to the next phase so it runs only after the view's cmdCreate
				// has finished.
				WaitCommand(view_, view_.cmdCreate);
				phase++;
				break;
			case 1:
				view_.profileWindow.Setup(gemData_, freeSlot_, gearData_);


				Done();
				break;
			}
		}
		
		public override void cmdInput()
		{
			switch(phase)
			{
			case 0:
				phase = 0;
				inputResult_ = null;
				// The callbacks added here are removed in phase 100, so each input pass subscribes
				// exactly once.
				addCallback_();
				SimUIManager.BeginAcceptButtonPress();
				phase++;
				break;
			case 1:
				// Runs every frame, so selectNum_ already matches the slider when OK is pressed.
				AlchemyCountUpdate();

				// Escape behaves like the OK button, including filling the material slots.
				if (Input.GetKeyDown(KeyCode.Escape))
				{
					OnPressOk(0);
				}

				// A result set by a button callback takes priority. Otherwise the manager's result
				// is used, and if neither exists the window stays in phase 1.
				if (inputResult_ == null)
				{
					inputResult_ = SimUIManager.inputResult;
					if (inputResult_ == null) break;
				}
				// Falls through so the window starts closing in the same frame the result arrives.
				goto case 100;
			case 100:
				phase = 100;
				removeCallback_();
				SimUIManager.EndAcceptButtonPress();
				SysUIUtil.PlayReverse(view_.profileWindow.anim, string.Empty);
				phase++;
				break;
			case 101:
				// Done is held back until the reversed animation has finished playing.
				if (view_.profileWindow.anim.isPlaying) break;
				Done(inputResult_);
				break;
			}
		}
		
		public override void cmdShow()
		{
			base.SelfCommand(base.cmdShow, args[0]);
			Done();
		}

		private void addCallback_()
		{
			view_.profileWindow.plusButton.onPressOn += OnPressPlus;
			view_.profileWindow.minusButton.onPressOn += OnPressMinus;
			view_.profileWindow.okButton.onPressOn += OnPressOk;
			view_.profileWindow.cancelButton.onPressOn += OnPressCancel;
		}
		
		private void removeCallback_()
		{
			view_.profileWindow.plusButton.onPressOn -= OnPressPlus;
			view_.profileWindow.minusButton.onPressOn -= OnPressMinus;
			view_.profileWindow.okButton.onPressOn -= OnPressOk;
			view_.profileWindow.cancelButton.onPressOn -= OnPressCancel;
		}
		
		private void AlchemyCountUpdate()
		{
			// The cast truncates. For example, with maxCount 10, a slider value of 0.34 gives 3,
			// and 0.05 gives 0, which is raised to 1.
			selectNum_ = (int)(view_.profileWindow.maxCount * view_.profileWindow.countSlider.value);
			if (selectNum_ == 0)
			{
				selectNum_ = 1;
			}

			view_.profileWindow.selectNum = selectNum_;

			string text = selectNum_.ToString();
			view_.profileWindow.nowNumLabel.text = text;
		}
		
		private int MaterialGemCheck(SimJsonGemData gemData)
		{
			// For each of the selectNum_ copies, the inner loop puts gemData into the first null
			// slot. Once no null slot remains, the remaining copies are not placed.
			for(int ii=0 ; ii<selectNum_ ; ii++)
			{
				for(int jj=0 ; jj<SimParamManager.strengthParameter.materialGem.Length ; jj++)
				{
					if(SimParamManager.strengthParameter.materialGem[jj] == null) 
					{
						SimParamManager.strengthParameter.materialGem[jj] = gemData;
						break;
					}
				}
			}

			return 0;
		}

		private void OnPressPlus(int buttonNo)
		{
			view_.profileWindow.SliderButtonPlusMinus(true);
		}
		
		private void OnPressMinus(int buttonNo)
		{
			view_.profileWindow.SliderButtonPlusMinus(false);
		}
		
		private void OnPressOk(int buttonNo)
		{
			// The slots are filled before the Back result is set, so the next phase closes with
			// the selection applied.
			MaterialGemCheck(gemData_);

			inputResult_ = new SimWindowInputResult {
				changeType = SimWindowChangeType.Back,
			};
		}
		
		private void OnPressCancel(int buttonNo)
		{
			// Cancel sets a Close result without touching materialGem.
			inputResult_ = new SimWindowInputResult {
				changeType = SimWindowChangeType.Close,
			};
		}

	}
}
