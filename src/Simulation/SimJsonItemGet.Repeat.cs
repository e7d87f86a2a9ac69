/*
 * Holds an item-get reply: result code, message, status and item array.
 */
namespace Simulation
{
	public class SimJsonItemGet
	{
		public int res = 0;
		public string msg = string.Empty;
		public int stat = 0;
		public SimJsonItemData[] items = new SimJsonItemData[0];
	}
}
