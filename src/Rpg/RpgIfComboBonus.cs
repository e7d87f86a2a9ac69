/*
 * Shows a combo damage bonus given in tenths on a label, with a root that can be shown or hidden
 * and an animation exposed for RpgComboCtrl.
 */
using UnityEngine;

namespace Rpg
{
	public class RpgIfComboBonus : MonoBehaviour
	{
		[SerializeField]
		GameObject _goRoot;
		[SerializeField]
		UILabel _dispComboBonus;	//!< ダメージ倍率
		[SerializeField]
		UnityEngine.Animation _anime;

		public int bonus
		{
			set
			{
				// The value is in tenths, so 15 shows as "1.5", while 20 shows as "2" because a
				// zero decimal is left off.
				int bonusIntegerPart = value / 10;
				int bonusDecimalPart = value - bonusIntegerPart * 10;

				this._dispComboBonus.text = bonusDecimalPart > 0
					? string.Format("{0}.{1}", bonusIntegerPart, bonusDecimalPart)
					: bonusIntegerPart.ToString();
			}
		}
		public UnityEngine.Animation anime { get { return _anime; } }
		public bool visible { set { _goRoot.SetActive( value ); } }
	}
}
