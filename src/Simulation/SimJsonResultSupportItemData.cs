namespace Simulation
{
	/// <summary>
	/// A support item used in the quest, shown on the result: its message and whether it raised gold or experience.
	/// </summary>
	public class SimJsonResultSupportItemData
	{
		public int itemId;
		public string message = string.Empty;
		public bool isGoldUp;
		public bool isExpUp;
	}
}
