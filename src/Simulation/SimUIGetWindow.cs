/*
 * Exposes a get-window's button and animation, and reads or writes its label text directly through
 * the text property.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIGetWindow : MonoBehaviour
	{
		[SerializeField] private SimUIButton _button;

		[SerializeField] private UILabel _labelText;

		[SerializeField] private Animation _anime;
		public Animation anime{ get{ return _anime; } }

		public string text{ get{ return _labelText.text; } set{ _labelText.text = value;} }

		public SimUIButton button{ get{ return _button; } }
	}
}
