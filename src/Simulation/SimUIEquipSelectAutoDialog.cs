/*
 * Shows a row of choice buttons and a close button. BeginAcceptButtonPress numbers the choices by
 * array position and resets the state. A press stores that number in selectNo, close raises
 * isClose, and the caller polls both, with selectNo -1 meaning no choice yet.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIEquipSelectAutoDialog : MonoBehaviour
	{
		[SerializeField]
		private SimUIButton[]	_buttonSelect;

		[SerializeField]
		private SimUIButton		_buttonClose;

		[SerializeField]
		private Animation		_anime;
		
		public Animation		anim{ get{ return _anime; } }
		public int				selectNo{ get; set; }
		public bool				isClose{ get; set; }

		public void Setup()
		{
			isClose = false;
			selectNo = -1;
		}

		public void BeginAcceptButtonPress()
		{
			int i = 0;
			foreach ( SimUIButton button in _buttonSelect )
			{
				button.onPressOn += OnPressYES;
				button.buttonNo = i;
				++i;
			}

			_buttonClose.onPressOn += OnPressClose;

			isClose = false;
			selectNo = -1;
		}

		public void EndAcceptButtonPress()
		{
			foreach ( SimUIButton button in _buttonSelect )
			{
				button.onPressOn -= OnPressYES;
			}

			_buttonClose.onPressOn -= OnPressClose;
		}

		private void OnPressYES( int buttonNo )
		{
			selectNo = buttonNo;
		}

		private void OnPressClose( int buttonNo )
		{
			isClose = true;
		}

		
	}
}
