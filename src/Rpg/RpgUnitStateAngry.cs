/*
 * Angry state: on entry the unit may attack and is flagged as an armored target, then cross-fades
 * to its angry motion. It stays until neither the Angry nor the AngryProto condition is active,
 * then asks for Idle.
 */
namespace Rpg {

///--------------------------------------------------------------------------------
///怒り状態移行パラメータ
public class RpgUnitStateAngryParam
{
public int	id;
}

///--------------------------------------------------------------------------------
///怒り状態
public class RpgUnitStateAngry : RpgUnitState
{
public RpgUnitStateAngry( RpgUnitStateMachine stateMachine, RpgUnitStateAngryParam param ) : base(stateMachine, RpgUnitStateType.Angry)
{
	param_		= param;
}

public override void Start()
{
	unit.param.stateCapable = RpgActivityCapable.Attack | RpgActivityCapable.TargetArmor;
	unit.component.animation.CrossFade( unit.param.GetMotionName(RpgUnitMotionType.Angry) );
}

public override void OnDestroy(){}

public override void Update()
{
	// Either condition alone keeps the unit angry; the queued Idle takes effect on the machine's
	// next Update.
	if ( (!(unit.conditionControl.IsCondition(RpgUnitConditionType.Angry)))
	  && (!(unit.conditionControl.IsCondition(RpgUnitConditionType.AngryProto))) )
	{
		stateMachine.ChangeState( RpgUnitStateType.Idle );
	}
}

private RpgUnitStateAngryParam	param_;	
}

}
