namespace Simulation {
	/// <summary>
	/// シミュレーション用UIチュートリアルエリア.
	/// </summary>
	public class SimUITutorialArea : UnityEngine.MonoBehaviour {
		/// <summary>
		/// The area sprite is assigned in the inspector and is only exposed read-only.
		/// </summary>
		[UnityEngine.SerializeField]
		private UISprite _areaSprite = null;
		/// <summary>
		/// エリア画像.
		/// </summary>
		public UISprite areaSprite{ get{ return _areaSprite; } }
	}
}
