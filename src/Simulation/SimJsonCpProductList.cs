// CP商品一覧取得レスポンスクラス


namespace Simulation
{
	/// <summary>
	/// CP product list response; product_list starts as a zero-length array, not null.
	/// </summary>
	public class SimJsonCpProductList
	{
		public int res;
		public int stat;
		public string msg = string.Empty;
		public SimJsonCpProductData[] product_list = new SimJsonCpProductData[0];
	}
}
