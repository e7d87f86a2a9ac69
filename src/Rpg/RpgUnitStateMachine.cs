/*
 * Per-unit state machine: ChangeState builds the requested state at once but only queues it. The
 * next Update ends the current state, starts the queued one and updates it in that same call. A
 * change therefore takes effect on the following Update, and the last request before then wins.
 */
namespace Rpg {
public class RpgUnitStateMachine {

public RpgUnitStateMachine( RpgUnit unit )
{
	unit_		= unit;
	stateType_	= RpgUnitStateType.Mock;
	// A Mock state is started here so state_ is never null when Update runs.
	state_		= new RpgUnitStateMock( this );
	state_.Start();
}

///--------------------------------------------------------------------------------
///インターフェース
public RpgUnit			unit		{get{return unit_;}}
public RpgUnitStateType	stateType	{get{return stateType_;}}
public RpgUnitState		currentState{get{return state_;}}

public void Update()
{
	if ( nextState_ != null ) {
		// The old state's OnDestroy runs before the new state's Start, so values both set, such as
		// stateCapable, end up as the new state's.
		state_.OnDestroy();
		state_			= nextState_;
		stateType_		= nextStateType_;
		nextState_		= null;
		state_.Start();
	}
	state_.Update();
}

public void ChangeState( RpgUnitStateType type, object param=null )
{
	nextStateType_	= type;
	nextState_		= RpgUnitStateCreator.Create( this, type, param );
}

///--------------------------------------------------------------------------------
///内部処理
private RpgUnit			unit_;
private RpgUnitState	state_;
private RpgUnitStateType stateType_;
private RpgUnitState	nextState_;
private RpgUnitStateType nextStateType_;

} //class
} //namespace
