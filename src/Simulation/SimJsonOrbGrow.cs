/*
 * Result of an orb grow call: result code, status and message.
 */
namespace Simulation
{
	public class SimJsonOrbGrow
	{
		public int res = 0;
		public int stat = 0;
		public string msg = string.Empty;
	}
}
