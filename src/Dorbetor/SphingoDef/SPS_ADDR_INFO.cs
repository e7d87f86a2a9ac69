/*
 * Eight-byte native address: a 32-bit address, a 16-bit port and a 16-bit reserved field, with no
 * padding between them.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_ADDR_INFO
	{
		
		public uint TranspAddr;
		
		public ushort portNo;
		
		public short reserved;
	}
}
