/*
 * Join event payload made of object SPID, user SPID and user attribute, all three uint.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_EVT_JOIN
	{
		
		public uint objSPID;
		
		public uint userSPID;
		
		public uint userAttr;
	}
}
