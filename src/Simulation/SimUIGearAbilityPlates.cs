/*
 * Fills and animates a panel of four gear ability plates and one ability effect indicator. Both
 * Setup overloads end in the hunter version, which fills the plates slot by slot and then hands
 * the whole hunter to the effect. MoveAnimation slides the panel in or out, and isMoveAnimation
 * reports whether that clip still runs.
 */
namespace Simulation {
	using UnityEngine;
	using DRAROTEC;

	public class SimUIGearAbilityPlates : MonoBehaviour
	{
		[SerializeField]
		private SimUIGearAbilityPlate[] _abilityPlates;
		[SerializeField]
		private Animation _moveAnimation;
		[SerializeField]
		private SimUIHeadAbilityEffect _abilityEffect;	//特性のマグネクリスタル完成の状態表示		
		


		/// <summary>
		/// 特性プレートの取得
		/// </summary>
		public SimUIGearAbilityPlate[] abilityPlates { get{ return _abilityPlates; } }
		
		/// <summary>
		/// 移動アニメーション
		/// </summary>
		public void MoveAnimation( bool isIn ) {
			if (isIn) {
				// The object is activated first so the in clip can play on a panel that was
				// hidden; the out branch leaves the object active.
				gameObject.SetActive( true );
				_moveAnimation.PlayForward("profile_in");
			}else{
				_moveAnimation.PlayForward("profile_out");
			}
		}
		
		/// <summary>
		/// アニメーション中か
		/// </summary>
		public bool isMoveAnimation() {
			
			if(_moveAnimation.isPlaying){return true;}
			return false;
		}
		
		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup( SimJsonPlayerData playerData )
		{
			Setup( playerData.hunter );
		}
		
		
		/// <summary>
		/// セットアップ
		/// </summary>
		public void Setup( SimJsonHunterData hunterData ) 
		{
			// Needs at least four plates; slots 0 to 3 hold helmet, armor, gauntlet and weapon in
			// that order.
			_abilityPlates[0].Setup( hunterData.helmet );
			_abilityPlates[1].Setup( hunterData.armor );
			_abilityPlates[2].Setup( hunterData.gauntlet );
			_abilityPlates[3].Setup( hunterData.weapon );
			
			_abilityEffect.Setup( hunterData );		//特性のマグネクリスタル完成の状態表示
		}
	}
}
