/*
 * Holds a scenario reply: result code, message, status, and scenario text.
 */
namespace Simulation
{
	public class SimJsonScenario
	{
		public int	res;
		public string	msg = string.Empty;
		public int	stat;
		public string	scenario = string.Empty;
	}
}
