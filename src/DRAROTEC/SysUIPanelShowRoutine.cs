namespace DRAROTEC
{
	/// <summary>
	/// ビューの表示・非表示コマンドの引数で、開閉のアニメーションを求めるもの（Simulation.SimWindowChangeType の Open, Close と同じ値）
	/// </summary>
	public enum SysUIPanelShowRoutine
	{
		Show = 7,
		Hide = 8
	}
}
