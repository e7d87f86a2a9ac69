/*
 * Idle state. Start allows attack and defence input and cross-fades to the idle motion. Each
 * update moves the unit to Struggle or Angry when the matching condition is set.
 */
namespace Rpg
{
	public class RpgUnitStateIdle : RpgUnitState
	{
		public RpgUnitStateIdle( RpgUnitStateMachine stateMachine )
			: base( stateMachine, RpgUnitStateType.Idle )
		{}

		public override void Start()
		{
			unit.param.stateCapable = RpgActivityCapable.Attack | RpgActivityCapable.Defence;
			unit.component.animation.CrossFade( unit.param.GetMotionName( RpgUnitMotionType.Idle ), 0.15f );
		}

		public override void Update()
		{
			// Struggle is tested first, so a unit that has both Struggle and an Angry condition
			// goes to Struggle.
			if ( unit.conditionControl.IsCondition( RpgUnitConditionType.Struggle ) )
			{
				stateMachine.ChangeState( RpgUnitStateType.Struggle, null );
			}
			else if ( unit.conditionControl.IsCondition( RpgUnitConditionType.Angry ) ||
				unit.conditionControl.IsCondition( RpgUnitConditionType.AngryProto ) )
			{
				stateMachine.ChangeState( RpgUnitStateType.Angry, null );
			}
		}
	}
}
