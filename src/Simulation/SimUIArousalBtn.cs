/*
 * Holds the start and change buttons assigned in the Unity inspector and exposes them as
 * read-write properties.
 */
using UnityEngine;

namespace Simulation {
	public class SimUIArousalBtn : MonoBehaviour {
		[SerializeField]
		private SimUIButton _startButton;
		public SimUIButton startButton {
			get { return _startButton; }
			set { _startButton = value; }
		}

		[SerializeField]
		private SimUIButton _changeButton;
		public SimUIButton changeButton {
			get { return _changeButton; }
			set { _changeButton = value; }
		}
	}
}
