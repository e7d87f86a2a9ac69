/*
 * Runs a timed monster aura that keeps putting the Wind condition on living hunters. Activation
 * shows the aura, plays the start pack and prints the message, and deactivation hides it and plays
 * the end pack. On each active update, hunters who are dead, hold the matching ability or are
 * already in Wind are skipped, and the rest receive Wind through the affect dispatcher with the
 * aura's values. The gauge is then drawn from the reciprocal kept at check start. Any message only
 * plays the SG pack on a living monster.
 */
using UnityEngine;
using Rpg.Battle.Data;


namespace Rpg.Battle.Condition
{
	// ============================================================
	/*!
		@brief	風属性オーラ
	*/
	public class MonsterAuraWind : MonsterBase
	{
		private string		auraName;
		private string		message;
		private EffectPack	stPack;
		private EffectPack	edPack;
		private EffectPack	sgPack;

		/// <summary>
		/// Reciprocal of effectTime from check start. An effectTime of 16 gives 0.0625, and a later
		/// effectTime of 8 draws 0.5. A zero time keeps 0.
		/// </summary>
		protected float	timeRecp = 0f;

		// コンストラクタ
		public MonsterAuraWind(string size)
				:  base(Monster.ConditionFactor.AuraWind, false, "MON_WIND_AURA_LP_" + size)
		{
			auraName = DRAROTEC.SysTextData.GetText("battle_monster_aura_wind");
			message  = DRAROTEC.SysTextData.GetText("battle_msg_monster_aura_wind");

			stPack = MonsterBaseData.Instance.GetEffectPack("MON_WIND_AURA_ST_" + size);
			edPack = MonsterBaseData.Instance.GetEffectPack("MON_WIND_AURA_ED_" + size);
			sgPack = MonsterBaseData.Instance.GetEffectPack("MON_WIND_AURA_SG_" + size);
		}

		/*!
			@brief プレイヤーからメッセージに対する処理
		*/
		protected override void OnReceiveMessage(BattleMaster battleMaster, Battler battler,
									int message, int param, object option)
		{
			// Casts up to long and reuses the long handler, so both message paths act alike; the
			// message and value arguments go unread.
			OnReceiveMessage4LongValue(battleMaster, battler, (long)message, (long)param, option);
		}

		protected override void OnReceiveMessage4LongValue (BattleMaster battleMaster, Battler battler,
															long message, long value, object option)
		{
			// Non-monster or dead battlers get no effect from a message.
			Monster monster = battler.Cast<Monster>();

			if( monster != null && monster.Status.IsAlive )
			{
				monster.CreateEffect( battleMaster, sgPack );
			}
		}

		/*!
			@brief	状態固有の監視処理
					チェックがtrueになったら、１回だけ呼ばれる
		*/
		protected override void OnUpdateCheckSelf(
				BattleMaster battleMaster, Monster monster,
				ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			//	チェック開始時に発動時間の逆数を求めておく
			if( Check )
				timeRecp = (info.effectTime != 0.0f) ? ( 1.0f / info.effectTime ) : 0.0f;
		}

		
		/*!
			@brief	状態固有の状態解除時の処理
		*/
		protected override void OnInactivateSelf(
				BattleMaster battleMaster, Monster monster,
				ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			//	モンスター表示処理
			monster.View.ShowAura(false, false);
			monster.CreateEffect( battleMaster, edPack );

		}

		/*!
			@brief	状態固有の状態に入った時の処理
		*/
		protected override void OnActivateSelf(
				BattleMaster battleMaster, Monster monster,
				ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			//	モンスター表示処理
			monster.View.ShowAura(true, false);
			monster.CreateEffect( battleMaster, stPack );

			//	表示用文字列設定
			monster.View.AuraName		= auraName;
			monster.View.DispAuraStatus( string.Format(message, info.effectValue, info.optionValue) );
		}



		/*!
			@brief	状態固有メイン処理
		*/
		protected override bool OnActiveSelf(
				BattleMaster battleMaster, Monster monster,
				ConditionSet<Monster.ConditionFactor>.FactorInfo info)
		{
			//	風状態
			foreach (Hunter hunter in battleMaster.HunterList)
			{
				if( !hunter.Status.IsAlive )
				{
					continue;
				}

				if( hunter.Ability.HasAbility(battleMaster, hunter, monster, 34, 185) )
				{
					continue;
				}

				//	風状態
				if( hunter.Condition.Check(Hunter.ConditionFactor.Wind) )
				{
					// Hunters already in Wind are passed over, so the condition is not stacked
					// again on every update.
					continue;
				}

				// The hunter condition takes the aura's effectValue, optionValue and effectTime
				// unchanged.
				AffectDispatcher.AffectHunterCondition(
					battleMaster, monster, hunter,
					Hunter.ConditionFactor.Wind, 0, 0, info.effectValue, info.optionValue, info.effectTime, true);
			}

			//	継続時間をタイマーに描画させる
			monster.View.TimeGauge = (info.effectTime > 0.0f) ? ( info.effectTime * timeRecp ) : 0.0f;

			return false;
		}
	}
}
