/*
 * Dark absorb aura on MonsterBase; its per-frame work only updates the time gauge on the monster
 * view. Checking caches the reciprocal of the effect time. Activation shows the aura, plays the
 * start effect, and shows the name and a status text formatted with effectValue and optionValue.
 * Deactivation hides the aura and plays the end effect. No message hooks are overridden.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterAuraDarkAbsor : MonsterBase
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
		public MonsterAuraDarkAbsor( string size ) : base( Monster.ConditionFactor.AuraDarkAbsor, false, "MON_ABSB_DARK_AURA_LP_"+size )
		{
			auraName	= DRAROTEC.SysTextData.GetText( "battle_monster_aura_dark_absr" );
			message		= DRAROTEC.SysTextData.GetText( "battle_msg_monster_aura_dark_absr" );
			stPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_ABSB_DARK_AURA_ST_"+size );
			edPack		= Rpg.Battle.Data.MonsterBaseData.Instance.GetEffectPack( "MON_ABSB_DARK_AURA_ED_"+size );
		}

		//--------------------------------------------
		protected override void OnUpdateCheckSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			if( Check )
			{
				// A zero effect time leaves the reciprocal at 0, so the gauge never divides by
				// zero.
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
			// ShowAura gets false as its second flag here, as in the cold and dark auras, unlike
			// the damage-limited MonsterAura.
			monster.View.ShowAura( true, false );
			monster.CreateEffect( battleMaster, stPack, null, null );
			monster.View.AuraName = auraName;
			monster.View.DispAuraStatus( string.Format(message, info.effectValue, info.optionValue) );
		}

		//--------------------------------------------
		protected override bool OnActiveSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			// The gauge is the remaining share of the effect time captured at the last check; e.g.
			// 3 of 12 reads 0.25, and it reads 0 once time is gone.
			monster.View.TimeGauge	= (info.effectTime > 0.0f) ? (info.effectTime*timeRecp) : 0.0f;
			
			return false;
		}
	}
}
