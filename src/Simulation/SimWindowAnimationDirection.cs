/*
 * Left and Right reuse 0 and 1, aliasing Forward and Back.
 */
namespace Simulation
{
	public enum SimWindowAnimationDirection
	{
		Forward,
		Back,
		Center,
		Left = 0,
		Right = 1
	}
}
