/*
 * Exposes the sign-in and sign-out buttons assigned in the inspector as read-only properties.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIGoogleButton : MonoBehaviour
	{
		[SerializeField] private SimUIButton _buttonSignIn = null;
		[SerializeField] private SimUIButton _buttonSignOut = null;
		
		public SimUIButton buttonSignIn { get { return _buttonSignIn; } }
		public SimUIButton buttonSignOut { get { return _buttonSignOut; } }
	}
}
