namespace Simulation
{
	/// <summary>
	/// One day of a login bonus: its day number, whether it is got, and what it gives.
	/// </summary>
	public class SimJsonLoginBonusRewardData
	{
		public int day;
		public int status;
		public SimJsonRewardData[] rewards = new SimJsonRewardData[0];
	}
}
