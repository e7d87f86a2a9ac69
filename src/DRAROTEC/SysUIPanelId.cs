/*
 * Panel ids; built-ins take 0 to 4, and UserBegin starts at 100.
 */
namespace DRAROTEC
{
	public enum SysUIPanelId
	{
		None,
		Debug,
		System,
		Dialog,
		Main,
		UserBegin = 100
	}
}
