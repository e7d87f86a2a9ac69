/*
 * Makes a damageable monster aura whose hits are scaled by the hitting hunter's ability, and whose
 * start and end both flag every hunter's action policy. The constructor fills the inherited aura
 * fields with size-keyed text and effect packs. The base class shows and hides the aura, and the
 * overrides here add the policy flag after that base work.
 */
using UnityEngine;
using DRAROTEC;
using Rpg.Battle.Data;


namespace Rpg.Battle.Condition
{
	// ============================================================
	/*!
		@brief	重力属性オーラ
	*/
	public class MonsterAuraGravity : MonsterAura, IDamagableCondition
	{
		// コンストラクタ
		public MonsterAuraGravity(string size)
				:  base(Monster.ConditionFactor.AuraGravity, false, "MON_GRAVITY_AURA_LP_" + size)
		{
			auraName = DRAROTEC.SysTextData.GetText("battle_monster_aura_gravity");
			message  = DRAROTEC.SysTextData.GetText("battle_msg_monster_aura_gravity");

			stPack = MonsterBaseData.Instance.GetEffectPack("MON_GRAVITY_AURA_ST_" + size);
			edPack = MonsterBaseData.Instance.GetEffectPack("MON_GRAVITY_AURA_ED_" + size);
		}

		/*!
			@brief	アプライダメージ処理
		*/
		public void ApplyDamage(BattleMaster battleMaster, Battler battler, long damage, long rate)
		{
			// Like the other damagable auras, hits are ignored until checking starts.
			if( !Check )
			{
				return;
			}

			// Cast gives null for a battler that is not a hunter, which skips the ability bonus
			// and passes the rate on unchanged.
			Hunter hunter = battler.Cast<Hunter>();

			//	ハンター能力補正
			if( hunter != null)
			{
				long damageRate = hunter.Ability.Affect(battleMaster, hunter, battleMaster.LeaderMonster,
									37, 155, damage);
				// rate is a local copy, so the bonus only reaches the inherited two-argument
				// ApplyDamage: a rate of 100 with a bonus of 20 sends 120.
				rate += damageRate;

				CreateDamageEffect(battleMaster, hunter, damageRate);
			}
			
			ApplyDamage(damage, rate);
		}

		protected override void OnActivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			base.OnActivateSelf (battleMaster, monster, info);

			// OR-ing keeps any other policy bits set, and dead hunters are flagged too because the
			// list is not filtered.
			foreach (Hunter hunter in battleMaster.HunterList)
			{
				hunter.Status.NowActionPolicy |= HunterStatus.ActionPolicy.UpdateSpeed;
			}
		}

		protected override void OnInactivateSelf(BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			base.OnInactivateSelf (battleMaster, monster, info);

			foreach (Hunter hunter in battleMaster.HunterList)
			{
				// The same flag is raised on the way out, so both the start and the end of the
				// aura reach every hunter.
				hunter.Status.NowActionPolicy |= HunterStatus.ActionPolicy.UpdateSpeed;
			}
		}
	}
}
