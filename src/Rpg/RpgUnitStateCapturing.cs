/*
 * Capturing state and its entry parameter, which carries attack parameters. The state only stores
 * the parameter and keeps the base's empty hooks, so it plays nothing and never leaves on its own.
 */
namespace Rpg {

///--------------------------------------------------------------------------------
///捕獲状態移行パラメータ
public class RpgUnitStateCapturingParam
{
public RpgUnitStateAttackParam attackParam;
}

///--------------------------------------------------------------------------------
///捕獲状態
public class RpgUnitStateCapturing : RpgUnitState
{
public RpgUnitStateCapturing( RpgUnitStateMachine stateMachine, RpgUnitStateCapturingParam param ) : base(stateMachine, RpgUnitStateType.Capturing)
{
	param_		= param;
}

private RpgUnitStateCapturingParam	param_;	

}

}
