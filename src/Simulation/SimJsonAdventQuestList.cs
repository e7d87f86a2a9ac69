namespace Simulation
{
	/// <summary>
	/// Advent quest list reply: the pages, the last page shown, and the quest just cleared with its cut-in.
	/// </summary>
	public class SimJsonAdventQuestList
	{
		public int res;
		public string msg = string.Empty;
		public int stat;
		public string hash = string.Empty;
		public SimJsonAdventQuestPage[] page = new SimJsonAdventQuestPage[0];
		public int lastPage;
		public int cleared;
		public int cutin;
	}
}
