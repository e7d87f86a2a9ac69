// CP購入結果クラス


namespace Simulation
{
	/// <summary>
	/// Purchase outcome: bought and free CP added, plus the resulting total.
	/// </summary>
	public class SimJsonCpPurchaseResult
	{
		public int add_cp_buy;
		public int add_cp_free;
		public int total_cp;
	}
}
