/*
 * Gap bookkeeping made of minimum and maximum TSN bounds, the MaxGaps and NumGaps ints, and the
 * FreeList and GapList pointers.
 */
namespace Dorbetor.SphingoDef
{
    using System;
    
    
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_ESCTP_TSN_GAPMAN
	{
		
		public uint MinTsn;
		
		public uint MaxTsn;
		
		public int MaxGaps;
		
		public int NumGaps;
		
		public System.IntPtr FreeList;
		
		public System.IntPtr GapList;
	}
}
