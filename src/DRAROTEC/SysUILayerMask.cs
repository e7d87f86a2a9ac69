/*
 * Each mask is 1 shifted by its SysUILayerId; All ORs the four.
 */
namespace DRAROTEC
{
	public enum SysUILayerMask : uint
	{
		Debug = 268435456u,
		System = 536870912u,
		Dialog = 1073741824u,
		Main = 2147483648u,
		All = 4026531840u
	}
}
