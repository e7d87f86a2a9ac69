// CPショップページボーナスData


namespace Simulation
{
	/// <summary>
	/// CP shop bonus entry; start and end are kept as long, the other numbers as int.
	/// </summary>
	public class SimJsonCpShopBonus
	{
		public int price;
		public int premiumPackId;
		public int category;
		public int addCp;
		public long start;
		public long end;
		public string text = string.Empty;
		public string textEx = string.Empty;
	}
}
