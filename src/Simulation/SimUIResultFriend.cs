/*
 * Exposes the friend section of the result screen. The screen shows either an end row with one
 * close button or a retry row with two buttons. The isRetry setter switches between them, and the
 * button properties follow that mode.
 */
namespace Simulation
{
	using UnityEngine;

	public class SimUIResultFriend : MonoBehaviour
	{
		private bool isRetry_;

		[SerializeField]
		private UILabel _labelTitle;

		[SerializeField]
		private Transform[] _rootFriends;

		[SerializeField]
		private GameObject _goEnd;

		[SerializeField]
		private SimUIButton _buttonClose;

		[SerializeField]
		private GameObject _goRetry;

		[SerializeField]
		private SimUIButton[] _buttonRetry;

		public UILabel labelTitle
		{
			get
			{
				return _labelTitle;
			}
		}

		public Transform[] rootFriends
		{
			get
			{
				return _rootFriends;
			}
		}

		public SimUIButton buttonClose
		{
			get
			{
				// In retry mode the close action is the first retry button, so callers read
				// buttonClose in both modes.
				return isRetry_ ? _buttonRetry[0] : _buttonClose;
			}
		}

		public SimUIButton buttonRetry
		{
			get
			{
				// The retry row must hold at least two buttons; index 1 is the retry action.
				return _buttonRetry[1];
			}
		}

		public bool isRetry
		{
			set
			{
				isRetry_ = value;
				_goRetry.SetActive(isRetry_);
				_goEnd.SetActive(!isRetry_);
			}
		}
	}
}
