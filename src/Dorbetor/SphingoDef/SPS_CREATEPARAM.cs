/*
 * Creation parameters made of int limits and timeouts plus two strings. GSArg and RoomPasswd
 * marshal as pointers to null-terminated ANSI copies, and GSArgLen is a separate field that
 * marshalling does not fill.
 */
namespace Dorbetor.SphingoDef
{
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_CREATEPARAM
	{
		
		public int LobbyMaxUser;
		
		public int RoomMaxUser;
		
		public int MaxWatcher;
		
		public int AutoStartMin;
		
		public int AutoStartMax;
		
		public int AutoStartTmout;
		
		public int GSType;
		
		public int GSArgLen;
		
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPStr)]
		public string GSArg;
		
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.LPStr)]
		public string RoomPasswd;
	}
}
