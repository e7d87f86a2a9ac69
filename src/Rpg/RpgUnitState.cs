/*
 * Base for a unit's states: it binds a state to its machine, the machine's unit and a type. Its
 * empty Start, Update and OnDestroy hooks are what the machine calls and subclasses override.
 */
namespace Rpg {
public class RpgUnitState {

public RpgUnitState( RpgUnitStateMachine stateMachine, RpgUnitStateType stateType )
{
	stateMachine_	= stateMachine;
	// The unit is read from the machine once here, so the machine must already hold its unit when
	// a state is built.
	unit_			= stateMachine_.unit;
	stateType_		= stateType;
}

///--------------------------------------------------------------------------------
///インターフェース
public RpgUnitStateMachine	stateMachine{get{return stateMachine_;}}
public RpgUnit				unit		{get{return unit_;}}
public RpgUnitStateType		stateType	{get{return stateType_;}}

public virtual void Start()		{}
public virtual void OnDestroy()	{}
public virtual void Update()	{}

///--------------------------------------------------------------------------------
///内部処理
private RpgUnitStateMachine	stateMachine_;
private RpgUnit				unit_;
private RpgUnitStateType	stateType_;

} //class
} //namespace
