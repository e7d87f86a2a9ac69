/*
 * Abort event payload holding a single int reason code.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_EVT_ABORT
	{
		
		public int reason;
	}
}
