/*
 * Window animation kinds: Show is zero, Hide is one.
 */
namespace Simulation
{
	public enum SimWindowAnimationType
	{
		Show,
		Hide
	}
}
