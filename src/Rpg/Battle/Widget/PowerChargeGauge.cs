/*
 * Exposes a main and a sub gauge that are set to the same value, plus switches for showing the sub
 * gauge and a max-effect root. Each accessor treats a missing reference as off or 0.
 */
using UnityEngine;

namespace Rpg.Battle.Widget
{
	public class PowerChargeGauge : MonoBehaviour
	{
		[SerializeField]
		private RpgIfGauge gauge = null;
		[SerializeField]
		private RpgIfGauge subGauge = null;
		[SerializeField]
		private GameObject maxRoot = null;

		/// <summary>
		/// 最小値時のエフェクト内容の表示を切替
		/// </summary>
		public bool IsMin
		{
			// Turns the whole sub gauge object on or off, so hiding it also hides its amount.
			get { return subGauge != null ? subGauge.gameObject.activeSelf : false; }
			set { if (subGauge != null) { subGauge.gameObject.SetActive(value); } }
		}

		/// <summary>
		/// 最大値時のエフェクト内容の表示を切替
		/// </summary>
		public bool IsMax
		{
			get { return maxRoot != null ? maxRoot.activeSelf : false; }
			set { if (maxRoot != null) { maxRoot.SetActive(value); } }
		}

		/// <summary>
		/// ゲージ値を変更する
		/// </summary>
		public float Value
		{
			get { return gauge != null ? gauge.amount : 0; }
			set
			{
				if (gauge != null)
				{
					gauge.amount = value;
				}
				if (subGauge != null)
				{
					subGauge.amount = value;
				}
			}
		}
	}
}
