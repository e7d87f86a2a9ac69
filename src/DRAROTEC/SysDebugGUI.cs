/*
 * Static onGUI event, preset empty so invoking it needs no null check.
 */
namespace DRAROTEC
{
	/// <summary>
	/// DebugのOnGUI紐付け
	/// </summary>
	public class SysDebugGUI : SysSingletonBase<SysDebugGUI>
	{
		public static event System.Action onGUI = () =>
		{
		};
	}
}
