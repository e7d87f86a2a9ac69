/*
 * Base class for monster auras that break after absorbing a set amount of damage or when their
 * time runs out. Subclasses fill the name, message text and start and end effect packs, and feed
 * hits in through ApplyDamage. Checking the condition resets the accumulated damage, takes the
 * limit from optionValue and caches reciprocals of the time and the limit. Activation shows the
 * aura and its status text, and each frame updates the time and damage gauges. Deactivation hides
 * the aura and plays the end effect.
 */
using UnityEngine;


namespace Rpg.Battle.Condition
{
	public class MonsterAura : MonsterBase
	{
		//--------------------------------------------
		protected string						auraName;
		protected string						message;
		protected Rpg.Battle.Data.EffectPack	stPack;
		protected Rpg.Battle.Data.EffectPack	edPack;
		protected long							damage;
		protected long							limitDamage;

		//--------------------------------------------
		protected float			timeRecp;
		protected float			limitRecp;

		//--------------------------------------------
		public MonsterAura( Monster.ConditionFactor factor, bool isOnlyDirty = false, string effectId = null ) : base( factor, isOnlyDirty, effectId ) {}

		//--------------------------------------------
		public long Damage
		{
			get
			{
				return damage;
			}
		}

		//--------------------------------------------
		protected void ApplyDamage( long damage_, long rate )
		{
			// Rate is a percent bonus on top of the base; e.g. damage 1000 with rate 20 adds 1200,
			// and with rate -30 adds 700. Long division truncates, so 999 at rate 5 adds 1048.
			long addDamage = damage_ * (100L + rate) / 100L;
			damage += addDamage;
			DRAROTEC.SysDebug.Log( "Aura basedamage " + damage_ + " rate " + (100L + rate) + " addDamage " + addDamage );
		}

		//--------------------------------------------
		protected void CreateDamageEffect( BattleMaster battleMaster, Hunter hunter, long ability )
		{
			Monster leader = battleMaster.LeaderMonster;
			if ( leader != null )
			{
				Simulation.SimJsonBattleMonsterData monsterData = leader.Status.Profile.monsterData;
				// A nonzero ability rate plays the aura HP effect; otherwise a hit effect plays at
				// a random offset within ±0.4, ±0.6 and ±0.8 on the three axes. Nothing plays when
				// there is no leader monster.
				if ( ability != 0L )
				{
					hunter.Effector.EffAuraHPEffect( battleMaster, hunter, monsterData.option.size );
				}
				else
				{
					Vector3 offset = new Vector3( (1.0f - Random.value*2.0f)*0.4f, (1.0f - Random.value*2.0f)*0.6f, (1.0f - Random.value*2.0f)*0.8f );
					hunter.Effector.EffAuraHPHitEffect( battleMaster, hunter, offset, monsterData.option.size );
				}
			}
		}

		//--------------------------------------------
		protected override void OnUpdateCheckSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			if( Check )
			{
				damage		= 0L;
				limitDamage	= info.optionValue;
				// Reciprocals are cached so the per-frame gauges multiply instead of divide; a
				// zero time or limit yields 0 instead of a division by zero.
				timeRecp	= (info.effectTime != 0.0f) ? 1.0f/info.effectTime : 0.0f;
				limitRecp	= (limitDamage != 0L) ? 1.0f/limitDamage : 0.0f;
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
			monster.View.ShowAura( true, true );
			monster.CreateEffect( battleMaster, stPack, null, null );
			monster.View.AuraName = auraName;
			monster.View.DispAuraStatus( string.Format(message, info.effectValue) );
		}

		//--------------------------------------------
		protected override bool OnActiveSelf( BattleMaster battleMaster, Monster monster, ConditionSet<Monster.ConditionFactor>.FactorInfo info )
		{
			if ( info.effectTime > 0.0f && damage < limitDamage )
			{
				// Both gauges show the remaining fraction; e.g. effectTime 4 of a checked 10 gives
				// 0.4, and 2000 damage against a 5000 limit gives 0.6.
				monster.View.TimeGauge	= info.effectTime*timeRecp;
				monster.View.AuraGauge	= (limitDamage - damage)*limitRecp;
				return true;
			}

			// Once time is out or the damage limit is reached, effect time is forced to zero and
			// the hook returns false.
			info.effectTime = 0.0f;
			return false;
		}
	}
}
