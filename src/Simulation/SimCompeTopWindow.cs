using UnityEngine;

namespace Simulation {
	/// <summary>
	/// コンテストTopのwindow。
	/// ver1.2時点ではなにもしない
	/// </summary>
	public class SimCompeTopWindow : SimWindowBase {

		/// <summary>
		/// Adds no behaviour beyond the base window.
		/// </summary>
		public SimCompeTopWindow() : base() { }
	}

}
