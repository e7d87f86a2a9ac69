/*
 * Exposes the retry dialog's inspector-assigned parts to SimOrbSlotWindow, which writes the
 * rainbow count and message into the labels, wires the OK and no buttons, disables OK when the
 * cost is too high, and waits on dialogAnim.isPlaying before acting.
 */
using UnityEngine;

namespace Simulation
{
	// -------------------------------------
	// UI用クラス(雛形)
	// -------------------------------------
	public class SimUIOrbSlotRetryDialog : MonoBehaviour
	{
		[SerializeField]
		private UILabel _needRainbowLabel;

		[SerializeField]
		private SimUIButton _okButton;

		[SerializeField]
		private SimUIButton _noButton;

		[SerializeField]
		private Animation _dialogAnim;
		/// <summary>
		/// Read-only, unlike the other parts; the window starts and reverses it, then polls
		/// isPlaying.
		/// </summary>
		public Animation dialogAnim
		{
			get { return _dialogAnim; }
		}

		[SerializeField]
		private UILabel _textlabel;

		public UILabel needRainbowLabel
		{
			get { return _needRainbowLabel; }
			set { _needRainbowLabel = value; }
		}
		public SimUIButton OkButton
		{
			get { return _okButton; }
			set { _okButton = value; }
		}
		public SimUIButton noButton
		{
			get { return _noButton; }
			set { _noButton = value; }
		}

		public UILabel textlabel
		{
			get { return _textlabel; }
			set { _textlabel = value; }
		}
	}
}
