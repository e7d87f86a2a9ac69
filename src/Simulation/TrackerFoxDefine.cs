namespace Simulation
{
	/// <summary>
	/// Result points (LTV ids) sent through SysFoxWrapper.sendLtv; bell is the one that
	/// SimHomeQuestTutorialWindow sends at the tutorial's end.
	/// </summary>
	public class TrackerFoxDefine
	{
		public enum LtvChannel
		{
			bell = 5288,	// 呼び鈴編開始
		}
	}
}
