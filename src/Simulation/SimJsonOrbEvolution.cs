/*
 * Result of an orb evolution call: status codes, message and orb data.
 */
namespace Simulation
{
	public class SimJsonOrbEvolution
	{
		public int res = 0;
		public int stat = 0;
		public string msg = string.Empty;
		public SimJsonOrbData orb = new SimJsonOrbData();
	}
}
