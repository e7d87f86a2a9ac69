namespace Simulation
{
	/// <summary>
	/// The login bonuses the home reply carries; each window clears its part once shown.
	/// </summary>
	public class SimJsonLoginBonusData
	{
		public SimJsonNormalLoginBonusData normal;
		public SimJsonRookieLoginBonusData rookie;
		public SimJsonComebackLoginBonusData comeback;
		public SimJsonEventLoginBonusData[] events = new SimJsonEventLoginBonusData[0];
		public SimJsonContinueLoginBonusData continuation;
		public int totalDays;
	}
}
