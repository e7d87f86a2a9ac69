namespace Simulation
{
	/// <summary>
	/// ダイアログのボタン番号（１から）
	/// </summary>
	public static class SimUIDialog
	{
		public enum Event
		{
			None,
			Yes,
			No,
		}
	}
}
