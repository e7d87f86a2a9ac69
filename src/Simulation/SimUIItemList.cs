/*
 * Holds the buttons and labels of a fixed item list and fills them. Setup writes the box usage
 * from the home user parameters and fixed count texts. SetupStaminaIcon and SetupLicenseIcon swap
 * each icon by whether the player holds that item. The buttons are exposed through read-only
 * properties so the owner can wire them up.
 */
using UnityEngine;

namespace Simulation
{
	public class SimUIItemList : MonoBehaviour
	{
		#region Serialize

		[SerializeField]
		private SimUIButton _staminaButton;

		[SerializeField]
		private UILabel _staminaLabel;

		[SerializeField]
		private SimUIButton _licenseButton;

		[SerializeField]
		private UILabel _licenseLabel;

		[SerializeField]
		private SimUIButton _boxButton;

		[SerializeField]
		private UILabel _boxLabel;

		[SerializeField]
		private UILabel _boxNumLabel;

		[SerializeField]
		private UISprite _staminaSprite;

		[SerializeField]
		private UISprite _licenseSprite;

		[SerializeField]
		private SimUIButton _orbRemoveButton;

		[SerializeField]
		private UILabel _orbRemoveLabel;

		#endregion // Serialize


		#region Public

		public SimUIButton staminaButton
		{
			get { return _staminaButton; }
		}

		public SimUIButton licenseButton
		{
			get { return _licenseButton; }
		}

		public SimUIButton boxButton
		{
			get { return _boxButton; }
		}

		public SimUIButton orbRemoveButton
		{
			get { return _orbRemoveButton; }
		}

		/// <summary>
		/// 初期設定
		/// </summary>
		public void Setup()
		{
			// ボックス枠設定
			_boxNumLabel.text = SimParamManager.jsonHome.userParam.gear.ToString() + "/" + SimParamManager.jsonHome.userParam.gearMax.ToString();
			// 個数の設定
			_staminaLabel.text = "× 1";
			_licenseLabel.text = "× 1";
			_boxLabel.text = "× 1";
			// Orb removal shows a count of 15 with no space after the sign, unlike the three
			// labels above.
			_orbRemoveLabel.text = "×15";
		}

		/// <summary>
		/// スタミナアイテムのアイコン画像を切り替え
		/// </summary>
		/// <param name="isHave"> true:スタミナアイテムを持っている/false:スタミナアイテムを１つも持っていない </param>
		public void SetupStaminaIcon(bool isHave)
		{
			if( isHave )
			{
				_staminaSprite.spriteName = "item_icon_stamina";
			}else
			{
				// Without stamina items the icon falls back to the rainbow gear, the same fallback
				// SetupLicenseIcon uses.
				_staminaSprite.spriteName = "item_icon_gear_rainbow";
			}
		}

		/// <summary>
		/// ライセンスパックのアイコン画像を切り替え
		/// </summary>
		/// <param name="isHave"> true:ライセンスパックを持っている/false:ライセンスパックを１つも持っていない </param>
		public void SetupLicenseIcon(bool isHave)
		{
			if( isHave )
			{
				_licenseSprite.spriteName = "item_icon_permit";
			}else
			{
				_licenseSprite.spriteName = "item_icon_gear_rainbow";
			}
		}
			
		#endregion // Public
	}
}
