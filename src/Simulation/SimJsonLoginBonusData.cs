namespace Simulation
{
	/// <summary>
	/// The login bonuses the home reply carries; each window clears its part once shown.
	/// </summary>
	public class SimJsonLoginBonusData
	{
		public SimJsonNormalLoginBonusData normal = new SimJsonNormalLoginBonusData();
		public SimJsonRookieLoginBonusData rookie = new SimJsonRookieLoginBonusData();
		public SimJsonComebackLoginBonusData comeback = new SimJsonComebackLoginBonusData();
		public SimJsonEventLoginBonusData[] events = new SimJsonEventLoginBonusData[0];
		public SimJsonContinueLoginBonusData continuation = new SimJsonContinueLoginBonusData();
		public int totalDays;
	}
}
