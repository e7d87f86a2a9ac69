/*
 * A cell whose width and height copy its UILabel's size. The size is refreshed at Start and
 * whenever text or alignment is set through these properties.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUICellLabel : SimUICell
	{
		[SerializeField]
		UILabel _label;

		public string text
		{
			get { return _label.text; }
			set
			{
				_label.text = value;
				updateSize_();
			}
		}

		public NGUIText.Alignment alignment
		{
			get { return _label.alignment; }
			set
			{
				_label.alignment = value;
				updateSize_();
			}
		}

		void Start()
		{
			updateSize_();
		}

		void updateSize_()
		{
			width = _label.width;
			height = _label.height;
		}
	}
}
