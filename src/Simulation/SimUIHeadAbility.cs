/*
 * Shows how a hunter's helmet ability fits the rest of the equipment: a weapon icon, a class and
 * family text with its title, and a fit frame with one label per gear part. Setup first resets
 * everything through InitObject and then fills the texts from the helmet's base and ability data.
 * Only when the ability's weapon1 equals the equipped weapon's type does it show the fit frame and
 * mark each matching part.
 */
namespace Simulation {
	using UnityEngine;
	using DRAROTEC;

	public class SimUIHeadAbility : MonoBehaviour
	{

		[SerializeField]
		private GameObject _fitObject;		//装備適合フレーム用
		
		[SerializeField]
		private UISprite _fitWeaponSprite;	//適合する装備の武器種用
		
		
		[SerializeField]
		private GameObject _noneFitObject;	//装備適合フレーム用
		
		/// <summary>
		/// Values index _fitPartsLabel as Head 0, Armor 1, Gauntlet 2 and Weapon 3, so that array
		/// needs at least four labels for Setup.
		/// </summary>
		enum GearType {
			Head,		//頭(ダミー用)
			Armor,		//体
			Gauntlet,	//腕
			Weapon,		//武器
			
			Num,
		}

		[SerializeField]
		private UILabel[]	_fitPartsLabel;	//ギアのどの部分が適合しているかフレームに表示

		[SerializeField]
		private UILabel		_classLabel;		//系統のテキスト表示用
		
		[SerializeField]
		private UILabel		_titleClassLabel;	//系統のタイトルテキスト表示用
		
		[SerializeField]
		private SimUIButton _abilityButton;
		

		/// <summary>
		/// 特性詳細ボタンの取得
		/// </summary>
		public SimUIButton abilityButton{ get{ return _abilityButton; } }
		
		/// <summary>
		/// Resets to the no-fit state, with the fit frame hidden, the non-fit frame shown and every
		/// part label hidden, so labels from a previous hunter do not linger.
		/// </summary>
		public void InitObject() {
			_fitObject.SetActive( false );		//装備適合フレーム用
			_noneFitObject.SetActive( true );	//装備適合フレーム用
			for( int i = 0; i < _fitPartsLabel.Length; i ++ ) {
				_fitPartsLabel[ i ].gameObject.SetActive( false );
			}
		}
		
		

		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup( SimJsonHunterData hunterData ) 
		{

			SimJsonGearBaseData headWearData = SimBaseDataUtil.GetBaseData( hunterData.helmet );	//頭装備によって反映させる数値を決める
			
			InitObject();
			
			_fitWeaponSprite.spriteName = SimIconUtil.GetEquipIconName( SimBaseDataUtil.GetAbilityBaseData(hunterData.helmet).weapon1 );	//装備している頭装備のweapon1で表示する武器アイコンを切り替え

			// With an empty awake array, the title and class text are shown unconditionally and
			// the method returns before the fit check, so the fit frame stays hidden.
			if( headWearData.awake.Length == 0 ) {
				_titleClassLabel.text = SysTextData.GetText("equip_fit_class");
				_classLabel.text = headWearData.classisText;
				return;
			}
			
			int classis1 = SimBaseDataUtil.GetAbilityBaseData(hunterData.helmet).classis1;
			int familia1 = SimBaseDataUtil.GetAbilityBaseData(hunterData.helmet).familia1;
			
			int classis2 = SimBaseDataUtil.GetAbilityBaseData(hunterData.helmet).classis2;
			int familia2 = SimBaseDataUtil.GetAbilityBaseData(hunterData.helmet).familia2;
			
			// Both labels are cleared so that an empty title below tells whether a class line was
			// written; with no class or family values, both stay empty.
			_classLabel.text = string.Empty;
			_titleClassLabel.text = string.Empty;
			
			if( classis1 != 0 || classis2 != 0 ) {
				_titleClassLabel.text = SysTextData.GetText("equip_fit_class");
				_classLabel.text = headWearData.classisText;
			}
			
			// For example, classis1 3 with familia2 5 gives the combined class and family title
			// and the class text, a newline, then the family text; family values alone give the
			// family title and the family text only.
			if( familia1 != 0 || familia2 != 0 ) {
				
				if( _titleClassLabel.text != string.Empty ) {
					_titleClassLabel.text = SysTextData.GetText("equip_fit_class_family");
					_classLabel.text += "\n" + headWearData.familiaText;
				}else{
					_titleClassLabel.text = SysTextData.GetText("equip_fit_family");
					_classLabel.text = headWearData.familiaText;
				}
				
			}
			
			// Only weapon1 is compared here. When it matches, the head label is shown, and each
			// other part is marked when any of the helmet's two class or two family values equals
			// that part's own.
			if( (SimBaseDataUtil.GetAbilityBaseData(hunterData.helmet).weapon1) == SimBaseDataUtil.GetBaseData(hunterData.weapon ).type ) 
			{
				_fitObject.SetActive( true );		//装備適合フレーム用
				_noneFitObject.SetActive( false );	//装備適合フレーム用
				
				_fitPartsLabel[ ((int)GearType.Head) ].gameObject.SetActive( true );
				
				if( classis1 == SimBaseDataUtil.GetBaseData(hunterData.armor).classis || 
					classis2 == SimBaseDataUtil.GetBaseData(hunterData.armor).classis || 
					familia1 == SimBaseDataUtil.GetBaseData(hunterData.armor).familia ||
					familia2 == SimBaseDataUtil.GetBaseData(hunterData.armor).familia )
				{
					// A part whose id equals the listed value is not marked, even when its class
					// or family matches.
					if( hunterData.armor.id != 1020000000 ) {
						_fitPartsLabel[ ((int)GearType.Armor) ].gameObject.SetActive( true );
					}
				}
				
				if( classis1 == SimBaseDataUtil.GetBaseData(hunterData.gauntlet).classis || 
					classis2 == SimBaseDataUtil.GetBaseData(hunterData.gauntlet).classis || 
					familia1 == SimBaseDataUtil.GetBaseData(hunterData.gauntlet).familia ||
					familia2 == SimBaseDataUtil.GetBaseData(hunterData.gauntlet).familia  )
				{
					if( hunterData.gauntlet.id != 1030000000 ) {
						_fitPartsLabel[ ((int)GearType.Gauntlet) ].gameObject.SetActive( true );
					}
				}
				
				if( classis1 == SimBaseDataUtil.GetBaseData(hunterData.weapon).classis || 
					classis2 == SimBaseDataUtil.GetBaseData(hunterData.weapon).classis || 
					familia1 == SimBaseDataUtil.GetBaseData(hunterData.weapon).familia ||
					familia2 == SimBaseDataUtil.GetBaseData(hunterData.weapon).familia )
				{
					if( hunterData.weapon.id != 1110000000 && hunterData.weapon.id != 1130000000 && hunterData.weapon.id != 1140000000 ) {
						_fitPartsLabel[ ((int)GearType.Weapon) ].gameObject.SetActive( true );
					}
				}
			}
		}
	}
	
}
