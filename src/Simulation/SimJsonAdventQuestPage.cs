namespace Simulation
{
	/// <summary>
	/// One advent page: its key item and how many the player holds, its quests and its super quest.
	/// </summary>
	public class SimJsonAdventQuestPage
	{
		public int id;
		public string title = string.Empty;
		public int itemId;
		public int numItem;
		public SimJsonAdventQuestData[] questData = new SimJsonAdventQuestData[0];
		public SimJsonSuperAdventQuestData superQuestData = new SimJsonSuperAdventQuestData();
	}
}
