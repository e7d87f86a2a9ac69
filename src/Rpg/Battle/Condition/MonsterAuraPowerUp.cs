/*
 * Makes a damageable monster aura whose name, message and effect packs are keyed by size and held
 * in inherited fields. Hits are taken only while checking is on. A hunter's ability bonus is added
 * to the rate and shown as a damage effect, and the inherited two-argument ApplyDamage then
 * applies the hit.
 */
using UnityEngine;
using DRAROTEC;
using Rpg.Battle.Data;


namespace Rpg.Battle.Condition
{
	// ============================================================
	/*!
		@brief	攻撃力強化オーラ
	*/
	public class MonsterAuraPowerUp : MonsterAura, IDamagableCondition
	{
		// コンストラクタ
		public MonsterAuraPowerUp(string size)
				:  base(Monster.ConditionFactor.AuraPowerUp, false, "MON_POWER_UP_AURA_LP_" + size)
		{
			auraName = DRAROTEC.SysTextData.GetText("battle_monster_aura_power_up");
			message  = DRAROTEC.SysTextData.GetText("battle_msg_monster_aura_power_up");

			stPack = MonsterBaseData.Instance.GetEffectPack("MON_POWER_UP_AURA_ST_" + size);
			edPack = MonsterBaseData.Instance.GetEffectPack("MON_POWER_UP_AURA_ED_" + size);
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
										37, 60, damage);
					// rate is a local copy: 100 plus a bonus of 25 passes 125 on, and the caller's
					// value is untouched.
					rate += damageRate;

					CreateDamageEffect(battleMaster, hunter, damageRate);
				}
				
				ApplyDamage(damage, rate);
			}
		}
	}
}
