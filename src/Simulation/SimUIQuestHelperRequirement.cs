/*
 * Exposes a requirement button and its check button. The check toggle writes both the check
 * sprite's visibility and the shared SimQuestRequirement.choice flag, while reading returns only
 * the sprite state.
 */
using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	public class SimUIQuestHelperRequirement : MonoBehaviour
	{
		#region // visual member

		[SerializeField] SimUIButton _button;
		[SerializeField] SimUIButton _buttonCheck;
		[SerializeField] UISprite _sprCheck;

		#endregion


		#region // accessor

		public SimUIButton button { get { return _button; } }
		public SimUIButton buttonCheck { get { return _buttonCheck; } }
		public bool check
		{
			get { return _sprCheck.enabled; }
			set { SimQuestRequirement.choice = _sprCheck.enabled = value; }
		}

		#endregion
	}
}
