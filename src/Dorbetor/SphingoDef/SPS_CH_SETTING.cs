/*
 * Channel setting holding a channel number, two reserved fields, a user pointer and a callback.
 * The delegate field func is marshalled as a StdCall function pointer, so the delegate must stay
 * referenced while native code can call it.
 */
namespace Dorbetor.SphingoDef
{
    using System;
    
    
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_CH_SETTING
	{
		
		public byte chno;
		
		public byte reserved1;
		
		public short reserved2;
		
		public System.IntPtr user_data;
		
		public SPS_CH_SETTING_func func;
	}

    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void SPS_CH_SETTING_func(ref uint param0, byte param1, System.IntPtr param2);
}
