/*
 * Mirrors native records as managed structs so they can be marshalled to and from unmanaged
 * memory, and declares Cdecl delegate types for native callbacks. Records that chain together hold
 * IntPtr links (Prev/Next, nextH/prevH), and small Head/Tail list structs point at the ends of a
 * chain. Explicit-layout structs overlay fields at offset 0 to act as C unions. Field order and
 * sizes have to keep matching the native side, because sequential layout places fields in
 * declaration order.
 */
using System;
using System.Runtime.InteropServices;

namespace Dorbetor.SphingoDef
{
	/// <summary>
	/// Prev and Next are raw pointers, so a neighbour is read with Marshal.PtrToStructure into a
	/// copy. Changes to that copy reach native memory only after Marshal.StructureToPtr writes it
	/// back.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct SPS_TCB
	{
		public IntPtr Prev;

		public IntPtr Next;

		public sbyte status;

		public sbyte UserStatus;

		public short protocol;

		public int bind_err_count;

		public int assoc_restart_cnt;

		public uint srcSPID;

		public uint dstSPID;

		public uint lobbySPID;

		public uint roomSPID;

		public uint usrAttr;

		public IntPtr ChList;

		public IntPtr TicketmanH;

		public IntPtr pSplTcb;

		/// <summary>
		/// SizeConst 16 lays the array out inline as 16 bytes rather than as a pointer, so its
		/// length is part of the record size.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public byte[] authvector;

		public IntPtr TxBufH;

		public IntPtr TimerObj;

		public IntPtr LeaveRspPendQueH;

		/// <summary>
		/// Six uints are stored inline (24 bytes). tmngWork adds eight more (32 bytes).
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public uint[] LeaveRspPendQueWk;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public uint[] tmngWork;

		public SPS_CHANGEDIST_INFO ChangeDistInfo;
	}
	[StructLayout(LayoutKind.Sequential)]
	public struct SPS_TCB_LIST
	{
		public IntPtr Head;

		public IntPtr Tail;
	}
	[StructLayout(LayoutKind.Sequential)]
	public struct SPS_TICKETOBJ
	{
		public uint srcSPID;

		public int result;

		public int cmd;

		public ushort ticket;

		public byte chno;

		public sbyte objtype;

		public int objnum;

		/// <summary>
		/// attr, spid and time.cl_sec share the same first four bytes, so writing one of them
		/// changes the others.
		/// </summary>
		public SPS_TICKETOBJ_u u;

		public SPE_TICKET_STAT status;

		public int minbufsize;

		public int datasize;

		public IntPtr sbQueH;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
		public uint[] queWork;

		public IntPtr Prev;

		public IntPtr Next;
	}
	[StructLayout(LayoutKind.Sequential)]
	public struct SPS_TICKETOBJ_LIST
	{
		public IntPtr pHead;

		public IntPtr pTail;
	}
	/// <summary>
	/// All three members start at offset 0, so the union is as large as SPS_TKTOBJ_TIME: four ints,
	/// 16 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct SPS_TICKETOBJ_u
	{
		[FieldOffset(0)]
		public uint attr;

		[FieldOffset(0)]
		public SPS_TKTOBJ_TIME time;

		[FieldOffset(0)]
		public uint spid;
	}
	[StructLayout(LayoutKind.Sequential)]
	public struct SPS_TICKET_CTRL
	{
		public short initialize;

		public ushort NextTktNo;

		public SPS_TICKETOBJ_LIST actvList;

		public SPS_TICKETOBJ_LIST freeList;
	}
	[StructLayout(LayoutKind.Sequential)]
	public struct SPS_TKTOBJ_TIME
	{
		public int cl_sec;

		public int cl_usec;

		public int sv_sec;

		public int sv_usec;
	}
	[StructLayout(LayoutKind.Sequential)]
	public struct SPS_TMROBJ
	{
		public IntPtr nextH;

		public IntPtr prevH;

		public uint queToCount;

		public uint remainCount;

		public int stat;

		/// <summary>
		/// A delegate field marshals as a native function pointer. The delegate object must stay
		/// referenced in managed code for as long as native code may call it.
		/// </summary>
		public SPS_TMROBJ_func func;

		public IntPtr obj;

		public short queNum;

		public ushort magic;
	}
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void SPS_TMROBJ_func(IntPtr param);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void SPT_TMRMNG_CB(IntPtr param0);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void _chat_func(ref uint param0, SPE_SYS_CH_TYPE param1, IntPtr param2);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void _cmd_func(ref uint param0, SPE_SYS_CH_TYPE param1, IntPtr param2);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void _evt_func(ref uint param0, IntPtr param1);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void _login_func(ref uint param0, IntPtr param1);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void _un_chat_func(ref uint param0, SPE_SYS_CH_TYPE param1, IntPtr param2);
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public delegate void _un_cmd_func(ref uint param0, SPE_SYS_CH_TYPE param1, IntPtr param2);
	[StructLayout(LayoutKind.Sequential)]
	public struct in_addr
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
		public byte[] sin_addr;
	}
	[StructLayout(LayoutKind.Explicit)]
	public struct in_addr_S_un
	{
		[FieldOffset(0)]
		public in_addr_S_un_S_un_b S_un_b;

		[FieldOffset(0)]
		public in_addr_S_un_S_un_w S_un_w;

		[FieldOffset(0)]
		public uint S_addr;
	}
	[StructLayout(LayoutKind.Sequential)]
	public struct in_addr_S_un_S_un_b
	{
		public byte s_b1;

		public byte s_b2;

		public byte s_b3;

		public byte s_b4;
	}
	[StructLayout(LayoutKind.Sequential)]
	public struct in_addr_S_un_S_un_w
	{
		public ushort s_w1;

		public ushort s_w2;
	}
	/// <summary>
	/// The layout is 2 + 2 + 4 + 8 = 16 bytes. Under the sockets convention, sin_port and the
	/// address bytes are in network byte order.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct sockaddr_in
	{
		public short sin_family;

		public ushort sin_port;

		public in_addr sin_addr;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
		public sbyte[] sin_zero;
	}
	/// <summary>
	/// The layout is 2 + 2 + 4 + 120 = 128 bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct spSockAddrStorage
	{
		public ushort ss_family;

		public ushort __ss_align1;

		public uint __ss_align2;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 120)]
		public byte[] __ss_padding;
	}
}
