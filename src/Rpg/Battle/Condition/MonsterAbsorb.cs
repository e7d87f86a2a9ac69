/*
 * Once per second of frame time, deals Thunder damage of effectValue to the monster side and heals
 * every living hunter by the same amount. The one-second timer is cleared on activation and
 * whenever the condition is checked.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterAbsorb : MonsterBase
	{
		//--------------------------------------------
		private float	intervalTime	= 0.0f;

		//--------------------------------------------
		public MonsterAbsorb() : base( Monster.ConditionFactor.Absorb, true, "CONDITION_ABSORB" ) {}

		//--------------------------------------------
		protected override void OnUpdateCheckSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			if( Check )
			{
				UpdateParam( battleMaster, monster, info );
			}
		}
		
		//--------------------------------------------
		protected override void OnActivateSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			UpdateParam( battleMaster, monster, info );
		}

		//--------------------------------------------
		protected override bool OnActiveSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			intervalTime += Time.deltaTime;

			if ( intervalTime >= 1.0f )
			{
				battleMaster.JudgeMonsterDamage( null, DamageType.Thunder, info.effectValue );

				// Dead hunters are skipped, so only living ones receive the heal.
				foreach ( Hunter hunter in battleMaster.HunterList )
				{
					if ( ! hunter.Status.IsAlive )
					{
						continue;
					}

					battleMaster.JudgeHunterHeal( null, hunter, info.effectValue );
				}

				// The remainder past one second carries into the next tick, keeping the rate
				// steady across uneven frames.
				intervalTime -= 1.0f;
			}

			return false;
		}

		//--------------------------------------------
		private void UpdateParam( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			intervalTime = 0.0f;
		}
	}
}
