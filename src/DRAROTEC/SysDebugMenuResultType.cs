/*
 * Results a debug menu step can report, with None as zero.
 */
namespace DRAROTEC
{
	public enum SysDebugMenuResultType
	{
		None,
		Back,
		Next,
		Swap,
		Top
	}
}
