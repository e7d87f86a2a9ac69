/*
 * Four-byte channel binding made of a channel number, an attribute byte and a 16-bit pad.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_BIND_CH
	{
		
		public byte chno;
		
		public byte attr;
		
		public ushort pad;
	}
}
