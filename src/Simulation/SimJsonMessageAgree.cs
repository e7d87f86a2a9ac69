namespace Simulation
{
	/// <summary>
	/// Reply to a notice read.
	/// </summary>
	public class SimJsonMessageAgree
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
	}
}
