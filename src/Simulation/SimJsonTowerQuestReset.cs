namespace Simulation
{
	/// <summary>
	/// Envelope for the reset call; it holds only status fields.
	/// </summary>
	public class SimJsonTowerQuestReset
	{
		public int		res	= 0;
		public string	msg	= string.Empty;
		public int		stat	= 0;
	}
}
