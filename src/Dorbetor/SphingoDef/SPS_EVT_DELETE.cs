/*
 * Delete event payload holding only an object SPID as a uint.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_EVT_DELETE
	{
		
		public uint objSPID;
	}
}
