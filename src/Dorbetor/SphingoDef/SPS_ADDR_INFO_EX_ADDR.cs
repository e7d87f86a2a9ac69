/*
 * Union in which in4 and in6 both start at offset 0, so writing one overwrites the leading bytes
 * of the other; nothing in the struct records which view holds valid data.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
	public struct SPS_ADDR_INFO_EX_ADDR
	{
		
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public SPS_IN_ADDR in4;
		
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public SPS_IN6_ADDR in6;
	}
}
