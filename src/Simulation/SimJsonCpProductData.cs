// CP情報クラス


namespace Simulation
{
	/// <summary>
	/// Purchasable CP product; both strings start as empty rather than null.
	/// </summary>
	public class SimJsonCpProductData
	{
		public int price;
		public int premium_pack_id;
		public int add_cp_buy;
		public int add_cp_free;
		public string product_id = string.Empty;
		public string item_name = string.Empty;
	}
}
