/*
 * Sets the values, tint and visibility of a combo panel that shows the combo count and a gear
 * count over a maximum. It exposes two animations for callers to play, and the on-screen position
 * of a placeholder.
 */
using UnityEngine;

namespace Rpg
{
	
	/// <summary>
	/// RPG画面　インターフェース　コンボセット
	/// </summary>
	public class RpgIfComboSet : MonoBehaviour {		

		[SerializeField] private GameObject _goRoot;
		[SerializeField] private UISprite	_spriteCombo;
		[SerializeField] private UINumber	_numberCombo;
		[SerializeField] private GameObject _gearRoot;
		[SerializeField] private UISprite	_spriteGear;		
		[SerializeField] private UINumber	_gearNumerator;
		[SerializeField] private UINumber	_gearDenominator;
		[SerializeField] Animation 						_anime;
		[SerializeField] Animation 						_animeUp;
		[SerializeField] private Transform				_placeHolder;

		public int comboNum { set { _numberCombo.number = value; } }

		public int gearNum
		{ 
			set
			{	
				// Zero or below hides the whole gear group, and the numerator keeps its last value
				// until a positive count is set again.
				if(value > 0)
				{
					_gearRoot.SetActive (true);
					_gearNumerator.number = value; 
				}
				else
				{
					_gearRoot.SetActive (false);
				}
			}
		}

		public int maxGearNum { set { _gearDenominator.number = value; } }

		public Animation		anime{ get{ return _anime; } }
		public Animation		animeUp{ get{ return _animeUp; } }
		public bool				visible { set { _goRoot.SetActive (value); } }

		/// <summary>
		/// One colour tints the combo sprite and count as well as the gear sprite, numerator and
		/// denominator.
		/// </summary>
		public Color color {
			set
			{
				_spriteCombo.color = value; _numberCombo.color = value;
				_spriteGear.color = value; _gearNumerator.color = value;  _gearDenominator.color = value;
			}
		}

		/// <summary>
		/// Converts the placeholder's world position to screen pixels through the UI camera that
		/// renders this object's layer.
		/// </summary>
		public Vector3			ComboCountPos { get { 

				UICamera cam = UICamera.FindCameraForLayer(gameObject.layer);
				return cam.cachedCamera.WorldToScreenPoint (_placeHolder.position);
			} }
	}
}
