/*
 * Wraps one toggle row: its button, a check sprite whose visibility is the toggle state, a text
 * label and a base sprite for colouring.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIQuestRequirementSelect : MonoBehaviour
	{
		#region // visual member

		[SerializeField] SimUIButton _button;
		[SerializeField] UISprite _sprCheck;
		[SerializeField] UILabel _label;
		[SerializeField] UISprite _sprBase;

		#endregion


		#region // accessor

		public SimUIButton button { get { return _button; } }
		public bool check
		{
			get { return _sprCheck.enabled; }
			set { _sprCheck.enabled = value; }
		}
		public UILabel label { get { return _label; } }
		public UISprite sprBase { get { return _sprBase; } }

		#endregion
	}
}
