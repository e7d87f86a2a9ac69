/*
 * Defines only a constructor and adds no behaviour to RpgUnitState.
 */
namespace Rpg
{
	public class RpgUnitStateMock : RpgUnitState
	{
		public RpgUnitStateMock( RpgUnitStateMachine stateMachine )
			: base( stateMachine, RpgUnitStateType.Mock )
		{}
	}
}
