/*
 * Exposes the hunter model and hunter button assigned in the inspector through read-only
 * properties for home screen code.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIBgHome02 : MonoBehaviour
	{
		//------------------------------------------------------------------
		// ● SerializeField
		//------------------------------------------------------------------
		// ハンター
		[SerializeField] private SimUIHunterModel _hunter;
		public SimUIHunterModel hunter	{ get { return _hunter; } }

		// ハンターボタン
		[SerializeField] private SimUIButton _buttonHunter;
		public SimUIButton buttonHunter	{ get { return _buttonHunter; } }
	}
}
