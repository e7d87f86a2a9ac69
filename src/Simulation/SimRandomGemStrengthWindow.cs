/*
 * Runs the gem strength dialog as a window. OnInitialize creates the view and restores the saved
 * condition, order flag and random flag. cmdCreate waits for the view to build the dialog, then
 * copies the restored condition and order into it. cmdInput polls the dialog: when it is done, its
 * choices are saved with the random flag set to true; when it is done or cancelled, the result is
 * Close. Once a result exists, the dialog's animation is played in reverse, and the window
 * finishes when that animation stops.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimRandomGemStrengthWindow : SimWindowBase
	{
		/*******************************************************************
			field
		*******************************************************************/
		private SimRandomGemStrengthView view_;
		private SimWindowInputResult inputResult_;

		SimMoncoreStrengthDialogCondition condition_;
		bool isOrder_;
		bool isRandom_;
		private bool isBreed_;

		public SimRandomGemStrengthWindow(bool isBreed = false){
			isBreed_ = isBreed;
		}

		/*******************************************************************
			method
		*******************************************************************/
		public override SimViewBase OnInitialize()
		{
			view_ = new SimRandomGemStrengthView();
			// Load writes all three fields through ref, so the values saved on an earlier confirm
			// become this window's starting state.
			SimStrengthGemMemorize.Load(ref condition_, ref isOrder_, ref isRandom_);

			return view_;
		}

		public override void cmdCreate()
		{
			switch (phase)
			{
			case 0:
				++phase;
				break;
			case 1:
				// Phase 2 reads view_.strengthDialog, which the view assigns only at the end of
				// its own cmdCreate.
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
			case 2:
				view_.strengthDialog.strengthCondition = condition_;
				view_.strengthDialog.isOrder = isOrder_;

				Done();
				break;
			}
		}

		public override void cmdInput()
		{
			switch (phase)
			{
			case 0:
				phase = 0;
				inputResult_ = null;
				
				// Reset each time input starts, so the flag is saved as true only on the path
				// where the dialog reports done.
				isRandom_ = false;

				addCallback_();

				SimUIManager.BeginAcceptButtonPress();
				++phase;
				break;
			case 1:
				if (view_.strengthDialog.isDone)
				{
					condition_ = view_.strengthDialog.strengthCondition;
					isRandom_ = true;
					isOrder_ = view_.strengthDialog.isOrder;

					SimStrengthGemMemorize.Save(condition_, isOrder_, isRandom_);
					
					inputResult_ = new SimWindowInputResult() {changeType = SimWindowChangeType.Close};
				}
				else if (view_.strengthDialog.isCancel)
				{
					inputResult_ = new SimWindowInputResult() {changeType = SimWindowChangeType.Close};
				}
				else
				{
					// With neither done nor cancel, a result is taken from
					// SimUIManager.inputResult; while that is also null the method returns with
					// phase still 1 and polls again.
					if (inputResult_ == null)
					{
						inputResult_ = SimUIManager.inputResult;
						if (inputResult_ == null)
						{
							return;
						}
					}

					removeCallback_();
					SimUIManager.EndAcceptButtonPress();

					// This path starts the reverse animation on the next poll, while the done and
					// cancel paths reach it at once through goto.
					phase = 100;
					break;
				}
				goto case 100;
			case 100:
				// Set explicitly because goto case 100 arrives with phase still at 1.
				phase = 100;
				SysUIUtil.PlayReverse(view_.strengthDialog.anime);
				++phase;
				break;
			case 101:
				// Done is delayed until the reverse animation has finished, so the result is
				// handed back only after the dialog has closed visually.
				if (view_.strengthDialog.anime.isPlaying)
				{
					return;
				}
				Done(inputResult_);
				break;
			}
		}

		public override void cmdRelease()
		{
			SysUIPanelManager.PopRaycastPriority(SysUILayerId.Dialog);
			Done();
		}

		private void addCallback_()
		{
			view_.strengthDialog.BeginAcceptButtonPress();
		}

		private void removeCallback_()
		{
			view_.strengthDialog.EndAcceptButtonPress();
		}
	}
}
