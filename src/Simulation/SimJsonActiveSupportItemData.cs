namespace Simulation
{
	/// <summary>
	/// The support item in effect: its item, the time (ms) and uses left, and its message.
	/// </summary>
	public class SimJsonActiveSupportItemData
	{
		public int itemId;
		public long limitTime;
		public int limitNum;
		public string message = string.Empty;
	}
}
