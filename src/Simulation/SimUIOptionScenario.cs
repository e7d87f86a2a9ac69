using UnityEngine;

/// <summary>
/// オプションシナリオの UI.
/// </summary>
namespace Simulation {
	/// <summary>
	/// Exposes references set in the Inspector that the view and the chapter screen read after the
	/// prefab is created.
	/// </summary>
	public class SimUIOptionScenario : MonoBehaviour {

		// Inspector から設定 -------------------------------------------------------

		[SerializeField]
		private Transform _transPotato;

		/// <summary>
		/// Used as the list container when the view is created in talk mode.
		/// </summary>
		[SerializeField]
		private SimUIScrollView _scrollView;

		// ----------------------------------------------------------------------

		/// <summary>
		/// じゃがいも位置.
		/// </summary>
		public Transform transPotato {
			get { return _transPotato; }
		}

		/// <summary>
		/// スクロールビュー.
		/// </summary>
		public SimUIScrollView scrollView {
			get { return _scrollView; }
		}
	}
}
