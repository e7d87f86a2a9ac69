/*
 * Dark aura derived from MonsterAura that spreads the Dark condition instead of soaking damage.
 * Each frame it gives Dark to every living hunter who lacks the protecting ability and is not
 * already dark, using the aura's effectValue, optionValue and current effectTime. Only activation,
 * the message hooks and the per-frame hook are overridden. The inherited check therefore still
 * resets the damage pool and time reciprocal. The inherited deactivation still hides the aura and
 * plays the end effect.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterAuraDark : MonsterAura
	{
		//--------------------------------------------
		private Rpg.Battle.Data.EffectPack	sgPack;	// メッセージで発動するエフェクトのパック情報

		//--------------------------------------------
		public MonsterAuraDark( string size ) : base( Monster.ConditionFactor.AuraDark, false, "MON_DARK_AURA_LP_"+size )
		{
			auraName	=  DRAROTEC.SysTextData.GetText( "battle_monster_aura_dark" );
			message		=  DRAROTEC.SysTextData.GetText( "battle_msg_monster_aura_dark" );
			stPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_DARK_AURA_ST_"+size );
			edPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_DARK_AURA_ED_"+size );
			sgPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_DARK_AURA_SG_"+size );
		}

		//--------------------------------------------
		protected override void OnReceiveMessage( BattleMaster battleMaster, Battler battler, int message, int param, object option )
		{
			// Widens the int message to the long overload so one handler serves both message
			// paths.
			OnReceiveMessage4LongValue( battleMaster, battler, (long)message, (long)param, option );
		}

		//--------------------------------------------
		protected override void OnReceiveMessage4LongValue( BattleMaster battleMaster, Battler battler, long message, long value, object option )
		{
			Monster monster = battler.Cast<Monster>();
			if ( monster != null && monster.Status.IsAlive )
			{
				// 発動したメッセージで、小さいエフェクトを発生させる
				monster.CreateEffect( battleMaster, sgPack, null, null );
			}
		}
		
		//--------------------------------------------
		protected override void OnActivateSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			// Unlike the base version, ShowAura gets false as its second argument, and the status
			// text formats both effectValue and optionValue.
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
				if ( hunter.Ability.HasAbility( battleMaster, hunter, monster, 34, 159 ) )
				{
					continue;
				}
				// 既に状態変化
				if ( hunter.Condition.Check( Hunter.ConditionFactor.Dark ) )
				{
					continue;
				}
				
				AffectDispatcher.AffectHunterCondition( battleMaster, monster, hunter, Hunter.ConditionFactor.Dark, 0, 0, info.effectValue, info.optionValue, info.effectTime, true );
			}

			// timeRecp comes from the inherited OnUpdateCheckSelf; the gauge stays at 0 once time
			// has run out.
			monster.View.TimeGauge	= (info.effectTime > 0.0f) ? (info.effectTime*timeRecp) : 0.0f;
			
			return false;
		}
	}
}
