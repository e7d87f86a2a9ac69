namespace Simulation
{
	/// <summary>
	/// A menu kept shut on the home screen, and the mission whose clearing opens it.
	/// </summary>
	public class SimJsonMenuLimitData
	{
		public int menuId;
		public int releaseMissionNo;
	}
}
