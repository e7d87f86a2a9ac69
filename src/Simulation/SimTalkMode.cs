/*
 * Talk presentation modes: Mode3D is zero, Mode2D is one.
 */
namespace Simulation
{
	public enum SimTalkMode
	{
		Mode3D,
		Mode2D
	}
}
