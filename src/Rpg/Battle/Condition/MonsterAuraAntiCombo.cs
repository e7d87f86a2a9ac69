/*
 * Anti-combo aura built on MonsterAura, with effect packs chosen by the size suffix. Hits reach
 * the shared damage pool through ApplyDamage, and only while Check holds. When the attacker is a
 * hunter, its ability result for this aura is added to the rate and decides which hit effect
 * plays. Non-hunter battlers add damage at the given rate unchanged.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterAuraAntiCombo : MonsterAura, IDamagableCondition
	{
		//--------------------------------------------
		public MonsterAuraAntiCombo( string size ) : base( Monster.ConditionFactor.AuraAntiCombo, false, "MON_ANTI_COMBO_AURA_LP_"+size )
		{
			auraName	=  DRAROTEC.SysTextData.GetText( "battle_monster_aura_anti_combo" );
			message		=  DRAROTEC.SysTextData.GetText( "battle_msg_monster_aura_anti_combo" );
			stPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_ANTI_COMBO_AURA_ST_"+size );
			edPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_ANTI_COMBO_AURA_ED_"+size );
		}

		//--------------------------------------------
		public void ApplyDamage( BattleMaster battleMaster, Battler battler, long damage, long rate )
		{
			if( Check )
			{
				Hunter hunter = battler.Cast<Hunter>();
				if ( hunter != null )
				{
					long	totalRate	= hunter.Ability.Affect( battleMaster, hunter, battleMaster.LeaderMonster, 37, 61, damage );
					rate += totalRate;
					CreateDamageEffect( battleMaster, hunter, totalRate );
				}

				// 制限ダメージ取得
				ApplyDamage( damage, rate );
			}
		}
	}
}
