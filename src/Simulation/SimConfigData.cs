namespace Simulation
{
	/// <summary>
	/// Fixed values of the simulation settings that the battle reads.
	/// </summary>
	public class SimConfigData
	{
		/// <summary>
		/// Base of a percentage rate (GetMaxLifeWithRate(rate, VALUE_RATE_100)); the other callers pass 100 for it.
		/// </summary>
		public const int VALUE_RATE_100 = 100;
	}
}
