/*
 * Four-byte union in which tsn and sack_tmout share offset 0, so writing one changes the other.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
	public struct SPS_ESCTP_TMROBJ_u1
	{
		
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint tsn;
		
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public uint sack_tmout;
	}
}
