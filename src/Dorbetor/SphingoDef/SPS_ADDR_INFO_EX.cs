/*
 * Family-tagged address made of a one-byte length, a one-byte family and a 16-bit port, followed
 * by the shared in4/in6 address storage.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_ADDR_INFO_EX
	{
		
		public byte aiLength;
		
		public byte aiFamily;
		
		public ushort aiPort;
		
		public SPS_ADDR_INFO_EX_ADDR aiAddr;
	}
}
