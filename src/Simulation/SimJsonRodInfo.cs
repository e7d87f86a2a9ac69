/*
 * Holds a gear id and its rod info entries; the list starts empty, not null.
 */
namespace Simulation
{
	public class SimJsonRodInfo
	{
		public int	gearId;
		public SimJsonRodInfoData[]	info = new SimJsonRodInfoData[0];
	}
}
