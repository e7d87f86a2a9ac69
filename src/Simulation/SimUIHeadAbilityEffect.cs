/*
 * Marks, per gear part, whether the hunter's equipment meets the helmet ability's conditions,
 * using paired match and mismatch labels. Setup resets to all mismatch with the weapon text, and
 * it stops there for one helmet id or on a weapon type mismatch. Otherwise it switches the
 * mismatch text to the family message, marks the helmet slot and then marks each other part whose
 * class or family matches.
 */
namespace Simulation {
	using UnityEngine;
	using DRAROTEC;

	public class SimUIHeadAbilityEffect : MonoBehaviour
	{
		/// <summary>
		/// Values index both label arrays as helmet 0, Armor 1, Gauntlet 2 and Weapon 3, so each
		/// array needs at least four entries.
		/// </summary>
		enum WeaponsType {
			helmet,		//頭(ダミー用)
			Armor,		//体
			Gauntlet,	//腕
			Weapon,		//武器
			
			Num,
		}
		
		[SerializeField]
		private UILabel[]	_matchLabel;		//特性条件一致表示
		
		[SerializeField]
		private UILabel[]	_mismatchLabel;	//特性条件不一致表示




		/// <summary>
		/// The default state has every mismatch label visible with the weapon mismatch text and
		/// every match label hidden.
		/// </summary>
		public void InitObject() {
			
			SetMismatchVisible( true  , SysTextData.GetText("equip_mismatch_weapon")    );	//特性条件不一致の表示初期値
			SetMatchVisible   ( false , SysTextData.GetText("equip_match_family")       );	//特性条件一致の表示初期値
		}
		

		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup( SimJsonHunterData hunterData ) 
		{
			InitObject();
			
			
			//頭装備によって反映させる数値を決める
			if( hunterData.helmet.id == 1010000000 ) {
				return;
			}
			
			int classis1 = SimBaseDataUtil.GetAbilityBaseData(hunterData.helmet).classis1;
			int familia1 = SimBaseDataUtil.GetAbilityBaseData(hunterData.helmet).familia1;
			
			int classis2 = SimBaseDataUtil.GetAbilityBaseData(hunterData.helmet).classis2;
			int familia2 = SimBaseDataUtil.GetAbilityBaseData(hunterData.helmet).familia2;
			
			int weapon1 = SimBaseDataUtil.GetAbilityBaseData(hunterData.helmet).weapon1;
			int weapon2 = SimBaseDataUtil.GetAbilityBaseData(hunterData.helmet).weapon2;
			
			// Either of the helmet ability's two weapon values may equal the weapon's type; on a
			// mismatch, the labels keep the weapon text and no slot is marked.
			if( weapon1 == SimBaseDataUtil.GetBaseData(hunterData.weapon ).type ||
				weapon2 == SimBaseDataUtil.GetBaseData(hunterData.weapon ).type ) {
				SetMismatchVisible( true  , SysTextData.GetText("equip_mismatch_family")    );	//武器は一致、系統が不一致
				SetMatchVisible   ( false , SysTextData.GetText("equip_match_family")       );
			}else{
				SetMismatchVisible( true  , SysTextData.GetText("equip_mismatch_weapon")    );	//武器が不一致
				SetMatchVisible   ( false , SysTextData.GetText("equip_match_family")       );
				return;
			}
			
			SetMatch( (int)WeaponsType.helmet );
			
			// A part matches when any of the helmet's two class or two family values equals its
			// own; the listed ids are skipped and keep the mismatch label.
			if( classis1 == SimBaseDataUtil.GetBaseData(hunterData.armor).classis || 
				classis2 == SimBaseDataUtil.GetBaseData(hunterData.armor).classis ||
				familia1 == SimBaseDataUtil.GetBaseData(hunterData.armor).familia ||
				familia2 == SimBaseDataUtil.GetBaseData(hunterData.armor).familia  ) {
				if( hunterData.armor.id != 1020000000 ) {
					SetMatch( (int)WeaponsType.Armor );
				}
			}
			
			if( classis1 == SimBaseDataUtil.GetBaseData(hunterData.gauntlet).classis || 
				classis2 == SimBaseDataUtil.GetBaseData(hunterData.gauntlet).classis ||
				familia1 == SimBaseDataUtil.GetBaseData(hunterData.gauntlet).familia ||
				familia2 == SimBaseDataUtil.GetBaseData(hunterData.gauntlet).familia  ) {
				if( hunterData.gauntlet.id != 1030000000 ) {
					SetMatch( (int)WeaponsType.Gauntlet );
				}
			}
			
			if( classis1 == SimBaseDataUtil.GetBaseData(hunterData.weapon).classis || 
				classis2 == SimBaseDataUtil.GetBaseData(hunterData.weapon).classis ||
				familia1 == SimBaseDataUtil.GetBaseData(hunterData.weapon).familia ||
				familia2 == SimBaseDataUtil.GetBaseData(hunterData.weapon).familia ) {
				if( hunterData.weapon.id != 1110000000 && hunterData.weapon.id != 1130000000 && hunterData.weapon.id != 1140000000 ) {
					SetMatch( (int)WeaponsType.Weapon );
				}
			}

		}
		
		/// <summary>
		/// 指定部位を特性条件一致の表示にする
		/// </summary>
		private void SetMatch( int index ) {
			// Turns one slot to match: its match label is shown with the match text and its
			// mismatch label is hidden, so the slot shows only one of the two.
			_matchLabel[ index ].gameObject.SetActive( true );
			_matchLabel[ index ].text = SysTextData.GetText("equip_match_family");
			_mismatchLabel[ index ].gameObject.SetActive( false );
		}
		
		/// <summary>
		/// 特性条件不一致のテキスト
		/// </summary>
		private void SetMismatchVisible( bool isVisible, string text ) {
			// Applies the visibility and text to every label in the array, putting all slots in
			// one state at once.
			foreach( UILabel label in _mismatchLabel ) {
				label.gameObject.SetActive( isVisible );
				label.text = text;
			}
		}

		/// <summary>
		/// 特性条件一致のテキスト
		/// </summary>
		private void SetMatchVisible( bool isVisible, string text ) {
			foreach( UILabel label in _matchLabel ) {
				label.gameObject.SetActive( isVisible );
				label.text = text;
			}
		}
	}
}
