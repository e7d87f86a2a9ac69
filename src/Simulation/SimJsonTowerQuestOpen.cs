namespace Simulation
{
	/// <summary>
	/// Envelope for the open call; it holds only status fields.
	/// </summary>
	public class SimJsonTowerQuestOpen
	{
		public int		res	= 0;
		public string	msg	= string.Empty;
		public int		stat	= 0;
	}
}
