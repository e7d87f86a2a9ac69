/*
 * Holds the Inspector-wired parts of the battle control UI and offers small setters that the
 * battle code calls to fill them. Every setter does nothing when its part is unassigned or an id
 * is out of range, so a prefab without some part still runs. The panic and auto flags keep their
 * own value and mirror it onto their root object.
 */
using UnityEngine;
using Rpg.Battle.Data;
using Rpg.Battle.Widget;

namespace Rpg.Battle
{
	/// <summary>
	/// バトルボタン：コントロールボタンと同じオブジェクトに付き、ギアバースト・モンスターバーストのアイコン、
	/// 武器アイコン、コンボ数、パニック・オート表示を受け持つ
	/// </summary>
	public class BattleButtons : MonoBehaviour
	{
		/// <summary>
		/// ギアバーストボタン（GearType順）
		/// </summary>
		[SerializeField]
		private GearBurstButton[] gearBurstButtons = new GearBurstButton[0];

		[SerializeField]
		private MonsterBurstButton monsterBurstButton = null;

		/// <summary>
		/// 武器アイコンとそのスプライト名（武器ID順）
		/// </summary>
		[SerializeField]
		private UISprite weaponIcon = null;

		[SerializeField]
		private string[] weaponIconNames = new string[0];

		[SerializeField]
		private RpgIfComboEffect comboEffect = null;

		[SerializeField]
		private GameObject panicRoot = null;

		[SerializeField]
		private GameObject autoRoot = null;

		/// <summary>
		/// パワーチャージゲージ（ハンマー）
		/// </summary>
		public PowerChargeGauge powerChargeGauge;

		private bool isPanicMode;
		private bool isAutoMode;

		/// <summary>
		/// パニック中（操作が乱れる）表示
		/// </summary>
		public bool IsPanicMode
		{
			get { return isPanicMode; }
			// The flag is stored even when panicRoot is unassigned, so the getter returns the last
			// value set rather than what is on screen.
			set { isPanicMode = value; if ( panicRoot != null ) panicRoot.SetActive( value ); }
		}

		/// <summary>
		/// オート中表示
		/// </summary>
		public bool IsAutoMode
		{
			get { return isAutoMode; }
			set { isAutoMode = value; if ( autoRoot != null ) autoRoot.SetActive( value ); }
		}

		public void SetupGBIcon( GearType gearType, int gearId, int rarity )
		{
			// The enum value is used as the array index, so gearBurstButtons must follow
			// GearType's numeric order; negative values and values past the array are ignored.
			int id = (int)gearType;
			if ( id >= 0 && id < gearBurstButtons.Length && gearBurstButtons[ id ] != null )
			{
				gearBurstButtons[ id ].Setup( gearId, rarity );
			}
		}

		public void SetupMBIcon( int monsterId )
		{
			if ( monsterBurstButton != null ) monsterBurstButton.Setup( monsterId );
		}

		public void SetupWeaponIcon( int weaponId )
		{
			// weaponId indexes weaponIconNames directly; an unknown id leaves the previous sprite
			// in place.
			if ( weaponIcon != null && weaponId >= 0 && weaponId < weaponIconNames.Length )
			{
				weaponIcon.spriteName = weaponIconNames[ weaponId ];
			}
		}

		/// <summary>
		/// 入力コンボ数の表示
		/// </summary>
		public void ShowComboEffect( int comboCount )
		{
			if ( comboEffect != null ) comboEffect.number = comboCount;
		}
	}
}
