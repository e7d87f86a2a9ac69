/*
 * Defines structs with fixed byte layouts that match unmanaged memory, so data keeps the same
 * shape when it crosses the interop boundary. Every field sits at an explicit offset with Pack 1,
 * and each Size attribute states the full length. The offsets assume 4-byte pointers:
 * SPS_CH_LIST_u is 4 bytes long, and pointer fields are spaced 4 bytes apart. Some structs nest
 * others: SPS_CHANGEDIST_INFO embeds SPS_ADDR_INFO, SPS_CH_LIST embeds the callback union and
 * points to another node, and SPS_API_WORK embeds several structs.
 */
using System;
using System.Runtime.InteropServices;

using Dorbetor.SphingoDef;

namespace SphingoForUnity
{
    /// <summary>
    /// 8 bytes in total: a 4-byte transport address at 0, the port number at 4 and a 2-byte
    /// reserved field at 6.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 8)]
    public struct SPS_ADDR_INFO
    {
        [FieldOffset(0)]
        public SPT_ADDR TranspAddr;
        [FieldOffset(4)]
        public ushort portNo;
        [FieldOffset(6)]
        public short reserved;
    }

    /// <summary>
    /// 16 bytes in total: the 8-byte SPS_ADDR_INFO fills 0 to 7, so protocol starts at 8 and the
    /// destination SPID at 12.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 16)]
    public struct SPS_CHANGEDIST_INFO
    {
        [FieldOffset(0)]
        public SPS_ADDR_INFO RemoteAddr;
        [FieldOffset(8)]
        public int protocol;
        [FieldOffset(12)]
        public SPT_SPID dstSPID;
    }

    /// <summary>
    /// Three ints at offsets 0, 4 and 8, giving 12 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 12)]
    public struct SPS_BUF_INFO
    {
        [FieldOffset(0)]
        public int freeLbuf;
        [FieldOffset(4)]
        public int wholeSize;
        [FieldOffset(8)]
        public int biggestSize;
    }

    /// <summary>
    /// Acts as a union, because every member sits at offset 0. One 4-byte slot holds whichever
    /// callback pointer is in use, and writing any member overwrites all the others.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4)]
    public struct SPS_CH_LIST_u
    {
        [FieldOffset(0)]
        public IntPtr typical_func;
        [FieldOffset(0)]
        public IntPtr cmd_func;
        [FieldOffset(0)]
        public IntPtr cmd_funcN;
        [FieldOffset(0)]
        public IntPtr evt_func;
        [FieldOffset(0)]
        public IntPtr chat_func;
        [FieldOffset(0)]
        public IntPtr un_chat_func;
        [FieldOffset(0)]
        public IntPtr user_ch_func;
        [FieldOffset(0)]
        public IntPtr login_func;
        [FieldOffset(0)]
        public IntPtr loginevt_func;
    }

    /// <summary>
    /// 44-byte list node: chno and attr take one byte each, ch_id takes two, then come user data at
    /// 4, the callback union at 8, a queue pointer at 12 and work space from 16.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 44)]
    public unsafe struct SPS_CH_LIST
    {
        [FieldOffset(0)]
        public byte chno;
        [FieldOffset(1)]
        public byte attr;
        [FieldOffset(2)]
        public short ch_id;
        [FieldOffset(4)]
        public IntPtr user_data;
        [FieldOffset(8)]
        public SPS_CH_LIST_u u;
        [FieldOffset(12)]
        public SPS_SBUF_QUE* chQueH;
        /// <summary>
        /// Six uints of 4 bytes each fill offsets 16 to 39, which is why nextH starts at 40.
        /// </summary>
        [FieldOffset(16)]
        public unsafe fixed uint queWork[6];
        /// <summary>
        /// Points to another SPS_CH_LIST, which chains nodes into a list; 40 plus this 4-byte
        /// pointer gives the 44-byte total.
        /// </summary>
        [FieldOffset(40)]
        public SPS_CH_LIST* nextH;
    }

    /// <summary>
    /// 84 bytes in total. The offset gaps fix the sizes of the embedded structs: TcbList takes 8
    /// bytes, keepalive_param takes 12, and RegistSysCbks takes 40 (offsets 40 to 79).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 84)]
	public unsafe struct SPS_API_WORK
    {
        [FieldOffset(0)]
        public SPS_TCB_LIST TcbList;
        [FieldOffset(8)]
        public SPS_PORTMAN* portmanH;
        [FieldOffset(12)]
        public SPS_KEEPALIVE_PARAM keepalive_param;
        [FieldOffset(24)]
        public int ServerSema;
        /// <summary>
        /// Three uint timeouts sit side by side at offsets 28, 32 and 36.
        /// </summary>
        [FieldOffset(28)]
        public uint JoinDistTimeout;
        [FieldOffset(32)]
        public uint LoginTimeout;
        [FieldOffset(36)]
        public uint MatchTimeout;
        [FieldOffset(40)]
        public SPS_REGIST_SYSCBKS RegistSysCbks;
        /// <summary>
        /// Unlike RegistSysCbks, which is stored inline, the user callback table is held only by
        /// this pointer at 80, which ends the struct at 84.
        /// </summary>
        [FieldOffset(80)]
        public SPS_REGIST_USRCBKS* pRegistUsrCbks;
    }

    /// <summary>
    /// 12 bytes in total: a channel number byte and two reserved fields pad up to offset 4, then
    /// come the user data and a function pointer.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 12)]
    public unsafe struct SPS_CH_SETTING
    {
        [FieldOffset(0)]
        public byte chno;
        [FieldOffset(1)]
        public byte reserved1;
        [FieldOffset(2)]
        public short reserved2;
        [FieldOffset(4)]
        public IntPtr user_data;
        [FieldOffset(8)]
        public IntPtr func;
    }

    /// <summary>
    /// 4 bytes in total: a channel number byte and an attribute byte, padded out by a ushort.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4)]
    public struct SPS_BIND_CH
    {
        [FieldOffset(0)]
        public byte chno;
        [FieldOffset(1)]
        public byte attr;
        [FieldOffset(2)]
        public ushort pad;
    }

    /// <summary>
    /// 4184 bytes of fixed uint arrays: P holds 18 entries (72 bytes), S holds 1024 (4096 bytes),
    /// and iv and cv hold two each (8 bytes apiece).
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4184)]
	public unsafe struct SPS_BLFSH
	{
        [FieldOffset(0)]
        public fixed uint P[18];
        [FieldOffset(72)]
        public fixed uint S[1024];
        /// <summary>
        /// Offset 72 + 4096 places iv right after S, and cv follows 8 bytes later, so 4176 + 8
        /// gives the 4184 total.
        /// </summary>
        [FieldOffset(72 + 4096)]
        public fixed uint iv[2];
        [FieldOffset(72 + 4096 + 8)]
        public fixed uint cv[2];
    }

    /// <summary>
    /// 40 bytes in total: eight ints at offsets 0 to 28, then two sbyte pointers at 32 and 36.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 40)]
    public unsafe struct SPS_CREATEPARAM
    {
        [FieldOffset(0)]
        public int LobbyMaxUser;
        [FieldOffset(4)]
        public int RoomMaxUser;
        [FieldOffset(8)]
        public int MaxWatcher;
        [FieldOffset(12)]
        public int AutoStartMin;
        [FieldOffset(16)]
        public int AutoStartMax;
        [FieldOffset(20)]
        public int AutoStartTmout;
        [FieldOffset(24)]
        public int GSType;
        [FieldOffset(28)]
        public int GSArgLen;
        [FieldOffset(32)]
        public sbyte* GSArg;
        [FieldOffset(36)]
        public sbyte* RoomPasswd;
    }

    /// <summary>
    /// 172 bytes made of 43 four-byte fields at offsets 0 to 168. The fields are uint counters up
    /// to offset 108, and also AssocEstablishedCnt; the RTT, RTO, LastError and queue fields are
    /// signed ints.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 172)]
    public struct SPS_ESCTP_NETSTAT
    {
        [FieldOffset(0)]
        public uint SendAllocFailed;
     	[FieldOffset(4)]
        public uint RecvAllocFailed;
     	[FieldOffset(8)]
        public uint ReliableSent;
     	[FieldOffset(12)]
        public uint ReliableReceived;
     	[FieldOffset(16)]
        public uint UnreliableSent;
     	[FieldOffset(20)]
        public uint UnreliableReceived;
     	[FieldOffset(24)]
        public uint SackReceived;
     	[FieldOffset(28)]
        public uint SackSend;
     	[FieldOffset(32)]
        public uint FragmReceived;
     	[FieldOffset(36)]
        public uint PeerRwndOver;
     	[FieldOffset(40)]
        public uint ActiveAborts;
     	[FieldOffset(44)]
        public uint PassiveAborts;
     	[FieldOffset(48)]
        public uint FastRetranses;
     	[FieldOffset(52)]
        public uint TimerRetranses;
     	[FieldOffset(56)]
        public uint InitTimeover;
     	[FieldOffset(60)]
        public uint CookEchoTimeover;
     	[FieldOffset(64)]
        public uint ShutdownTimeover;
     	[FieldOffset(68)]
        public uint RetransTimeover;
     	[FieldOffset(72)]
        public uint ShutAckTimeover;
     	[FieldOffset(76)]
        public uint MaxGaps;
     	[FieldOffset(80)]
        public uint GapOverflow;
     	[FieldOffset(84)]
        public uint DupTsn;
     	[FieldOffset(88)]
        public uint AbandonedSend;
     	[FieldOffset(92)]
        public uint AbandonedRecv;
     	[FieldOffset(96)]
        public uint IllegalPktRecv;
     	[FieldOffset(100)]
        public uint IllegalPktSend;
     	[FieldOffset(104)]
        public uint RelOedererErr;
     	[FieldOffset(108)]
        public uint UnrelOedererErr;
     	[FieldOffset(112)]
        public int RTTMax;
     	[FieldOffset(116)]
        public int RTTMin;
     	[FieldOffset(120)]
        public uint AssocEstablishedCnt;
     	[FieldOffset(124)]
        public int LastError;
     	[FieldOffset(128)]
        public int RTO;
     	[FieldOffset(132)]
        public int RTOMax;
     	[FieldOffset(136)]
        public int RTOMin;
     	/// <summary>
     	/// Queue figures come in count and size pairs (TxQ, BndlQ, ReTxQ, RaQ), and each pair takes
     	/// 8 bytes.
     	/// </summary>
     	[FieldOffset(140)]
        public int TxQnum;
     	[FieldOffset(144)]
        public int TxQsize;
     	[FieldOffset(148)]
        public int BndlQnum;
     	[FieldOffset(152)]
        public int BndlQsize;
     	[FieldOffset(156)]
        public int ReTxQnum;
     	[FieldOffset(160)]
        public int ReTxQsize;
     	[FieldOffset(164)]
        public int RaQnum;
     	[FieldOffset(168)]
        public int RaQsize;
    }
}
