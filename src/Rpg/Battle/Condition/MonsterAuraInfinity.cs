/*
 * Makes a damageable monster aura with a size-keyed name, message and effect packs stored in the
 * inherited fields. A hit counts only while checking is on. A hunter's ability bonus is added to
 * the rate and shown as a damage effect before the inherited two-argument ApplyDamage runs.
 */
using UnityEngine;
using DRAROTEC;
using Rpg.Battle.Data;


namespace Rpg.Battle.Condition
{
	// ============================================================
	/*!
		@brief	不死属性オーラ
	*/
	public class MonsterAuraInfinity : MonsterAura, IDamagableCondition
	{
		// コンストラクタ
		public MonsterAuraInfinity(string size)
				:  base(Monster.ConditionFactor.AuraInfinity, false, "MON_INF_AURA_LP_" + size)
		{
			auraName = DRAROTEC.SysTextData.GetText("battle_monster_aura_infinity");
			message  = DRAROTEC.SysTextData.GetText("battle_msg_monster_aura_infinity");

			stPack = MonsterBaseData.Instance.GetEffectPack("MON_INF_AURA_ST_" + size);
			edPack = MonsterBaseData.Instance.GetEffectPack("MON_INF_AURA_ED_" + size);
		}

		/*!
			@brief	アプライダメージ処理
		*/
		public void ApplyDamage(BattleMaster battleMaster, Battler battler, long damage, long rate)
		{
			if( Check )
			{
				Hunter hunter = battler.Cast<Hunter>();

				//	ハンター能力補正
				if( hunter != null)
				{
					long damageRate = hunter.Ability.Affect(battleMaster, hunter, battleMaster.LeaderMonster,
										37, 104, damage);
					// rate is a local copy: 100 plus a bonus of 15 sends 115 on.
					rate += damageRate;

					CreateDamageEffect(battleMaster, hunter, damageRate);
				}
				
				ApplyDamage(damage, rate);
			}
		}
	}
}
