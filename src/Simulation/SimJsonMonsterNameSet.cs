namespace Simulation
{
	/// <summary>
	/// Reply to a monster name change.
	/// </summary>
	public class SimJsonMonsterNameSet
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
	}
}
