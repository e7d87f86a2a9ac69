using DRAROTEC;
using UnityEngine;

namespace Simulation
{
	/// <summary>
	/// 一定時間経過まで待つ
	/// </summary>
	public class SimSeqWaitForSeconds : SysSequenceBase
	{
		public SimSeqWaitForSeconds( float waitTime )
			: base()
		{
			waitTime_ = waitTime;
		}

		/// <summary>
		/// 継続処理.
		/// </summary>
		protected override void cmdEntry()
		{
			// 経過時間が過ぎたら終了
			if (waitTime_ <= 0f) {
				Done (null);
				return;
			}

			// 経過時間を進める
			waitTime_ -= Time.unscaledDeltaTime;
		}


		/// <summary>
		/// パラメータ
		/// </summary>
		float waitTime_;
	}
}
