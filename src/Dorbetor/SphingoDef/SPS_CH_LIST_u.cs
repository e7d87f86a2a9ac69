/*
 * Holds one channel callback as a single pointer-sized slot, together with the StdCall delegate
 * types that such addresses are called through. All nine fields sit at offset 0, so the struct is
 * one IntPtr wide, and setting any field changes what every other field reads. To install a
 * managed handler, Marshal.GetFunctionPointerForDelegate turns a delegate into the pointer stored
 * here. To call a stored pointer, Marshal.GetDelegateForFunctionPointer turns it back into a
 * delegate of the matching type.
 */
namespace Dorbetor.SphingoDef
{
    using System;
    
    
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Explicit)]
	public struct SPS_CH_LIST_u
	{
		
		/// <summary>
		/// Raw pointer view of the same slot that the callbacks below share.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public System.IntPtr typical_func;
		
		/// <summary>
		/// Each callback is held as a function pointer of the delegate type below of its name:
		/// cmd_funcN of the three-argument SPS_CH_LIST_u_cmd_func, while _cmd_funcN of the
		/// two-argument one.
		/// </summary>
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public System.IntPtr cmd_funcN;
		
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public System.IntPtr _cmd_funcN;
		
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public System.IntPtr _evt_func;
		
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public System.IntPtr _chat_func;
		
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public System.IntPtr _un_chat_func;
		
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public System.IntPtr _user_ch_func;
		
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public System.IntPtr _login_func;
		
		[System.Runtime.InteropServices.FieldOffsetAttribute(0)]
		public System.IntPtr _loginevt_func;
	}

    /// <summary>
    /// A delegate that has been turned into a pointer must stay referenced from managed code for as
    /// long as native code may call it, because the garbage collector does not track the pointer
    /// copy.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void SPS_CH_LIST_u_chat_func(System.IntPtr param0, SPE_SYS_CH_TYPE param1, System.IntPtr param2);

    /// <summary>
    /// Has the same three-parameter shape as the chat and un_chat types, so a pointer made from any
    /// of the three has an identical StdCall signature.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void SPS_CH_LIST_u_cmd_func(System.IntPtr param0, SPE_SYS_CH_TYPE param1, System.IntPtr param2);

    /// <summary>
    /// Has the same two-pointer shape as SPS_CH_LIST_u_evt_func below.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void SPS_CH_LIST_u_cmd_funcN(System.IntPtr param0, System.IntPtr param1);

    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void SPS_CH_LIST_u_evt_func(System.IntPtr param0, System.IntPtr param1);

    /// <summary>
    /// The ref makes the first parameter the address of a pointer-sized cell, which the callee can
    /// overwrite for the caller; SPS_CH_LIST_u_loginevt_func has the same shape.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void SPS_CH_LIST_u_login_func(ref System.IntPtr param0, System.IntPtr param1);

    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void SPS_CH_LIST_u_loginevt_func(ref System.IntPtr param0, System.IntPtr param1);

    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void SPS_CH_LIST_u_un_chat_func(System.IntPtr param0, SPE_SYS_CH_TYPE param1, System.IntPtr param2);

    /// <summary>
    /// Its middle parameter is a plain 32-bit int, unlike the SPE_SYS_CH_TYPE parameter of the chat
    /// and cmd shapes.
    /// </summary>
    [System.Runtime.InteropServices.UnmanagedFunctionPointerAttribute(System.Runtime.InteropServices.CallingConvention.StdCall)]
    public delegate void SPS_CH_LIST_u_user_ch_func(System.IntPtr param0, int param1, System.IntPtr param2);
}
