/*
 * Damage aura derived from MonsterAura, with its effect packs named by the size suffix.
 * ApplyDamage adds to the base damage pool only while Check is true. For a hunter attacker, the
 * ability result for this aura is added to the rate and selects the hit effect. Other battlers
 * pass the given rate straight through.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterAuraDamage : MonsterAura, IDamagableCondition
	{
		//--------------------------------------------
		public MonsterAuraDamage( string size ) : base( Monster.ConditionFactor.AuraDamage, false, "MON_DAMAGE_AURA_LP_"+size )
		{
			auraName	=  DRAROTEC.SysTextData.GetText( "battle_monster_aura_damage" );
			message		=  DRAROTEC.SysTextData.GetText( "battle_msg_monster_aura_damage" );
			stPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_DAMAGE_AURA_ST_"+size );
			edPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_DAMAGE_AURA_ED_"+size );
		}

		//--------------------------------------------
		public void ApplyDamage( BattleMaster battleMaster, Battler battler, long damage, long rate )
		{
			if( Check )
			{
				Hunter hunter = battler.Cast<Hunter>();
				if ( hunter != null )
				{
					long totalRate	= hunter.Ability.Affect( battleMaster, hunter, battleMaster.LeaderMonster, 37, 58, damage );
					rate += totalRate;
					CreateDamageEffect( battleMaster, hunter, totalRate );
				}

				// 制限ダメージ取得
				ApplyDamage( damage, rate );
			}
		}
	}
}
