/*
 * Holds one shop item: an id, a value, and a type string.
 */
namespace Simulation
{
	public class SimJsonShopItem
	{
		public int	id;
		public int	val;
		public string	type = string.Empty;
	}
}
