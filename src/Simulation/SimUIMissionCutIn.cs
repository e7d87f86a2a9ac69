using UnityEngine;

namespace Simulation {
	/// <summary>
	/// ミッションカットインクラス
	/// </summary>
	public class SimUIMissionCutIn : MonoBehaviour {
		//アニメーション
		[SerializeField]
		private Animation cutInAnimation_;
		/// <summary>
		/// カットインアニメーションプロパティ
		/// </summary>
		public Animation cutInAnimation {
			// The cut-in exposes its animation so callers play and poll it themselves.
			get { return cutInAnimation_; }
		}
	}
}
