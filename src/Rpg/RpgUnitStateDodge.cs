/*
 * Dodge state: the unit's capabilities are set to None while it cross-fades to its dodge motion,
 * and it asks for Idle once that motion no longer animates.
 */
using DRAROTEC;

namespace Rpg {

///--------------------------------------------------------------------------------
///回避状態移行パラメータ
public class RpgUnitStateDodgeParam
{
public int	id;
}

public class RpgUnitStateDodge : RpgUnitState
{
public RpgUnitStateDodge( RpgUnitStateMachine stateMachine, RpgUnitStateDodgeParam param ) : base(stateMachine, RpgUnitStateType.Dodge)
{
	param_ = param;
}

public override void Start()
{
	// Setting None replaces whatever capabilities the previous state gave, so no action is offered
	// mid-dodge.
	unit.param.stateCapable = RpgActivityCapable.None;
	unit.component.animation.CrossFade( unit.param.GetMotionName(RpgUnitMotionType.Dodge) );
}

public override void Update()
{
	if ( !unit.component.animation.IsAnimating(unit.param.GetMotionName(RpgUnitMotionType.Dodge)) ) {
		stateMachine.ChangeState( RpgUnitStateType.Idle );
	}
}

private RpgUnitStateDodgeParam	param_;

}

}
