/*
 * Damaged state: the unit either plays its damaged motion and fires the knockdown trigger, or
 * shakes through an added damage animation component. It returns to Idle when that motion or shake
 * ends. Enemies can still attack during it; players can do nothing.
 */
using DRAROTEC;
using UnityEngine;

namespace Rpg {

///--------------------------------------------------------------------------------
///ダメージ状態移行パラメータ
public class RpgUnitStateDamagedParam
{
public int	id;
}

public class RpgUnitStateDamaged : RpgUnitState
{
public RpgUnitStateDamaged( RpgUnitStateMachine stateMachine, RpgUnitStateDamagedParam param ) : base(stateMachine, RpgUnitStateType.Damaged)
{
	param_ = param;
}

public override void Start()
{
	if ( unit.param.type == RpgUnitType.Enemy ) {
		unit.param.stateCapable = RpgActivityCapable.Attack;
	} else {
		unit.param.stateCapable = RpgActivityCapable.None;
	}
	// With the flag set, the 0.3 s shake component runs; otherwise the damaged motion restarts
	// from time 0 and the knockdown event reaches the conditions.
	if ( useDamageAnimation_ ) {
		anime_ = unit.component.transform.gameObject.AddComponent<RpgUnitDamagedAnimation>();
	} else {
		string motionName = unit.param.GetMotionName(RpgUnitMotionType.Damaged);
		unit.component.animation[motionName].time = 0.0f;
		unit.component.animation.Play( motionName );
		unit.conditionControl.TriggerEvent( RpgUnitConditionTriggerEvent.Knockdown );
	}
}

public override void OnDestroy()
{
	if ( anime_ != null ) {
		// Destroying the component, if still present, runs its OnDestroy, which puts the transform
		// back at rest.
		GameObject.Destroy( anime_ );
		anime_ = null;
	}
}

public override void Update()
{
	if ( anime_ != null ) {
		if ( anime_.isDone ) {
			stateMachine.ChangeState( RpgUnitStateType.Idle );
		}
	}
	else {
		// The end is polled each frame, and Idle is requested once the damaged motion is no longer
		// animating.
		if ( !unit.component.animation.IsAnimating(unit.param.GetMotionName(RpgUnitMotionType.Damaged)) ) {
			stateMachine.ChangeState( RpgUnitStateType.Idle );
		}
	}
}

private RpgUnitStateDamagedParam	param_;
private RpgUnitDamagedAnimation		anime_;
private bool						useDamageAnimation_;
}

}
