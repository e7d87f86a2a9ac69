/*
 * Draws the helmet ability's level lines and per-part markers for a hunter. Setup starts from
 * InitObject's level 1 state and returns early for one helmet id, or when neither ability weapon
 * value equals the weapon's type. Otherwise it adds the level 2 and 3 lines and sets markers for
 * armor, gauntlet and weapon by class or family match, with a weapon note shown when the weapon
 * does not match.
 */
namespace Simulation {
	using UnityEngine;

	public class SimUILeaderAbilityLine : MonoBehaviour
	{
		/// <summary>
		/// Values 0 to 2 index _typeMarkar, and Num bounds the loop in InitObject, so that array
		/// needs at least three entries; Setup uses the same indexes as literals.
		/// </summary>
		enum WeaponsType {
			Armor,		//体
			Gauntlet,	//腕
			Weapon,		//武器
			
			Num,
		}
		
		[SerializeField]
		private GameObject		_level1Lines;		//頭装備の特性系統レベル毎の表示
		
		[SerializeField]
		private GameObject		_level2Lines;		//頭装備の特性系統レベル毎の表示
		
		[SerializeField]
		private GameObject		_level3Lines;		//頭装備の特性系統レベル毎の表示
		
		[SerializeField]
		private GameObject[]	_typeMarkar;		//頭装備の系統がすでについている場合の表示
		
		[SerializeField]
		private GameObject		_weaponMarkar;		//武器装備の武器種類説明
		
		

		/// <summary>
		/// Resets to level 1 lines only, with all three markers and the weapon note hidden; this is
		/// the state kept on either early return.
		/// </summary>
		public void InitObject() {

			_level1Lines.gameObject.SetActive( true  );	//系統レベル1ならデフォルトで表示　すべてNONE装着ならこれ
			_level2Lines.gameObject.SetActive( false );	//系統レベル2ならデフォルトで表示
			_level3Lines.gameObject.SetActive( false );	//系統レベル3ならデフォルトで表示
			
			for( int i=0; i < (int)WeaponsType.Num; i ++ ){
				_typeMarkar[ i ].gameObject.SetActive( false );	//NONEを装着しているならこのマークは表示しない
			}
			
			_weaponMarkar.gameObject.SetActive( false );		//武器装備の武器種類説明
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
			
			
			//レベル2と3は武器が適合している場合のみ表示
			if( weapon1 == SimBaseDataUtil.GetBaseData(hunterData.weapon ).type ||
				weapon2 == SimBaseDataUtil.GetBaseData(hunterData.weapon ).type ) {
				_level2Lines.gameObject.SetActive( true );		//特性はレベル2（クリスタル)なので表示を増やすところから
				_level3Lines.gameObject.SetActive( true );		//特性はレベル3（マグネクリスタル）なので表示を増やすところから
			}else{
				_level2Lines.gameObject.SetActive( false );		//特性はレベル1（オパール）なので変更なし
				_level3Lines.gameObject.SetActive( false );		//特性はレベル1（オパール）なので変更なし
				return;
			}
			
			
			// Marker 0 is shown when any of the helmet's two class or two family values equals the
			// armor's, and hidden otherwise.
			if( classis1 == SimBaseDataUtil.GetBaseData(hunterData.armor).classis || 
				classis2 == SimBaseDataUtil.GetBaseData(hunterData.armor).classis ||
				familia1 == SimBaseDataUtil.GetBaseData(hunterData.armor).familia ||
				familia2 == SimBaseDataUtil.GetBaseData(hunterData.armor).familia  ) {
					_typeMarkar[ 0 ].gameObject.SetActive( true );	//マークをだす
			}else{
					_typeMarkar[ 0 ].gameObject.SetActive( false );	//マークをださない
			}
			
			if( classis1 == SimBaseDataUtil.GetBaseData(hunterData.gauntlet).classis || 
				classis2 == SimBaseDataUtil.GetBaseData(hunterData.gauntlet).classis ||
				familia1 == SimBaseDataUtil.GetBaseData(hunterData.gauntlet).familia ||
				familia2 == SimBaseDataUtil.GetBaseData(hunterData.gauntlet).familia  ) {
					_typeMarkar[ 1 ].gameObject.SetActive( true );	//マークをだす
			}else{
					_typeMarkar[ 1 ].gameObject.SetActive( false );	//マークをださない
			}
			// The weapon note is the inverse of the weapon marker, so exactly one of the two is
			// shown after this step.
			if( classis1 == SimBaseDataUtil.GetBaseData(hunterData.weapon ).classis || 
				classis2 == SimBaseDataUtil.GetBaseData(hunterData.weapon ).classis ||
				familia1 == SimBaseDataUtil.GetBaseData(hunterData.weapon ).familia ||
				familia2 == SimBaseDataUtil.GetBaseData(hunterData.weapon ).familia ) {
					_typeMarkar[ 2 ].gameObject.SetActive( true );	//マークをだす
					_weaponMarkar.gameObject.SetActive( false );	//武器装備の武器種類説明マークを出さない
			}else{
					_typeMarkar[ 2 ].gameObject.SetActive( false );	//マークをださない
					_weaponMarkar.gameObject.SetActive( true );		//武器装備の武器種類説明マークを出す
			}
		}
	}
	
}
