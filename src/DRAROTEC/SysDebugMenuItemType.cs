/*
 * Kinds of debug menu entry: toggle, text, button or child window.
 */
namespace DRAROTEC
{
	public enum SysDebugMenuItemType
	{
		ToggleValue,
		TextValue,
		ButtonValue,
		ChildWindow
	}
}
