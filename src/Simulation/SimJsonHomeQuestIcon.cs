namespace Simulation
{
	/// <summary>
	/// The quest icon on the home screen: its kind, message and monster, or hidden.
	/// </summary>
	public class SimJsonHomeQuestIcon
	{
		public int type;
		public string message = string.Empty;
		public bool hide;
		public int monsterId;
	}
}
