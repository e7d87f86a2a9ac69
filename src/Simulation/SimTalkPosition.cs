/*
 * Talk speaker sides; None is zero, then Right and Left.
 */
namespace Simulation
{
	public enum SimTalkPosition
	{
		None,
		Right,
		Left
	}
}
