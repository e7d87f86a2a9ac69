/*
 * Exposes the boss clear animation for playback, and a write-only clearDetail property that sets
 * its detail label's text.
 */
namespace Simulation
{
	using UnityEngine;

	public class SimUIResultBossClear : MonoBehaviour
	{
		[SerializeField]
		private  Animation _animationClear;

		[SerializeField]
		private  UILabel _labelClearDetail;

		public Animation animationClear
		{
			get
			{
				return _animationClear;
			}
		}
		public string clearDetail
		{
			set
			{
				_labelClearDetail.text = value;
			}
		}
	}

}
