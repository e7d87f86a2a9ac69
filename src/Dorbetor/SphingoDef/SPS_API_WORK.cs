/*
 * Sequential work block holding an inline TCB list, a port manager handle, keepalive parameters,
 * the int ServerSema and three uint timeouts. System callbacks are embedded by value in
 * RegistSysCbks, while user callbacks are reached through the pointer pRegistUsrCbks.
 */
namespace Dorbetor.SphingoDef
{
    using System;
    
    
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_API_WORK
	{
		
		public SPS_TCB_LIST TcbList;
		
		public System.IntPtr portmanH;
		
		public SPS_KEEPALIVE_PARAM keepalive_param;
		
		public int ServerSema;
		
		public uint JoinDistTimeout;
		
		public uint LoginTimeout;
		
		public uint MatchTimeout;
		
		public SPS_REGIST_SYSCBKS RegistSysCbks;
		
		public System.IntPtr pRegistUsrCbks;
	}
}
