/*
 * Decides the outcome of one attack against each listed target and passes each outcome both to
 * local application and to the network. ApplyAttack loops over the target ids. calcAttackSingle_
 * classifies the hit from the target's state and capabilities. calculateDamage_ turns attacker,
 * weapon, region, grade and global combo values into an integer damage. A target that yields no
 * result is neither applied nor sent.
 */
using DRAROTEC;

namespace Rpg
{
	public class RpgAttackJudge
	{
		/// <summary>
		/// Supplies the attacker id, target list, attackNo and grade for every calculation.
		/// </summary>
		private RpgAttackParam param_;

		public RpgAttackJudge( RpgAttackParam param )
		{
			param_ = param;
		}

		public void ApplyAttack()
		{
			foreach( int targetUnitId in param_.targetUnitIds ) {
				RpgAttackResult result = calcAttackSingle_( targetUnitId );
				if( result != null ) {
					RpgAttackApply.Apply( result );
					RpgSpPacketAttackResult packet = result.ToPacket();
					RpgSpPacketTransfer<RpgSpPacketAttackResult>.SendData( packet );
				}
			}
		}

		public RpgAttackResult calcAttackSingle_( int targetUnitId )
		{
			RpgUnit attackUnit = RpgUnitManager.GetUnit( param_.attackUnitId );
			RpgUnit targetUnit = RpgUnitManager.GetUnit( targetUnitId );
			if( attackUnit == null || targetUnit == null ) {
				return null;
			}

			bool isTargetOrAttack = false;
			// Only hits involving the locally operated unit, or hits between two unoperated units
			// where one is local AI, are judged here; all others return null.
			if( attackUnit.isMyOperation || targetUnit.isMyOperation ) {
				isTargetOrAttack = true;
			} else if( attackUnit.isOperation == false && targetUnit.isOperation == false ) {
				if( attackUnit.isMyAI || targetUnit.isMyAI ) {
					isTargetOrAttack = true;
				}
			}
			if( isTargetOrAttack == false ) {
				// 自分に関係がない戦闘の場合は非同期で処理を行わない.
				return null;
			}

			RpgAttackResult result = new RpgAttackResult() {
				attackUnitId = param_.attackUnitId,
				targetUnitId = targetUnitId,
				targetUnitRegion = targetUnit.param.targetRegion
			};
			RpgUnitBiattackParam bap = attackUnit.param.GetBiattackParam( param_.attackNo );
			// Guard and Reflect both mark the hit as guarded. Only a RpgUnitStateGuard with
			// guardTime below the accept time counts as a just guard, which returns with zero
			// damage; a Reflect target goes on to take guarded damage.
			if( targetUnit.stateMachine.stateType == RpgUnitStateType.Guard || targetUnit.stateMachine.stateType == RpgUnitStateType.Reflect ) {
				result.isGuard = true;
				RpgUnitStateGuard guard = targetUnit.stateMachine.currentState as RpgUnitStateGuard;
				if( guard != null && guard.guardTime < RpgPrototypeParam.justGuardAcceptTime ) {
					result.isJustGuard = true;
					return result;
				}
			} else if( targetUnit.stateMachine.stateType == RpgUnitStateType.Dodge ) {
				// A dodging or dead target produces no result at all, while a countering target
				// returns at once with isCounter and no damage.
				return null;
			} else if( targetUnit.stateMachine.stateType == RpgUnitStateType.Dead ) {
				return null;
			} else if( targetUnit.stateMachine.stateType == RpgUnitStateType.Counter ) {
				RpgUnitStateCounter counterState = (RpgUnitStateCounter)targetUnit.stateMachine.currentState;
				result.isCounter = true;
				result.counterAttackNo = counterState.attackNo;
				return result;
			}

			if( ( targetUnit.param.capable & RpgActivityCapable.TargetNoDamage ) != 0 ) {
				return null;
			}

			result.damage = calculateDamage_( attackUnit, targetUnit, param_.attackNo, param_.grade, result.isGuard );
			// A biattack with no follow-up attack number ends the chain, so the hit counts as the
			// max combo.
			if( bap.nextAttackNo1 == 0 && bap.nextAttackNo2 == 0 ) {
				result.isMaxCombo = true;
			}

			// death or armor.
			if( result.damage > 0 ) {
				// Death when remaining life is at most the damage, e.g. 40 life and 40 damage.
				// Otherwise armor applies on a random roll at or above damageMotionRate, the
				// TargetArmor capability, or the AngryProto condition.
				if( targetUnit.param.currentLife <= result.damage ) {
					result.isDead = true;
				} else if( UnityEngine.Random.value >= targetUnit.param.damageMotionRate ||
					( targetUnit.param.capable & RpgActivityCapable.TargetArmor ) != 0 ) {
					result.isArmor = true;
				} else if( targetUnit.conditionControl.IsCondition( RpgUnitConditionType.AngryProto ) ) {
					result.isArmor = true;
				}
			}

			return result;
		}


		private int calculateDamage_(
			RpgUnit attackUnit,
			RpgUnit targetUnit,
			int attackNo,
			int grade,
			bool isGuard )
		{
			if( ( targetUnit.param.capable & RpgActivityCapable.TargetNoDamage ) != 0 ) {
				return 0;
			}

			RpgWeaponParam wp = attackUnit.param.weaponParam;
			RpgWeaponBiattackParam wbp = attackUnit.param.GetWeaponBiattackParam( param_.attackNo );
			float power = attackUnit.param.power + wp.powerAdditive + wbp.powerAdditive;
			// With r in [0,1), the factor ranges from 1 + powerMultiply down toward 1 +
			// powerMultiply * (1 - 2 * powerRandomRate).
			power *= ( 1.0f + wbp.powerMultiply * ( 1.0f - 2.0f * wbp.powerRandomRate * UnityEngine.Random.value ) );

			// 弱点乗算.
			if( targetUnit.param.targetRegion != RpgUnitRegion.Body ) {
				power *= RpgPrototypeParam.weakpointAttackMultiply;
			}
			// 溜め分の乗算.
			power *= RpgPrototypeParam.GetHoldingAttackMultiply( grade );
			// コンボ乗算分加算.
			power *= RpgParamManager.chainComboEffect;

			// Half of defence is subtracted after all multipliers, e.g. 80 power against 40
			// defence leaves 60.
			power -= targetUnit.param.defence / 2.0f;

			// ガード時の乗算.
			if( isGuard ) {
				power *= RpgPrototypeParam.guardAttackMultiply;
			}

			// ダメージは0以下にしない.
			if( power < 0.0f ) {
				// A negative power becomes 1, and the cast truncates, e.g. 12.9 gives 12.
				power = 1.0f;
			}

			return (int)power;
		}
	}
}
