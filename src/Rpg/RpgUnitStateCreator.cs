/*
 * Maps a state type to a new state bound to the given machine, casting the untyped parameter to
 * the parameter class that type expects. The machine calls it from ChangeState to build the queued
 * state.
 */
namespace Rpg {
public class RpgUnitStateCreator {

///--------------------------------------------------------------------------------
///インターフェース
static public RpgUnitState Create( RpgUnitStateMachine stateMachine, RpgUnitStateType type, object param )
{
	switch( type )
	{
	// Mock, Idle and Dead take no parameter, so whatever was passed is ignored.
	case RpgUnitStateType.Mock:		return new RpgUnitStateMock(stateMachine);
	case RpgUnitStateType.Idle:		return new RpgUnitStateIdle(stateMachine);
	// A param of another type throws InvalidCastException at the cast; a null param passes through
	// as null.
	case RpgUnitStateType.Attack:	return new RpgUnitStateAttack(stateMachine, (RpgUnitStateAttackParam)param);
	case RpgUnitStateType.Guard:	return new RpgUnitStateGuard(stateMachine,(RpgUnitStateGuardParam)param);
	case RpgUnitStateType.Dodge:	return new RpgUnitStateDodge(stateMachine,(RpgUnitStateDodgeParam)param);
	case RpgUnitStateType.Reflect:	return new RpgUnitStateReflect(stateMachine,(RpgUnitStateReflectParam)param);
	case RpgUnitStateType.Damaged:	return new RpgUnitStateDamaged(stateMachine, (RpgUnitStateDamagedParam)param);
	case RpgUnitStateType.Dead:		return new RpgUnitStateDead(stateMachine);
	case RpgUnitStateType.Angry:	return new RpgUnitStateAngry(stateMachine, (RpgUnitStateAngryParam)param);
	case RpgUnitStateType.Struggle:	return new RpgUnitStateStruggle(stateMachine, (RpgUnitStateStruggleParam)param);
	case RpgUnitStateType.GearBurst:return new RpgUnitStateGearBurst(stateMachine, (RpgUnitStateGearBurstParam)param);
	case RpgUnitStateType.Counter:	return new RpgUnitStateCounter(stateMachine, (RpgUnitStateCounterParam)param);
	case RpgUnitStateType.Holding:	return new RpgUnitStateHolding(stateMachine, (RpgUnitStateHoldingParam)param);
	case RpgUnitStateType.Capturing:return new RpgUnitStateCapturing(stateMachine, (RpgUnitStateCapturingParam)param);
	}
	// A type with no case here falls back to a Mock state instead of failing.
	return new RpgUnitStateMock(stateMachine);
}

} //class
} //namespace
