/*
 * Holds an item-use reply: result code, message and status.
 */
namespace Simulation
{
	public class SimJsonItemUse
	{
		public int res = 0;
		public string msg = string.Empty;
		public int stat = 0;
	}
}
