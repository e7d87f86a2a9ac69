/*
 * Result of the OrbIsNewOff call: code, status and message.
 */
namespace Simulation
{
	public class SimJsonOrbIsNewOff
	{
		public int res = 0;
		public int stat = 0;
		public string msg = string.Empty;
	}
}
