/*
 * Exposes a serialized array of buttons, set in the Unity inspector, through a read-only property.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
    public class SimUIExploreButtons : MonoBehaviour
    {
        [SerializeField]
        private SimUIButton[] _button;

		//-------------------------------------------------
		public SimUIButton[] button
		{
			get { return _button; }
		}
    }
}
