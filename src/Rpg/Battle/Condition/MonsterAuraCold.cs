/*
 * Cold aura. On every active frame it gives the Cold condition to each living hunter who lacks the
 * protecting ability and is not already cold. Each hunter receives the aura's effect value, option
 * value and current effect time. It derives from MonsterBase rather than MonsterAura, so it has no
 * damage limit and tracks only a time gauge. A received message plays a small signal effect on the
 * monster. Activation and deactivation show and hide the aura with start and end effects.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterAuraCold : MonsterBase
	{
		//--------------------------------------------
		private string						auraName;
		private string						message;
		private Rpg.Battle.Data.EffectPack	stPack;
		private Rpg.Battle.Data.EffectPack	edPack;
		private Rpg.Battle.Data.EffectPack	sgPack;	// メッセージで発動するエフェクトのパック情報

		//--------------------------------------------
		protected float			timeRecp;

		//--------------------------------------------
		public MonsterAuraCold( string size ) : base( Monster.ConditionFactor.AuraCold, false, "MON_COLD_AURA_LP_"+size )
		{
			auraName	= DRAROTEC.SysTextData.GetText( "battle_monster_aura_cold" );
			message		= DRAROTEC.SysTextData.GetText( "battle_msg_monster_aura_cold" );
			stPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_COLD_AURA_ST_"+size );
			edPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_COLD_AURA_ED_"+size );
			sgPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_COLD_AURA_SG_"+size );
		}

		//--------------------------------------------
		protected override void OnReceiveMessage( BattleMaster battleMaster, Battler battler, int message, int param, object option )
		{
			// Int messages are widened to long so both message paths share one handler; the
			// message and value themselves are not used.
			OnReceiveMessage4LongValue( battleMaster, battler, (long)message, (long)param, option );
		}

		//--------------------------------------------
		protected override void OnReceiveMessage4LongValue( BattleMaster battleMaster, Battler battler, long message, long value, object option )
		{
			Monster monster = battler.Cast<Monster>();
			// The signal effect plays only for a living monster.
			if ( monster != null && monster.Status.IsAlive )
			{
				// 発動したメッセージで、小さいエフェクトを発生させる
				monster.CreateEffect( battleMaster, sgPack, null, null );
			}
		}

		//--------------------------------------------
		protected override void OnUpdateCheckSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			if( Check )
			{
				// Only the time reciprocal is cached here; a zero effect time gives 0 instead of a
				// division by zero.
				timeRecp	= (info.effectTime != 0.0f) ? 1.0f/info.effectTime : 0.0f;
			}
		}
		
		//--------------------------------------------
		protected override void OnInactivateSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			monster.View.ShowAura( false, false );
			monster.CreateEffect( battleMaster, edPack, null, null );
		}

		//--------------------------------------------
		protected override void OnActivateSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			monster.View.ShowAura( true, false );
			monster.CreateEffect( battleMaster, stPack, null, null );
			monster.View.AuraName = auraName;
			monster.View.DispAuraStatus( string.Format(message, info.effectValue, info.optionValue) );
		}

		//--------------------------------------------
		protected override bool OnActiveSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			foreach( Hunter hunter in battleMaster.HunterList  )
			{
				if ( ! hunter.Status.IsAlive )
				{
					continue;
				}

				// スキルあり
				if ( hunter.Ability.HasAbility( battleMaster, hunter, monster, 34, 15 ) )
				{
					continue;
				}
				// 既に状態変化
				if ( hunter.Condition.Check( Hunter.ConditionFactor.Cold ) )
				{
					continue;
				}
				
				// Cold takes the aura's effectValue, optionValue and current effectTime, so each
				// newly affected hunter matches the aura's values at that frame.
				AffectDispatcher.AffectHunterCondition( battleMaster, monster, hunter, Hunter.ConditionFactor.Cold, 0, 0, info.effectValue, info.optionValue, info.effectTime, true );
			}

			// The gauge reads 0 once time is at or below zero instead of going negative.
			monster.View.TimeGauge	= (info.effectTime > 0.0f) ? (info.effectTime*timeRecp) : 0.0f;

			return false;
		}
	}
}
