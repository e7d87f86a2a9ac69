/*
 * TSN range from GapStartTsn to GapEndTsn, with nextGb and prevGb pointers into native memory.
 */
namespace Dorbetor.SphingoDef
{
    using System;
    
    
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_ESCTP_TSN_GAP
	{
		
		public uint GapStartTsn;
		
		public uint GapEndTsn;
		
		public System.IntPtr nextGb;
		
		public System.IntPtr prevGb;
	}
}
