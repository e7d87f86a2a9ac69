/*
 * Timer object made of a pointer, an int type and a four-byte union u1, followed by an inline work
 * block of eight uint values (32 bytes).
 */
namespace Dorbetor.SphingoDef
{
    using System;
    
    
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_ESCTP_TMROBJ
	{
		
		public System.IntPtr pobj;
		
		public int type;
		
		public SPS_ESCTP_TMROBJ_u1 u1;
		
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=8)]
		public uint[] work;
	}
}
