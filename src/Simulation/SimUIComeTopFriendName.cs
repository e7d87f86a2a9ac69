/*
 * Holds the label that shows a friend's name on the rank scale.
 */
using UnityEngine;

namespace Simulation
{
	//フレンド名表示
	public class SimUIComeTopFriendName : MonoBehaviour {

		[SerializeField]
		private UILabel			_rankNameLabel;

		public UILabel rankNameLabel {
			get { return _rankNameLabel; }
			set { _rankNameLabel = value; }
		}
	}
}
