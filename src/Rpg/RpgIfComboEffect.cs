/*
 * Shows a combo-count number and runs it through a small state machine of None, Show, Stay and
 * Hide. Both the number setter and every Update frame call updateState_, which clamps the count to
 * 0..50 and picks the next step. From None a positive count resets the unit transforms, activates
 * the object, draws the digits and plays the intro clip. A zero count in Show or Stay plays the
 * out clip and moves to Hide, and Hide deactivates the object once that clip ends.
 */
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
	/// <summary>
	/// RPG画面　インターフェース　コンボ数エフェクト
	/// </summary>
	public class RpgIfComboEffect : MonoBehaviour {

		public State state { get; private set; }

		public enum State
		{
			None,
			Show,
			Stay,
			Hide,
		}

		private const int MinNumber = 0;
		private const int MaxNumber = 50;
		private int			number_;
		public int			number
		{
			get
			{
				return number_;
			}
			set
			{
				number_ = value;

				updateState_();
			}
		}

		[SerializeField] private UISprite[] _spriteNumber;
		[SerializeField] private UISprite[] _spriteBase;
		[SerializeField] private Animation _animation;
		[SerializeField] private Transform[] _trsUnits;

		private void Start()
		{
			// The object starts hidden and is shown only when number is later set above zero.
			state = State.None;
			gameObject.SetActive(false);
		}

		private void updateState_()
		{
			// A count of 73 is shown as 50; a negative count becomes 0 and is treated as no combo.
			int parseNumber = Mathf.Clamp (number_, MinNumber, MaxNumber);
			switch (state) 
			{
			case State.None:		

				if (parseNumber > 0) 
				{
					foreach(Transform t in _trsUnits)
						t.Initialize ();

					gameObject.SetActive (true);
					setNumberSprite_ (parseNumber);
					_animation.Play ("2d_combo_damagep");
					state = State.Show;
				}
				break;
			case State.Show:
				if (parseNumber == 0) {
					_animation.Play ("2d_combo_damegep_out");
					state = State.Hide;
				} else {
					setNumberSprite_ (parseNumber);

					// Digits update at once, but the stay clip starts only after the intro clip
					// has finished; the state stays Show.
					if (!_animation.IsPlaying ("2d_combo_damagep")) {
						_animation.Play ("2d_combo_damegep_stay");
					}
				}
				break;
			case State.Stay:		
				if (parseNumber == 0) {
					_animation.Play ("2d_combo_damegep_out");
					state = State.Hide;
				} else {
					setNumberSprite_ (parseNumber);
				}
				break;
			case State.Hide:		
				// Once the object is deactivated Update stops running, so leaving None after that
				// relies on the number setter alone.
				if (!_animation.IsPlaying ("2d_combo_damegep_out")) {
					gameObject.SetActive (false);
					state = State.None;
				}
				break;
			}		
		}

		void Update()
		{
			updateState_ ();
		}

		void setNumberSprite_ (int number)
		{
			SysUIUtil.SetNumberSprite (_spriteNumber, number, "2d_btl_combo_nm_0{0}");
		}

	}
}
