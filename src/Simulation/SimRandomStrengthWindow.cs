/*
 * Runs the gear strength dialog as a window, restoring and saving its condition, order and random
 * flags through SimStrengthMemorize. After the view has created the dialog, cmdCreate pushes the
 * restored condition and order into it and sets its texts from one of two key sets chosen by the
 * constructor's isBreed flag. cmdInput polls the dialog until it reports done or cancel, or until
 * SimUIManager supplies a result. It then plays the dialog's animation in reverse and calls Done
 * with the result once the animation stops. Only a done dialog saves its values, with the random
 * flag stored as true.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimRandomStrengthWindow : SimWindowBase
	{
		/*******************************************************************
			field
		*******************************************************************/
		private SimRandomStrengthView view_;
		private SimWindowInputResult inputResult_;

		SimStrengthDialogCondition condition_;
		bool isOrder_;
		bool isRandom_;
		private bool isBreed_;

		public SimRandomStrengthWindow(bool isBreed = false){
			isBreed_ = isBreed;
		}

		/*******************************************************************
			method
		*******************************************************************/
		public override SimViewBase OnInitialize()
		{
			view_ = new SimRandomStrengthView();
			// Fills condition_, isOrder_ and isRandom_ by ref with the values stored by the last
			// Save.
			SimStrengthMemorize.Load(ref condition_, ref isOrder_, ref isRandom_);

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
				// The view's dialog is needed in phase 2, and the view sets it only after its load
				// completes.
				WaitCommand(view_, view_.cmdCreate);
				++phase;
				break;
			case 2:
				view_.strengthDialog.strengthCondition = condition_;
				view_.strengthDialog.isOrder = isOrder_;

				// isBreed_ picks which three text keys are passed to SetName; the rest of the
				// window behaves the same either way.
				if(!isBreed_){
					view_.strengthDialog.SetName(SysTextData.GetText("equip_random_strength"), SysTextData.GetText("equip_package_text_frog_exp"), SysTextData.GetText("equip_random_strength_detail"));
				} else {
					view_.strengthDialog.SetName(SysTextData.GetText("equip_random_breed"), SysTextData.GetText("equip_text_frog_breed_exp"), SysTextData.GetText("equip_random_breed_detail"));
				}
				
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
				
				// Cleared on every input start, so true is stored only when this session ends with
				// the dialog done.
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

					// Saves the condition, the order flag and true for the random flag, which
					// OnInitialize loads the next time the window opens.
					SimStrengthMemorize.Save(condition_, isOrder_, isRandom_);
					
					inputResult_ = new SimWindowInputResult() {changeType = SimWindowChangeType.Close};
				}
				else if (view_.strengthDialog.isCancel)
				{
					inputResult_ = new SimWindowInputResult() {changeType = SimWindowChangeType.Close};
				}
				else
				{
					// inputResult_ is null from phase 0, so SimUIManager.inputResult is polled;
					// while it is null the method returns and stays in phase 1.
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

					// The external-result path breaks and starts the reverse animation on the next
					// call, while done and cancel jump to case 100 immediately.
					phase = 100;
					break;
				}
				goto case 100;
			case 100:
				// Needed because the goto from phase 1 does not change phase.
				phase = 100;
				SysUIUtil.PlayReverse(view_.strengthDialog.anime);
				++phase;
				break;
			case 101:
				// Waiting here keeps Done from returning the result until the closing animation
				// has ended.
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
