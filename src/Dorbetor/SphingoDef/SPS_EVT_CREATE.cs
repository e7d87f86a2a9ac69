/*
 * Create event payload with the object SPID and attribute, both uint.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_EVT_CREATE
	{
		
		public uint objSPID;
		
		public uint objAttr;
	}
}
