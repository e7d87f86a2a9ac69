using UnityEngine;

namespace Simulation {
	/// <summary>
	/// 期限クラス
	/// </summary>
	public class SimUITimeLimit : MonoBehaviour {
		[SerializeField]
		private UILabel _labelTimeLimit;

		/// <summary>
		/// 期限ラベル
		/// </summary>
		public UILabel labelTimeLimit {
			// Callers write the deadline text into this label directly.
			get{ return _labelTimeLimit; }
		}
	}
}
