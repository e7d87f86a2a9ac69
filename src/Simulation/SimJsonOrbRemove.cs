/*
 * Result of an orb remove call: code, status and message.
 */
namespace Simulation
{
	public class SimJsonOrbRemove
	{
		public int res = 0;
		public int stat = 0;
		public string msg = string.Empty;
	}
}
