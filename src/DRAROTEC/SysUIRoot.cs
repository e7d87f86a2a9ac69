namespace DRAROTEC
{
	/// <summary>
	/// UIのルート（シーンを越えて残り、起動時に作り直される）
	/// </summary>
	public class SysUIRoot : SysSingletonBase<SysUIRoot>
	{
	}
}
