/*
 * Runs a healing monster aura that takes hunter damage and also restores the monster's life on a
 * fixed interval. Activation shows the aura, plays the start pack, prints the message with the
 * interval and zeroes the timer. Each active update, only when the base update returns true, adds
 * the frame time and heals once the interval is reached. Damage follows the same hunter-bonus path
 * as the other damageable auras.
 */
using UnityEngine;
using DRAROTEC;
using Rpg.Battle.Data;


namespace Rpg.Battle.Condition
{
	// ============================================================
	/*!
		@brief	モンスター回復オーラ
	*/
	public class MonsterAuraHeal : MonsterAura, IDamagableCondition
	{
		/// <summary>
		/// Seconds gathered toward the next heal; reset to 0 on each activation so a new aura
		/// starts a full interval.
		/// </summary>
		float intervalTime;

		// コンストラクタ
		public MonsterAuraHeal(string size)
				:  base(Monster.ConditionFactor.AuraHeal, false, "MON_HEAL_AURA_LP_" + size)
		{
			auraName = DRAROTEC.SysTextData.GetText("battle_monster_aura_heal");
			message  = DRAROTEC.SysTextData.GetText("battle_msg_monster_aura_heal");

			stPack = MonsterBaseData.Instance.GetEffectPack("MON_HEAL_AURA_ST_" + size);
			edPack = MonsterBaseData.Instance.GetEffectPack("MON_HEAL_AURA_ED_" + size);
		}

		/*!
			@brief	アプライダメージ処理
		*/
		public void ApplyDamage(BattleMaster battleMaster, Battler battler, long damage, long rate)
		{
			if( Check )
			{
				// A non-hunter battler casts to null and keeps its rate as passed in.
				Hunter hunter = battler.Cast<Hunter>();

				//	ハンター能力補正
				if( hunter != null)
				{
					long damageRate = hunter.Ability.Affect(battleMaster, hunter, battleMaster.LeaderMonster,
										37, 59, damage);
					rate += damageRate;

					CreateDamageEffect(battleMaster, hunter, damageRate);
				}
				
				ApplyDamage(damage, rate);
			}
		}

		/*!
			@brief	状態固有の状態に入った時の処理
		*/
		protected override void OnActivateSelf(
				BattleMaster battleMaster, Monster monster,
				ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			//	モンスター表示処理
			monster.View.ShowAura(true, true);
			monster.CreateEffect( battleMaster, stPack );

            //	表示用文字列設定
            monster.View.AuraName      = auraName;
			// The interval is cast to int for display, so 2.5 seconds shows as 2.
			monster.View.DispAuraStatus( string.Format(message, info.effectValue, (int)BattleRules.Instance.intervalAuraHeal) );

            intervalTime = 0.0f;
		}

		/*!
			@brief	状態固有メイン処理
		*/
		protected override bool OnActiveSelf(
				BattleMaster battleMaster, Monster monster,
				ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			if( base.OnActiveSelf(battleMaster, monster, info) )
			{
				float delta = BattleRules.Instance.intervalAuraHeal;
                
				intervalTime += Time.deltaTime;
				if( intervalTime >= delta )
				{
                    //	回復量を計算する
                    long heal = ( monster.Status.GetMaxLifeWithRate(info.effectValue, 100) );
					
					battleMaster.JudgeMonsterHeal(
									monster,
									heal);

                    // Subtracting the interval instead of zeroing carries the overshoot: with an
                    // interval of 3 and a total of 3.2, the timer keeps 0.2 toward the next heal.
                    // At most one heal happens per update.
                    intervalTime -= delta;
				}

				return true;
			}

			return false;
		}
	}
}
