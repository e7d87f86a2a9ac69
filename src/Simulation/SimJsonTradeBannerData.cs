namespace Simulation
{
	/// <summary>
	/// Trade banner record; all fields default to zero or empty.
	/// </summary>
	public class SimJsonTradeBannerData
	{
		public int		tradeBannerId	= 0;
		public string	tradeLimit	= string.Empty;
		public int		tradeMonsterId	= 0;
	}
}
