/*
 * Flag and signed retransmit limit take two bytes, then two padding bytes put RTOMax at offset 4,
 * for 12 bytes in total.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_ESCTP_CONFIG_ARG
	{
		
		public byte Flag;
		
		public sbyte MaxRetrans;
		
		public int RTOMax;
		
		public int RTOMin;
	}
}
