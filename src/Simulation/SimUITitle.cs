/*
 * Holds inspector-assigned references for the title panel, read through getters; the title
 * sequence toggles buttonGameStart and plays or skips the title_logo clip on anime.
 */
using UnityEngine;
using DRAROTEC;

namespace Simulation
{
	public class SimUITitle : MonoBehaviour
	{
		[SerializeField] private SimUIButton _buttonGameStart = null;
		[SerializeField] private Animation _anime = null;
		[SerializeField] private GameObject _pushStartObj = null;

		public SimUIButton buttonGameStart { get { return _buttonGameStart; } }
		public Animation anime { get { return _anime; } }
		public GameObject pushStartObj{ get { return _pushStartObj; } }
	}
}
