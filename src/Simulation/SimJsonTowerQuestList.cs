namespace Simulation
{
	/// <summary>
	/// Response envelope: res, msg and stat are read by the request's status getters; questData
	/// holds the towers.
	/// </summary>
	public class SimJsonTowerQuestList
	{
		public int		res	= 0;
		public string	msg	= string.Empty;
		public int		stat	= 0;
		public SimJsonTowerQuestData[]	questData	= new SimJsonTowerQuestData[0];
	}
}
