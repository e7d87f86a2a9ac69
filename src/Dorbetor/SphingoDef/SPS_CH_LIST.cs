/*
 * Channel entry for native code holding a channel number, an attribute, an id and a user pointer.
 * It also carries the callback union u, a queue handle with six inline uint values of queue work,
 * and the pointer nextH.
 */
namespace Dorbetor.SphingoDef
{
    using System;
    
    
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_CH_LIST
	{
		
		public byte chno;
		
		public byte attr;
		
		public short ch_id;
		
		public System.IntPtr user_data;
		
		public SPS_CH_LIST_u u;
		
		public System.IntPtr chQueH;
		
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
		public uint[] queWork;
		
		public System.IntPtr nextH;
	}
}
