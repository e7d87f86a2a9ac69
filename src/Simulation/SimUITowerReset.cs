/*
 * A reset confirmation panel: it exposes its check, reset and close buttons for the window to
 * wire, and Setup fills its labels with the quest's current floor and best floor.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUITowerReset : MonoBehaviour
	{
		[SerializeField]
		private Animation _animation = null;

		[SerializeField]
		private SimUIButton _buttonCheck = null;

		[SerializeField]
		private SimUIButton _buttonReset = null;

		[SerializeField]
		private SimUIButton _buttonClose = null;

		[SerializeField]
		private UILabel _labelScore1 = null;

		[SerializeField]
		private UILabel _labelScore2 = null;

		[SerializeField]
		private UILabel _labelMessage3 = null;


		public Animation animation
		{
			get { return _animation; }
		}
		public SimUIButton buttonCheck
		{
			get { return _buttonCheck; }
		}
		public SimUIButton buttonReset
		{
			get { return _buttonReset; }
		}
		public SimUIButton buttonClose
		{
			get { return _buttonClose; }
		}


		public void Setup( SimJsonTowerQuestData questData )
		{
			// The first and third labels show the current floor, and the second shows the best
			// floor.
			_labelScore1.text = SysTextData.GetText( "tower_dialog_lock_message_1", questData.floor );
			_labelScore2.text = SysTextData.GetText( "tower_dialog_lock_message_2", questData.bestFloor );
			_labelMessage3.text = SysTextData.GetText( "tower_dialog_lock_message_3", questData.floor );
		}
	}
}
