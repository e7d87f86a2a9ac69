namespace DRAROTEC
{
	/// <summary>
	/// 2DUIの表示・非表示コマンドの引数（Simulation.SimWindowChangeType の Open, Close と同じ値）
	/// </summary>
	public enum SysUIPanelCmd
	{
		Show2d = 7,
		Hide2d = 8
	}
}
