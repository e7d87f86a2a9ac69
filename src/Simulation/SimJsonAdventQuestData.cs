namespace Simulation
{
	/// <summary>
	/// One advent quest cage: its monster and banner, the keys it takes, clears and tries left, and its quests.
	/// </summary>
	public class SimJsonAdventQuestData
	{
		public int monsterId;
		public int bannerId;
		public int key;
		public int numClear;
		public int remain;
		public SimJsonQuestSimpleData[] questData = new SimJsonQuestSimpleData[0];
	}
}
