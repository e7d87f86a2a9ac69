namespace Simulation
{
	/// <summary>
	/// Time bonus record; both values default to zero.
	/// </summary>
	public class SimJsonTimeBonusData
	{
		public int	time		= 0;
		public int	color		= 0;
	}
}
