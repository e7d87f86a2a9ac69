namespace Simulation
{
	/// <summary>
	/// An advent entry of the quest menu: its banner and title.
	/// </summary>
	public class SimJsonAdventQuestMenuData
	{
		public int bannerId;
		public string title = string.Empty;
		public int pageId;
	}
}
