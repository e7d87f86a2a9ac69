/*
 * Holds four gear burst plates and slides them in or out as a group. Both Setup overloads end in
 * the hunter version, which gives slots 0 to 3 the helmet, armor, gauntlet and weapon.
 * MoveAnimation activates the panel before the in clip, and isMoveAnimation reports whether the
 * clip still plays.
 */
namespace Simulation {
	using UnityEngine;
	using DRAROTEC;

	public class SimUIGearBurstPlates : MonoBehaviour
	{
		[SerializeField]
		private SimUIGearBurstPlate[] _gearPlates;
		[SerializeField]
		private Animation _moveAnimation;
		
		
		/// <summary>
		/// ギアプレートの取得
		/// </summary>
		public SimUIGearBurstPlate[] gearPlates { get{ return _gearPlates; } }
		
		/// <summary>
		/// 移動アニメーション
		/// </summary>
		public void MoveAnimation( bool isIn ) {
			if (isIn) {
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
			// Needs at least four plates; a null gear leaves its plate unchanged because the
			// plate's Setup returns early.
			_gearPlates[0].Setup( hunterData.helmet );
			_gearPlates[1].Setup( hunterData.armor );
			_gearPlates[2].Setup( hunterData.gauntlet );
			_gearPlates[3].Setup( hunterData.weapon );
		}
	}
}
