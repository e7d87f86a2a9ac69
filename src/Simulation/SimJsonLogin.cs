namespace Simulation
{
	/// <summary>
	/// Reply of the login request: the tutorial the player is on (0 once it is over), the optional
	/// tutorials still to show, and the asset version to use ("0" or empty keeps the current one).
	/// </summary>
	public class SimJsonLogin
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public int nextTutorialId;
		public int[] optTutorialIds = new int[0];
		public string assetVersion = string.Empty;
	}
}
