/*
 * Barrier aura extending MonsterAura, loading its loop, start and end effects by size suffix.
 * Incoming damage counts only while Check is true. A hunter attacker's ability result for the
 * barrier raises or lowers the rate and chooses between the two hit effects. Non-hunters add their
 * damage at the supplied rate.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterAuraBarrier : MonsterAura, IDamagableCondition
	{
		//--------------------------------------------
		public MonsterAuraBarrier( string size ) : base( Monster.ConditionFactor.AuraBarrier, false, "MON_SHIELD_AURA_LP_"+size )
		{
			auraName	=  DRAROTEC.SysTextData.GetText( "battle_monster_aura_barrier" );
			message		=  DRAROTEC.SysTextData.GetText( "battle_msg_monster_aura_barrier" );
			stPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_SHIELD_AURA_ST_"+size );
			edPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_SHIELD_AURA_ED_"+size );
		}

		//--------------------------------------------
		public void ApplyDamage( BattleMaster battleMaster, Battler battler, long damage, long rate )
		{
			if( Check )
			{
				Hunter hunter = battler.Cast<Hunter>();
				if ( hunter != null )
				{
					long totalRate = hunter.Ability.Affect( battleMaster, hunter, battleMaster.LeaderMonster, 37, 57, damage );
					rate += totalRate;
					CreateDamageEffect( battleMaster, hunter, totalRate );
				}

				// 制限ダメージ取得
				ApplyDamage( damage, rate );
			}
		}
	}
}
