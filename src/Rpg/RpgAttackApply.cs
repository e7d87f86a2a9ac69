/*
 * Applies one judged attack outcome to the two units involved, updating gauges, life, the shared
 * combo count and unit states, and spawning hit effects. Apply picks one of two paths. The counter
 * path turns the target's attack back on the attacker. The damage path runs applyDamage_ and then
 * chooses the target's reaction state. Both units are looked up by id: a missing target stops
 * everything, while a missing attacker only skips the attacker-side updates.
 */
using UnityEngine;
using System;
using DRAROTEC;

namespace Rpg
{
	public class RpgAttackApply
	{
		public static void Apply( RpgAttackResult result )
		{
			RpgUnit attackUnit = RpgUnitManager.GetUnit( result.attackUnitId );
			RpgUnit targetUnit = RpgUnitManager.GetUnit( result.targetUnitId );
			// Without a target there is nothing to apply, so no gauge or effect changes happen
			// even if the attacker exists.
			if( targetUnit == null ) {
				return;
			}

			if( attackUnit != null ) {
				attackUnit.param.burstGauge += RpgPrototypeParam.burstGaugeAtAttack;
			}

			// A counter deals no damage here: the target switches to an Attack state aimed back at
			// the original attacker, using the counter state's attackNo, and the attacker is put
			// into Damaged.
			if( result.isCounter ) {
				targetUnit.stateMachine.ChangeState( RpgUnitStateType.Attack, new RpgUnitStateAttackParam() {
					targetUnitIds = new int[]{ result.attackUnitId },
					attackNo = result.counterAttackNo
				} );
				targetUnit.param.burstGauge += RpgPrototypeParam.burstGaugeAtCounter;

				Transform p = targetUnit.lockonMarker.GetTransform( result.targetUnitRegion );
				GameObject go;
				// Both effects sit at the lockon marker transform for the hit region and are
				// destroyed after 5 seconds.
				go = RpgResourceManager.GetPrefab( RpgResourceType.Particle, RpgResourceParticle.Reflect ).InstantiateAsChild( p );
				UnityEngine.Object.Destroy( go, 5.0f );
				go = SysUIPanelManager.Instantiate3d(
					SysUIPanelId.Main,
					RpgResourceManager.GetPrefab( RpgResourceType.DamageEffect, RpgResourceDamageEffect.Counter ),
					p.position,
					new Vector3( 0, -30f, 0 ) );
				go.transform.SetLocalScale( 2.5f, 2.5f, 1.0f );
				UnityEngine.Object.Destroy( go, 5.0f );

				if( attackUnit != null ) {
					attackUnit.stateMachine.ChangeState( RpgUnitStateType.Damaged, null );
				}
			} else {
				// Life, gauge rate and combo count are updated before the events and reaction
				// state below.
				applyDamage_( attackUnit, targetUnit, result.targetUnitRegion, result.damage );

				if( result.damage > 0 ) {
					targetUnit.param.struggleGauge += RpgPrototypeParam.struggleGaugeAtAttack;
					if( result.isMaxCombo ) {
						targetUnit.conditionControl.TriggerEvent( RpgUnitConditionTriggerEvent.AttackedCombo, null );
						if( attackUnit != null ) {
							attackUnit.param.burstGauge += RpgPrototypeParam.burstGaugeAtCombo;
						}
						targetUnit.param.struggleGauge += RpgPrototypeParam.struggleGaugeAtCombo;
					}
				}

				if( attackUnit != null ) {
					attackUnit.param.lastAttackUnitId = result.targetUnitId;
				}
				targetUnit.conditionControl.TriggerEvent( RpgUnitConditionTriggerEvent.Attacked, null );

				// Reaction priority is dead, then guard or just guard (Reflect state plus extra
				// burst gauge), then armor. Armor adds a damaged-animation component without
				// changing state; every other hit puts the target in Damaged.
				if( result.isDead ) {
					targetUnit.stateMachine.ChangeState( RpgUnitStateType.Dead, null );
				} else if( result.isGuard || result.isJustGuard ) {
					targetUnit.stateMachine.ChangeState( RpgUnitStateType.Reflect, new RpgUnitStateReflectParam() {
						isJustGuard = result.isJustGuard,
						targetRegion = result.targetUnitRegion
					} );
					targetUnit.param.burstGauge += RpgPrototypeParam.burstGaugeAtGuard;
				} else if( result.isArmor ) {
					targetUnit.component.transform.gameObject.AddComponent<RpgUnitDamagedAnimation>();
				} else {
					targetUnit.stateMachine.ChangeState( RpgUnitStateType.Damaged, null );
				}
			}
		}

		private static void applyDamage_( RpgUnit attackUnit, RpgUnit targetUnit, RpgUnitRegion region, int damage )
		{
			// Life is clamped at zero, e.g. 30 life and 50 damage gives 0, and is stored only when
			// neither NoDamage flag is set. The gauge rate is recomputed from the stored life
			// either way, e.g. 30 of 120 gives 0.25.
			int currentLife = Math.Max( targetUnit.param.currentLife - damage, 0 );
			if( RpgDebugFlag.GetFlag( RpgDebugFlagType.NoDamage ) == false &&
				Battle.TutorialFlag.GetFlag( Battle.TutorialFlagType.NoDamage ) == false ) {
				targetUnit.param.currentLife = currentLife;
			}
			targetUnit.gauges.rateLife = (float)(targetUnit.param.currentLife) / (float)(targetUnit.param.maxLife);
			Transform trs = targetUnit.lockonMarker.GetTransform( region );

			// テスト表示を実行.
			RpgResourceDamageEffect effectType = RpgResourceDamageEffect.Normal;
			// Zero damage spawns no popup or particle and leaves the chain combo unchanged.
			if( damage > 0 ) {
				GameObject go;

				go = SysUIPanelManager.Instantiate3d(
						SysUIPanelId.Main,
						RpgResourceManager.GetPrefab( RpgResourceType.DamageEffect, effectType ),
						trs.position );

				RpgIfDamage ifDamage = go.GetComponent<RpgIfDamage>();
				// The damage number is played only when an attacker exists, because Play takes the
				// attacker's isMyOperation.
				if( attackUnit != null ) {
					ifDamage.Play( damage, attackUnit.isMyOperation );
				}

				if( attackUnit != null ) {
					float scale;
					if( attackUnit.isMyOperation ) {
						// The popup grows with the attacker's hit count, e.g. 3 hits gives 0.8 +
						// 0.24 = 1.04; other attackers' popups stay at 0.8.
						scale = 0.8f + attackUnit.param.numBiattackHits * 0.08f;
					} else {
						scale = 0.8f;
					}
					go.transform.SetLocalScale( scale, scale, 1.0f );
				}
				go = RpgResourceManager
					.GetPrefab( RpgResourceType.Particle, RpgResourceParticle.Damaged )
					.InstantiateAsChild( trs );
				UnityEngine.Object.Destroy( go, 5.0f );

				// A damaging hit on a player resets the shared chain combo, a hit on an enemy
				// raises it by one, and the combo display is refreshed in both cases.
				if( targetUnit.param.type == RpgUnitType.Player ) {
					RpgParamManager.chainCombo = 0;
				} else if( targetUnit.param.type == RpgUnitType.Enemy ) {
					RpgParamManager.chainCombo++;
				}
				RpgUIManager.comboCtrl.SetCombo( RpgParamManager.chainCombo, 0 );
			}
		}
	}
}
