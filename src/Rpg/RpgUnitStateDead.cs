/*
 * Dead state: the unit becomes untargetable and cross-fades to its death motion. With no Update
 * override, it stays dead until another state is requested.
 */
namespace Rpg {

public class RpgUnitStateDead : RpgUnitState
{
public RpgUnitStateDead( RpgUnitStateMachine stateMachine ) : base(stateMachine, RpgUnitStateType.Dead)
{
}

public override void Start()
{
	unit.param.stateCapable = RpgActivityCapable.NonTarget;
	unit.component.animation.CrossFade( unit.param.GetMotionName(RpgUnitMotionType.Dead) );
}

}

}
