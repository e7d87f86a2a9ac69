/*
 * Deals suffocation damage to a hunter once per second of frame time, and each tick is heavier
 * than the last by a fixed step. The tick timer and tick count are cleared on activation and
 * whenever the condition is checked, so a reapplied condition starts again from its base damage.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class HunterSuffocation : HunterBase
	{
		//--------------------------------------------
		private float	intervalTime	= 0.0f;
		private int		damageCount		= 0;

		//--------------------------------------------
		public HunterSuffocation() : base( Hunter.ConditionFactor.Suffocation, true, "CONDITION_SUFFOCATION" ) {}
		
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
			UpdateParam( battleMaster, hunter, info );
		}

		//--------------------------------------------
		protected override bool OnActiveSelf( BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info )
		{
			intervalTime += Time.deltaTime;

			if ( intervalTime >= 1.0f )
			{
				// Damage grows linearly with the tick count; e.g. effectValue 50 and optionValue
				// 10 give 50, 60 and 70 on the first three ticks.
				long damage		= info.effectValue + info.optionValue * damageCount;
				long damageMax	= hunter.Status.GetMaxLifeWithRate( damage, 100 );

				battleMaster.JudgeHunterDamage( null, hunter, DamageType.Normal, damageMax );

				// Subtracting instead of zeroing keeps the overshoot of a long frame, so ticks
				// stay on a one-second rhythm.
				intervalTime -= 1.0f;

				++damageCount;
			}

			return false;
		}
		
		//--------------------------------------------
		private void UpdateParam( BattleMaster battleMaster, Hunter hunter, ConditionSet<Hunter.ConditionFactor>.FactorInfo info )
		{
			intervalTime	= 0.0f;
			damageCount		= 0;
		}
	}
}
