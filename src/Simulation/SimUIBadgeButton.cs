/*
 * Pairs a SimUIButton with a number badge and a mark indicator. Both indicators obey a shared
 * display flag, which is also pushed to the button at Start and whenever it changes.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIBadgeButton : MonoBehaviour
	{
		int number_;
		bool mark_;
		[SerializeField]
		SimUIButton _button;
		[SerializeField]
		UILabel _labelNumber;
		[SerializeField]
		GameObject _goNumber;
		[SerializeField]
		GameObject _goMark;
		[SerializeField]
		bool _isDisplay = true;
		[SerializeField]
		int _maxNumber = 999;

		public SimUIButton button{ get { return _button; } }

		public int number
		{
			get { return number_; }
			set
			{
				number_ = value;
				// The badge object is shown only for positive numbers.
				if ( _goNumber != null ) { _goNumber.SetActive( _isDisplay && number_ > 0 ); }
				// The label is clamped: 1500 shows as 999 with the default maximum, while number
				// still returns 1500.
				if ( _labelNumber != null ) { _labelNumber.text = ( number_ > _maxNumber ? _maxNumber : number_ ).ToString(); }
			}
		}

		public bool mark
		{
			get { return mark_; }
			set
			{
				mark_ = value;
				if ( _goMark != null ) { _goMark.SetActive( _isDisplay && mark_ ); }
			}
		}

		public bool isDisplay
		{
			get { return _isDisplay; }
			set { if ( _isDisplay != value ) { _isDisplay = value; updateDisplay_(); } }
		}

		void Start()
		{
			updateDisplay_();
		}

		void updateDisplay_()
		{
			button.isDisplay = isDisplay;
			// These self-assignments re-run the setters so the indicators follow the current
			// display flag.
			number = number;
			mark = mark;
		}

	}
}
