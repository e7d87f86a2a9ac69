/*
 * Drives the level-up banner: it exposes its animation and sets the detail text and the "Lv.prev →
 * Lv.next" label.
 */
namespace Simulation
{
	using DRAROTEC;
	using UnityEngine;

	public class SimUIResultLevelUp : MonoBehaviour
	{
		[SerializeField]
		private Animation _animationLevelUp;

		[SerializeField]
		private UILabel _labelLevelUpDetail;

		[SerializeField]
		private  UILabel _labelLevelUp;

		public Animation animationLevelUp
		{
			get
			{
				return _animationLevelUp;
			}
		}

		public string levelUpDetail
		{
			set
			{
				_labelLevelUpDetail.text = value;
			}
		}

		/// <summary>
		/// Fills the placeholders with the two levels, e.g. prev 4 and next 5 give "Lv.4 → Lv.5".
		/// </summary>
		public void SetLevelup(int prev, int next)
		{
			_labelLevelUp.text = "Lv.{0} → Lv.{1}".FormatString(prev, next);
		}

		void Start () 
		{
		}
	
	}
}
