/*
 * Opens the requirement-setting view and, on each input poll, closes with
 * SimWindowInputResult.Close once the dialog reports onPressOK.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimQuestRequirementWindow : SimWindowBase
	{
		private SimQuestRequirementView				view_;
		
		public override SimViewBase OnInitialize()
		{
			// ビューを作成
			view_ = new SimQuestRequirementView();
			return view_;
		}

		public override void cmdInput()
		{
			if( view_.dialog.onPressOK )
			{
				Done( SimWindowInputResult.Close );
			}
		}
	}
}
