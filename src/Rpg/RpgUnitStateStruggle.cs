/*
 * Struggle state. It blocks all activity input and plays the struggle motion, then returns to Idle
 * on the first update in which the Struggle condition is gone.
 */
namespace Rpg
{
	public class RpgUnitStateStruggleParam
	{
		public int id;
	}

	public class RpgUnitStateStruggle : RpgUnitState
	{
		RpgUnitStateStruggleParam	param_;

		public RpgUnitStateStruggle( RpgUnitStateMachine stateMachine, RpgUnitStateStruggleParam param )
			: base( stateMachine, RpgUnitStateType.Struggle )
		{
			param_ = param;
		}

		public override void Start()
		{
			// With None, no attack or defence input is accepted for as long as the struggle lasts.
			unit.param.stateCapable = RpgActivityCapable.None;
			unit.component.animation.CrossFade( unit.param.GetMotionName( RpgUnitMotionType.Struggle ), 0.2f );
		}

		public override void Update()
		{
			if ( !unit.conditionControl.IsCondition( RpgUnitConditionType.Struggle ) )
			{
				stateMachine.ChangeState( RpgUnitStateType.Idle, null );
			}
		}
	}
}
