/*
 * Drives a repeating wind blast on a hunter, tied to the leader monster's wind aura. A countdown
 * starts from optionValue. When it falls below the shared aura sign time, the leader receives one
 * AuraWind message, sent only for the local player's own hunter. When it falls below zero, the
 * countdown restarts and the hunter is blown away unless invincible or holding AntiWind.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class HunterWind : HunterBase
	{
		//--------------------------------------------
		private float	intervalTime	= 0.0f;
		private bool	isShowSign		= false;

		//--------------------------------------------
		public HunterWind() : base( Hunter.ConditionFactor.Wind, true, "CONDITION_WIND" ) {}

		//--------------------------------------------
		protected override void OnUpdateCheckSelf( BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info )
		{
			if( Check )
			{
				UpdateParam( battleMaster, hunter, info );
			}
		}
		
		//--------------------------------------------
		protected override void OnActivateSelf( BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info )
		{
			// Effect time is zeroed on activation; how long the condition lasts follows the
			// leader's aura, as the return value below shows.
			info.effectTime = 0.0f;
			UpdateParam( battleMaster, hunter, info );
		}

		//--------------------------------------------
		protected override bool OnActiveSelf( BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info )
		{
			Monster target = battleMaster.LeaderMonster;

			intervalTime -= Time.deltaTime;
			// isShowSign limits the warning to once per cycle; e.g. optionValue 10 and
			// auraSignTime 2 warn after about 8 seconds and blow at 10.
			if( ! isShowSign && intervalTime < Rpg.Battle.Data.BattleRules.Instance.auraSignTime )
			{
				isShowSign = true;
				if ( target != null && hunter.Status.IsMyOwn )
				{
					target.Condition.SendMessage( Monster.ConditionFactor.AuraWind, battleMaster, target, 0, 0, null );
				}
			}


			if ( intervalTime < 0.0f )
			{
				UpdateParam( battleMaster, hunter, info );
				if ( ! hunter.IsInvincible &&
					 ! hunter.Condition.Check(Hunter.ConditionFactor.AntiWind) )
				{
					hunter.SetState( battleMaster, "OnWind" );
					// Being blown away also strips every buff, enchant and multi-buff from the
					// hunter.
					hunter.BuffStatus.ClearAll();
					hunter.Enchant.ClearAll();
					hunter.MultiBuff.ClearAll();
				}
			}

			// The result follows the leader monster: true only while it exists, is alive and still
			// holds AuraWind.
			return ( target != null && target.Status.IsAlive && target.Condition.Check( Monster.ConditionFactor.AuraWind ) );
		}

		//--------------------------------------------
		private void UpdateParam( BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info )
		{
			intervalTime	= info.optionValue;
			isShowSign		= false;
		}
	}
}
