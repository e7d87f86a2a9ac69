/*
 * Destination change data made of a remote extended address, an int protocol and the uint dstSPID.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_CHANGEDIST_INFO
	{
		
		public SPS_ADDR_INFO_EX RemoteAddr;
		
		public int protocol;
		
		public uint dstSPID;
	}
}
