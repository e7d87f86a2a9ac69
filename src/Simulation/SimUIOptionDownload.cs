/*
 * Holds the download screen's inspector-assigned button, two labels and slider, exposed as
 * read-only properties that SimOptionDownloadWindow updates during creation, scanning and
 * download.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIOptionDownload : MonoBehaviour
	{
		// inspector values.
		[SerializeField] public SimUIButton _button;
		[SerializeField] public UILabel _labelButton;
		[SerializeField] public UILabel _labelProgress;
		[SerializeField] public UISlider _slider;

		// accesslor.
		public SimUIButton button { get{ return _button; } }
		public UILabel labelButton { get{ return _labelButton; } }
		public UILabel labelProgress { get{ return _labelProgress; } }
		public UISlider slider { get{ return _slider; } }
	}
}
