/*
 * Lets the player pick which hunters a gear set is copied to, with each toggle button carrying one
 * SimEquipCopyHunter flag. A press flips that flag in the copyHunter_ mask and redraws the check
 * marks, while OK and No only raise isYes or isNo for a caller to poll. Setup hides the panel and
 * selects All. BeginAcceptButtonPress numbers the toggles by array position so OnPressCopy can
 * index _buttonCopy.
 */
using UnityEngine;
using System;

namespace Simulation
{
	public class SimUIEquipGearCopy : MonoBehaviour
	{
		private SimEquipCopyHunter copyHunter_;

		[System.Serializable]
		private class SimEquipCopyHunterInfo
		{
			public SimUIButton button;
			public GameObject check;
			public SimEquipCopyHunter condition = SimEquipCopyHunter.All;
		}

		[SerializeField]
		private SimEquipCopyHunterInfo[] _buttonCopy;

		[SerializeField]
		private SimUIButton		_buttonYes;

		[SerializeField]
		private SimUIButton		_buttonNo;

		[SerializeField]
		private Animation		_anime;

		public Animation		anim{ get{ return _anime; } }
		public bool				isNo{ get; set; }
		public bool				isYes{ get; set; }

		public SimEquipCopyHunter copyHunter
		{
			get{ return copyHunter_; }
		}

		private void OnPressCopy( int buttonNo )
		{
			SimEquipCopyHunter condition = _buttonCopy[buttonNo].condition;
			// If any bit of the button's flag is already in the mask, all of its bits are removed;
			// otherwise all are added.
			if ( ( copyHunter_ & condition ) == 0 )
			{
				copyHunter_ |= condition;
			}
			else
			{
				copyHunter_ &= ~condition;
			}

			UpDateCondition();
		}

		public void UpDateCondition()
		{
			for ( int i = 0; i < _buttonCopy.Length; ++i )
			{
				_buttonCopy[i].check.SetActive( ( _buttonCopy[i].condition & copyHunter_ )  != 0 ? true: false );
			}
		}

		private void OnPressClose( int buttonNo )
		{
			isNo = true;
		}

		private void OnPressOK( int buttonNo )
		{
			// An empty mask counts as cancel, so isYes is raised only when at least one target is
			// chosen.
			if ( (int)copyHunter_ == 0 )
			{
				// 何も選択していない
				isNo = true;

				return;
			}

			isYes = true;
		}

		
		public void Setup()
		{
			gameObject.SetActive( false );

			// The check marks are not redrawn here; UpDateCondition does that.
			copyHunter_ = SimEquipCopyHunter.All;
		}

		public void BeginAcceptButtonPress()
		{
			int i = 0;
			foreach ( SimEquipCopyHunterInfo button in _buttonCopy )
			{
				button.button.onPressOn += OnPressCopy;
				button.button.buttonNo = i;
				++i;
			}

			_buttonNo.onPressOn += OnPressClose;
			_buttonYes.onPressOn += OnPressOK;
	
			isNo = false;
			isYes = false;
		}

		public void EndAcceptButtonPress()
		{
			foreach ( SimEquipCopyHunterInfo button in _buttonCopy )
			{
				button.button.onPressOn -= OnPressCopy;
			}

			_buttonNo.onPressOn -= OnPressClose;
			_buttonYes.onPressOn -= OnPressOK;
		}
	}
}
