/*
 * Guard state: the unit may only defend and cross-fades to its guard motion over 0.15 s. It counts
 * how long it has guarded and asks for Idle once the activity stops reporting guard input.
 */
using UnityEngine;

namespace Rpg {

///--------------------------------------------------------------------------------
///防御状態移行パラメータ
public class RpgUnitStateGuardParam
{
public int	id;
}

public class RpgUnitStateGuard : RpgUnitState
{
public RpgUnitStateGuard( RpgUnitStateMachine stateMachine, RpgUnitStateGuardParam param ) : base(stateMachine, RpgUnitStateType.Guard)
{
	param_ = param;
}

public float	guardTime{get{return guardTime_;}}

public override void Start()
{
	unit.param.stateCapable = RpgActivityCapable.Defence;
	unit.component.animation.CrossFade( unit.param.GetMotionName(RpgUnitMotionType.Guard), 0.15f );
}

public override void Update()
{
	// Time is added before the input check, so the final frame still counts toward guardTime.
	guardTime_ += Time.deltaTime;
	//入力が終わったらアイドル
	if ( !unit.activity.isGuard ) {
		stateMachine.ChangeState( RpgUnitStateType.Idle );
	}
}

private RpgUnitStateGuardParam	param_;	//ガード状態移行パラメータ
private float guardTime_;			//ガード時間

}

}
