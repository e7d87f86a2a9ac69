/*
 * Holds a shop purchase reply: result code, message, status, effect text, and the old and new
 * values.
 */
namespace Simulation
{
	public class SimJsonShopBuy
	{
		public int	res;
		public string	msg = string.Empty;
		public int	stat;
		public string	effect_msg = string.Empty;
		public int	old_val;
		public int	new_val;
	}
}
