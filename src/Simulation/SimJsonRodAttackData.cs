/*
 * Holds one rod attack entry, made of an effect id and a motion id.
 */
namespace Simulation
{
	public class SimJsonRodAttackData
	{
		public int	effectId;
		public int	motionId;
	}
}
