/*
 * Describes one shop catalog entry: ids, text, price, purchase counts and limit, a start and end
 * value stored as long, and its item list.
 */
namespace Simulation
{
	public class SimJsonShopCatalog
	{
		public int	goods_id;
		public int	category;
		public string	title = string.Empty;
		public string	text = string.Empty;
		public int	price;
		public int	bought;
		public int	limit;
		public long	start;
		public long	end;
		public SimJsonShopItem[]	item_list = new SimJsonShopItem[0];
	}
}
