namespace Simulation
{
	/// <summary>
	/// ダイアログのボタン番号（１から。「いいえ」「はい」ダイアログは No=1, Yes=2: SimSeqMessageDialog.CreateYesNo）
	/// </summary>
	public static class SimUIDialog
	{
		public enum Event
		{
			None,
			No,
			Yes,
		}
		public enum Result
		{
			None,
			No,
			Yes,
		}
	}
}
