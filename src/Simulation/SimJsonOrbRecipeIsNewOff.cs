/*
 * Result of the OrbRecipeIsNewOff call: code, status and message.
 */
namespace Simulation
{
	public class SimJsonOrbRecipeIsNewOff
	{
		public int res = 0;
		public int stat = 0;
		public string msg = string.Empty;
	}
}
