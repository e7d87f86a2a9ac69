/*
 * Per-association control block mirrored from native memory. It holds the Prev and Next pointers,
 * tags, local and peer addresses, timer state, sequence counters, window sizes and several queue
 * handles. Queue handles sit beside inline six-uint work arrays, and TsnGapManH sits beside the
 * TsnGapWork array. Fields are sequential, so every IntPtr and array moves the offsets after it.
 */
namespace Dorbetor.SphingoDef
{
    using System;
    
    
	[System.Runtime.InteropServices.StructLayoutAttribute(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct SPS_ESCTP_TCB
	{
		
		public System.IntPtr Prev;
		
		public System.IntPtr Next;
		
		public int InternalStat;
		
		public int MaxIOBound;
		
		public uint VTag;
		
		public uint PeerVTag;
		
		public uint LocalTieTag;
		
		public uint PeerTieTag;
		
		/// <summary>
		/// Both addresses and EsctpTimer are embedded by value rather than pointed to, so their
		/// full size lies inside this struct.
		/// </summary>
		public SPS_ADDR_INFO_EX LocalAddr;
		
		public SPS_ADDR_INFO_EX PeerAddr;
		
		public SPS_ESCTP_TIMER EsctpTimer;
		
		public uint Tsn;
		
		public uint ExpectCTsn;
		
		public uint NextRcvTsn;
		
		public short GapBorn;
		
		public sbyte RcvDupTsn;
		
		public sbyte SackPostpone;
		
		public int RemoteWndwSz;
		
		public int CreateAssocRetryCnt;
		
		public System.IntPtr TxBufH;
		
		public System.IntPtr pLlTcb;
		
		public System.IntPtr pUlTcb;
		
		public System.IntPtr TxQH;
		
		public System.IntPtr BundleQH;
		
		public System.IntPtr ReTxQH;
		
		public System.IntPtr RaRxQH;
		
		public System.IntPtr StateCookieDataH;
		
		/// <summary>
		/// Each SizeConst=6 uint array occupies 24 bytes inline.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
		public uint[] BundleQWk;
		
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
		public uint[] ReTxQWk;
		
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
		public uint[] RaRxQWk;
		
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
		public uint[] SCQWk;
		
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=6)]
		public uint[] TxQWk;
		
		public System.IntPtr ordH;
		
		public System.IntPtr pOrdWork;
		
		public int AssocLocalWndwSz;
		
		public System.IntPtr TsnGapManH;
		
		/// <summary>
		/// 54 IntPtr entries take 216 bytes in a 32-bit process and 432 bytes in a 64-bit one, so
		/// the size of this struct depends on process bitness.
		/// </summary>
		[System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst=54)]
		public System.IntPtr[] TsnGapWork;
	}
}
