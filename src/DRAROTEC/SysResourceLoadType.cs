/*
 * Resource load modes, numbered zero to two: Immediate, Async, AsyncEntire.
 */
namespace DRAROTEC
{
	public enum SysResourceLoadType
	{
		Immediate,
		Async,
		AsyncEntire
	}
}
