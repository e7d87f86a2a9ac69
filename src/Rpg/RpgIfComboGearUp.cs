/*
 * Sets the gear count, a shared tint, a bonus label and the visibility of a combo gear-up panel,
 * and hands its animation to callers to play.
 */
using UnityEngine;
using DRAROTEC;

namespace Rpg
{
	/// <summary>
	/// RPG画面　インターフェース　コンボからのギア
	/// </summary>
	public class RpgIfComboGearUp : MonoBehaviour {

		[SerializeField] private GameObject		_goRoot;
		[SerializeField] private UILabel		_dispComboBonus;
		[SerializeField] private UISprite		_backBoard;
		[SerializeField] private UISprite		_spriteGear;
		[SerializeField] UINumber 				_gearNum;
		[SerializeField] Animation 				_anime;


		public int gearNum { set { _gearNum.number = value; } }

		public Color color {
			set {
				_backBoard.color = value;
				_spriteGear.color = value;
				_gearNum.color = value;
			}
		}

		public int bonus {
			set {
				// The bonus is given in tenths: 25 gives iInt 2 and iPoint 5, shown as "2.5",
				// while 30 gives iPoint 0 and is shown as "3".
				int iInt = value / 10;
				int iPoint = value - (iInt * 10);

				if(iPoint > 0)
				{
					_dispComboBonus.text = string.Format ("{0}.{1}", iInt, iPoint);
				}
				else
				{
					_dispComboBonus.text = iInt.ToString ();
				}
			}
		}

		public Animation		anime{ get{ return _anime; } }
		public bool				visible { set { _goRoot.SetActive (value); } }


	}
}
