/*
 * Implements a hunter's stun. Activation puts the hunter into the "OnStun" state and shows the tap
 * indicator if the hunter is the local player's own. Deactivation hides the indicator again. Each
 * frame the remaining stun time drops by the elapsed time. Each tap on the indicator takes a
 * further slice off it, sized when the condition is checked. Own hunters end the stun by queuing a
 * clear command once the time runs out.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class HunterStun : HunterBase
	{
		//--------------------------------------------
		private float	deltaTime		= 0.0f;

		//--------------------------------------------
		public HunterStun() : base( Hunter.ConditionFactor.Stun, true, "CONDITION_STUN" ) {}
		
		//--------------------------------------------
		protected override void OnUpdateCheckSelf( BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info )
		{
			if( Check )
			{
				// Each tap removes effectValue percent of the stun length at this point; e.g.
				// effectValue 25 and effectTime 4.0 give 0.01 × 25 × 4.0 = 1.0 second per tap.
				this.deltaTime = 0.01f * info.effectValue * info.effectTime;
			}
		}

		//--------------------------------------------
		protected override void OnInactivateSelf( BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info )
		{
			//パーティメンバーだった場合の UI制御
			if ( hunter.Status.IsMyOwn )
			{
				//インジケートをけす
				RpgUIManager.tapIndicator.IsShow = false;
			}
		}

		//--------------------------------------------
		protected override void OnActivateSelf( BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info )
		{
			//パーティメンバーだった場合の UI制御
			if ( hunter.Status.IsMyOwn )
			{
				//インジケートの点滅処理
				RpgUIManager.tapIndicator.IsShow = true;
			}

			hunter.SetState( battleMaster, "OnStun" );
		}

		//--------------------------------------------
		protected override bool OnActive( BattleMaster battleMaster, Battler battler, object param )
		{
			//タップインジケーターセット
			Rpg.Battle.Widget.TapIndicator tapIndicator = RpgUIManager.tapIndicator;

			ConditionSet<Hunter.ConditionFactor>.FactorInfo info = (ConditionSet<Hunter.ConditionFactor>.FactorInfo)(param);
			Hunter hunter = battler.Cast<Hunter>();

			//麻痺時間の更新
			info.effectTime -= Time.deltaTime;

			//プレイヤー以外は通常ルートへ
			if ( ! hunter.Status.IsPlayer )
			{
				// Non-player hunters skip tap handling and stay active only while time remains.
				return info.effectTime > 0.0f;
			}
			
			//パーティメンバーだった場合
			if ( hunter.Status.IsMyOwn )
			{
				//タップポイント管理
				if( tapIndicator.IsTapped )
				{
					//タップフラグを戻しておく
					tapIndicator.IsTapped = false;
					
					//麻痺タイムを引く
					info.effectTime -= deltaTime;
				}

				//麻痺時間が終了した場合
				if ( info.effectTime <= 0.0f )
				{
					// The own hunter's stun is ended through the battle command queue, while this
					// method itself keeps returning true.
					Rpg.Battle.Command.HunterClearCondition clearCommand = battleMaster.Enqueue<Rpg.Battle.Command.HunterClearCondition>();
					clearCommand.AffecterId	= -1;
					clearCommand.TargetId	= hunter.Id;
					clearCommand.Factor		= Hunter.ConditionFactor.Stun;
				}
			}

			return true;
		}
	}
}
