/*
 * Reads and writes the fill ratio of one sprite, used as an enemy HP bar.
 */
using UnityEngine;

namespace Rpg
{
	/// <summary>
	/// RPG画面　インターフェース　敵のＨＰバー
	/// </summary>
	public class RpgIfGauge : MonoBehaviour {
		[SerializeField] private UISprite		_sprGauge;

		public float			amount
		{
			get
			{
				return _sprGauge.fillAmount;
			}
			set
			{
				_sprGauge.fillAmount = value;
			}
		}


	}
}
