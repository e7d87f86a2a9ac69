/*
 * Declares fixed-layout unsafe structs whose explicit byte offsets and sizes set out a packed
 * memory layout, so managed code can read and write those bytes through pointers. Offsets step by
 * four between pointer and IntPtr fields, so every layout assumes 4-byte pointers. Records refer
 * to one another by raw pointers: buffers chain through queues, and control blocks chain through
 * Prev/Next or Head/Tail pairs. Several structs overlay fields at one offset, so one block of
 * bytes is read as whichever variant was written. No logic lives here, and each embedded struct's
 * Size must equal the gap its outer struct leaves for it.
 */
using System;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
    /// <summary>
    /// A 128-byte buffer record. Pack = 1 with explicit offsets means no padding is added, so
    /// reserved bytes are spelled out by hand to keep later fields on 4-byte boundaries.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 128)]
    public unsafe struct SPS_SBUF
    {
        
        /// <summary>
        /// The first four pointers form two separate doubly linked chains, one through frgmnt links
        /// and one through packet links, so a buffer can sit in both chains at once.
        /// </summary>
        [FieldOffset(0)]
        public SPS_SBUF* frgmntNextH;
        
        [FieldOffset(4)]
        public SPS_SBUF* frgmntPrevH;
        
        [FieldOffset(8)]
        public SPS_SBUF* packetNextH;
        
        [FieldOffset(12)]
        public SPS_SBUF* packetPrevH;
        
        /// <summary>
        /// bufS and curS are each an 8-byte address-plus-size pair, at offsets 16 and 24.
        /// </summary>
        [FieldOffset(16)]
        public SPS_SBUF_CK bufS;
        
        [FieldOffset(24)]
        public SPS_SBUF_CK curS;
        
        [FieldOffset(32)]
        public uint* workP;
        
        [FieldOffset(36)]
        public SPS_SBUF* coSbufH;
        
        [FieldOffset(40)]
        public short sackSize;
        
        [FieldOffset(42)]
        public ushort flags;
        
        /// <summary>
        /// A 56-byte union, from offset 44 up to 100, whose meaning depends on which variant the
        /// buffer's owner uses.
        /// </summary>
        [FieldOffset(44)]
        public SPS_SBUF_uwk uwk;
        
        [FieldOffset(100)]
        public int rwnd_decrease;
        
        [FieldOffset(104)]
        public uint ch_attr;
        
        [FieldOffset(108)]
        public byte ch;
        
        /// <summary>
        /// Three padding bytes follow the one-byte ch at 108, so fromaddr lands on offset 112.
        /// </summary>
        [FieldOffset(109)]
        public fixed byte reserved[3];
        
        [FieldOffset(112)]
        public uint fromaddr;
        
        [FieldOffset(116)]
        public uint toaddr;
        
        [FieldOffset(120)]
        public ushort fromport;
        
        [FieldOffset(122)]
        public ushort toport;
        
        /// <summary>
        /// The last field ends at 124 + 4 = 128, which equals the declared Size.
        /// </summary>
        [FieldOffset(124)]
        public uint* tcbH;
    }
    
    /// <summary>
    /// An address and a byte count, 4 bytes each.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 8)]
    public unsafe struct SPS_SBUF_CK
    {
        
        [FieldOffset(0)]
        public byte* adrP;
        
        [FieldOffset(4)]
        public int size;
    }
    
    /// <summary>
    /// A 24-byte queue header. nextH and prevH link queue headers to each other, while headH and
    /// tailH point at the first and last SPS_SBUF in the queue.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 24)]
    public unsafe struct SPS_SBUF_QUE
    {
        
        [FieldOffset(0)]
        public SPS_SBUF_QUE* nextH;
        
        [FieldOffset(4)]
        public SPS_SBUF_QUE* prevH;
        
        [FieldOffset(8)]
        public SPS_SBUF* headH;
        
        [FieldOffset(12)]
        public SPS_SBUF* tailH;
        
        /// <summary>
        /// Two separate counters, one named for buffers and one for data, so they can differ for
        /// the same queue.
        /// </summary>
        [FieldOffset(16)]
        public int numSbuf;
        
        [FieldOffset(20)]
        public int numData;
    }
    
    /// <summary>
    /// One 24-byte variant of the SPS_SBUF_uwk union. Bytes from 20 onward, where psack sits, fall
    /// within the union's 56 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 24)]
    public unsafe struct SPS_SBUF_UWK_ESCTP
    {
        
        [FieldOffset(0)]
        public uint time_sent;
        
        [FieldOffset(4)]
        public uint tsn;
        
        [FieldOffset(8)]
        public sbyte retrans_cnt;
        
        [FieldOffset(9)]
        public sbyte TsnMissinCnt;
        
        [FieldOffset(10)]
        public short RUboundary;
        
        [FieldOffset(12)]
        public ushort frgCnt;
        
        [FieldOffset(14)]
        public ushort chsn;
        
        [FieldOffset(16)]
        public byte flag;
        
        /// <summary>
        /// Three padding bytes after the one-byte flag at 16 put psack on offset 20.
        /// </summary>
        [FieldOffset(17)]
        public fixed byte pad[3];
        
        [FieldOffset(20)]
        public uint* psack;
    }
    
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4)]
    public unsafe struct SPS_SBUF_UWK_SGSL
    {
        
        [FieldOffset(0)]
        public int pad;
    }
    
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4)]
    public unsafe struct SPS_SBUF_UWK_SIF
    {
        
        [FieldOffset(0)]
        public SPS_SBUF* save_rcv_sfh;
    }
    
    /// <summary>
    /// Its fields are private and no member here exposes them, so code outside the struct reaches
    /// these bytes only through the union's raw memory.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 20)]
    public unsafe struct SPS_SBUF_UWK_SPL
    {
        
        [FieldOffset(0)]
        private uint srcSPID;
        
        [FieldOffset(4)]
        private uint dstSPID;
        
        [FieldOffset(8)]
        private byte cmd;
        
        [FieldOffset(9)]
        private sbyte read_status;
        
        [FieldOffset(10)]
        private short minbufsize;
        
        [FieldOffset(12)]
        private int datasize;
        
        [FieldOffset(16)]
        private int length;
    }
    
    /// <summary>
    /// Holds two complete SPS_SBUF_QUE headers inline rather than by pointer. The first spans 8 to
    /// 32 and the second spans 32 to 56, each matching the queue's 24-byte Size.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 64)]
    public unsafe struct SPS_SBUF_WORK
    {
        
        [FieldOffset(0)]
        public SPS_SBUF_WORK* nextH;
        
        [FieldOffset(4)]
        public SPS_SBUF_WORK* prevH;
        
        [FieldOffset(8)]
        public SPS_SBUF_QUE spLfreeQueS;
        
        [FieldOffset(32)]
        public SPS_SBUF_QUE spCfreeQueS;
        
        [FieldOffset(56)]
        public SPS_MALC_HEAP* sbHeapH;
        
        [FieldOffset(60)]
        public short numLbuf;
        
        [FieldOffset(62)]
        public short workFlag;
    }
    
    /// <summary>
    /// All variants start at offset 0, so writing one overwrites the others. pad holds 14 ints,
    /// which is 56 bytes and sets the union's size; the largest variant, the ESCTP one at 24 bytes,
    /// fits well inside.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 56)]
    public unsafe struct SPS_SBUF_uwk
    {
        
        [FieldOffset(0)]
        public fixed int pad[14];
        
        [FieldOffset(0)]
        public SPS_SBUF_UWK_SIF sbf_uwk_sif;
        
        [FieldOffset(0)]
        public SPS_SBUF_UWK_ESCTP sbf_uwk_esctp;
        
        [FieldOffset(0)]
        public SPS_SBUF_UWK_SGSL sbf_uwk_sgsl;
        
        [FieldOffset(0)]
        public SPS_SBUF_UWK_SPL sbf_uwk_spl;
    }
    
    /// <summary>
    /// reserved fills the two bytes after the 16-bit port, so signature starts on a 4-byte boundary
    /// at 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 16)]
    public unsafe struct SPS_SETPINGTARGET
    {
        
        [FieldOffset(0)]
        public uint remote_addr;
        
        [FieldOffset(4)]
        public ushort remote_port;
        
        [FieldOffset(6)]
        public ushort reserved;
        
        [FieldOffset(8)]
        public uint signature;
        
        [FieldOffset(12)]
        public int timeout;
    }
    
    /// <summary>
    /// A 4-byte count followed by a 512-byte raw buffer, giving 516 in total.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 516)]
    public unsafe struct SPS_SGSL_BIND_LIST
    {
        
        [FieldOffset(0)]
        public int num;
        
        [FieldOffset(4)]
        public fixed byte bindChArray_buf[512];
    }
    
    /// <summary>
    /// bfS fills the 4184 bytes from 4 to 4188, so SPS_BLFSH must be exactly that size for the
    /// declared Size to hold.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4188)]
    public unsafe struct SPS_SGSL_CRYPT
    {
        
        [FieldOffset(0)]
        public int cryptFlag;
        
        [FieldOffset(4)]
        public SPS_BLFSH bfS;
    }
    
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4328)]
    public unsafe struct SPS_SGSL_TCB
    {
        private const int SPD_TMRMNG_WORKSIZE = 32;
        
        [FieldOffset(0)]
        public SPS_ESCTP_TCB* pEsctpTcb;
        
        [FieldOffset(4)]
        public SPS_SIF_TCB* pSifTcb;
        
        [FieldOffset(8)]
        public IntPtr pUlTcb;
        
        [FieldOffset(12)]
        public SPS_SBUF_WORK* TxBufH;
        
        [FieldOffset(16)]
        public SPS_SBUF_QUE* TxQH;
        
        /// <summary>
        /// Six uints make 24 bytes, the same as SPS_SBUF_QUE's declared Size. The same 6-uint
        /// pattern recurs in the other control blocks.
        /// </summary>
        [FieldOffset(20)]
        public fixed uint TxQWk[6];
        
        [FieldOffset(44)]
        public int transport;
        
        [FieldOffset(48)]
        public SPS_TMROBJ* recvTimer;
        
        [FieldOffset(52)]
        public SPS_TMROBJ* sendTimer;
        
        [FieldOffset(56)]
        public uint RecvInterval;
        
        [FieldOffset(60)]
        public uint SendInterval;
        
        [FieldOffset(64)]
        public int RetryKeepAlive;
        
        [FieldOffset(68)]
        public short SendCounter;
        
        [FieldOffset(70)]
        public short reserved;
        
        /// <summary>
        /// The embedded crypt block spans 72 to 72 + 4188 = 4260, which is why lastStat sits at
        /// exactly 4260.
        /// </summary>
        [FieldOffset(72)]
        public SPS_SGSL_CRYPT crypt;
        
        [FieldOffset(4260)]
        public int lastStat;
        
        /// <summary>
        /// Sixteen uints are 64 bytes, so 4264 + 64 = 4328, the declared Size.
        /// </summary>
        [FieldOffset(4264)]
        public fixed uint tmngWork[16];
    }
    
    /// <summary>
    /// msg takes 15 bytes, from 4 to 18, which is one more than SPD_SIF_MAX_ERRMSGLEN. Byte 19 is
    /// left unused, so protocol starts at 20.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 36)]
    public unsafe struct SPS_SIF_LASTERR
    {
        public const int SPD_SIF_MAX_ERRMSGLEN = 14;
        
        [FieldOffset(0)]
        public int ErrNo;
        
        [FieldOffset(4)]
        public fixed sbyte msg[15];
        
        [FieldOffset(20)]
        public int protocol;
        
        [FieldOffset(24)]
        public uint local_addr;
        
        [FieldOffset(28)]
        public uint remote_addr;
        
        [FieldOffset(32)]
        public ushort local_port;
        
        [FieldOffset(34)]
        public ushort remote_port;
    }
    
    /// <summary>
    /// Instances link into a doubly linked chain through Prev and Next at the end of the record.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 148)]
    public unsafe struct SPS_SIF_TCB
    {
        
        [FieldOffset(0)]
        public int TcpReadPhase;
        
        [FieldOffset(4)]
        public int InternalStat;
        
        [FieldOffset(8)]
        public int sockd;
        
        [FieldOffset(12)]
        public int LastError;
        
        /// <summary>
        /// Each address field fills a 16-byte slot: local_addr from 16 to 32 and remote_addr from
        /// 32 to 48.
        /// </summary>
        [FieldOffset(16)]
        public spSockAddrIn local_addr;
        
        [FieldOffset(32)]
        public spSockAddrIn remote_addr;
        
        [FieldOffset(48)]
        public int RecvPhase;
        
        [FieldOffset(52)]
        public byte* prcvbuf;
        
        [FieldOffset(56)]
        public int remain_rcv_sz;
        
        [FieldOffset(60)]
        public SPS_SBUF_QUE* save_rcv_sbhQH;
        
        [FieldOffset(64)]
        public fixed uint save_rcv_sbquewk[6];
        
        /// <summary>
        /// A 4-byte inline buffer, so the following pointer stays at offset 92.
        /// </summary>
        [FieldOffset(88)]
        public fixed sbyte SgslHeaderBuf[4];
        
        [FieldOffset(92)]
        public SPS_SBUF_QUE* TxQH;
        
        [FieldOffset(96)]
        public fixed uint TxQueWork[6];
        
        [FieldOffset(120)]
        public uint* pUlTcb;
        
        [FieldOffset(124)]
        public int SockRcvBufSz;
        
        [FieldOffset(128)]
        public int Protocol;
        
        [FieldOffset(132)]
        public uint connectReqTime;
        
        [FieldOffset(136)]
        public uint connectTimeout;
        
        [FieldOffset(140)]
        public SPS_SIF_TCB* Prev;
        
        [FieldOffset(144)]
        public SPS_SIF_TCB* Next;
    }
    
    /// <summary>
    /// Points out to the SGSL control block, a bind list and a send-buffer work area, and keeps an
    /// inline pending-send queue work area at 28 to 52.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 72)]
    public unsafe struct SPS_SPL_TCB
    {
        
        [FieldOffset(0)]
        public int SplStatus;
        
        [FieldOffset(4)]
        public uint fromaddr;
        
        [FieldOffset(8)]
        public uint toaddr;
        
        [FieldOffset(12)]
        public ushort fromport;
        
        [FieldOffset(14)]
        public ushort toport;
        
        [FieldOffset(16)]
        public int protocol;
        
        [FieldOffset(20)]
        public short server;
        
        [FieldOffset(22)]
        public short logincmd;
        
        [FieldOffset(24)]
        public SPS_SBUF_QUE* SendPendQueH;
        
        [FieldOffset(28)]
        public fixed uint SendPendQueWk[6];
        
        [FieldOffset(52)]
        public uint* pLlWork;
        
        [FieldOffset(56)]
        public SPS_SGSL_TCB* pSgslTcb;
        
        [FieldOffset(60)]
        public IntPtr pUlTcb;
        
        [FieldOffset(64)]
        public SPS_SGSL_BIND_LIST* pBindList;
        
        [FieldOffset(68)]
        public SPS_SBUF_WORK* TxBufH;
    }
    
    /// <summary>
    /// The two 16-bit values share the first 4 bytes, followed by an int attribute and a queue
    /// pointer with its 24-byte work area, for 36 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 36)]
    public unsafe struct SPS_SSNMAN
    {
        
        [FieldOffset(0)]
        public ushort txSsn;
        
        [FieldOffset(2)]
        public ushort cSsn;
        
        [FieldOffset(4)]
        public int attr;
        
        [FieldOffset(8)]
        public SPS_SBUF_QUE* queH;
        
        [FieldOffset(12)]
        public fixed uint queWork[6];
    }
    
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 264)]
    public unsafe partial struct SPS_STATISTICS
    {
        
        /// <summary>
        /// Eight ints take the first 32 bytes. The embedded blocks that follow must keep their
        /// sizes: 12 bytes each for the two buffer-info blocks, 172 bytes (56 to 228) for the net
        /// stats and 36 bytes for SifLastErr, which ends at 264.
        /// </summary>
        [FieldOffset(0)]
        public fixed int SplErrHistry[8];
        
        [FieldOffset(32)]
        public SPS_BUF_INFO RxBufInfo;
        
        [FieldOffset(44)]
        public SPS_BUF_INFO TxBufInfo;
        
        [FieldOffset(56)]
        public SPS_ESCTP_NETSTAT EsctpNetStat;
        
        [FieldOffset(228)]
        public SPS_SIF_LASTERR SifLastErr;
    }
    
    /// <summary>
    /// A channel number, an opaque user-data pointer and one callback slot, at 4 bytes each.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 12)]
    public unsafe struct SPS_SYS_CH_SETTING
    {
        
        [FieldOffset(0)]
        public int chno;
        
        [FieldOffset(4)]
        public IntPtr user_data;
        
        [FieldOffset(8)]
        public SPS_SYS_CH_SETTING_func func;
    }
    
    /// <summary>
    /// Every member sits at offset 0, so the six names are six views of one 4-byte function
    /// pointer, and which one applies depends on the kind of callback being stored.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4)]
    public unsafe struct SPS_SYS_CH_SETTING_func
    {
        
        [FieldOffset(0)]
        public IntPtr cmd_func;
        
        [FieldOffset(0)]
        public IntPtr un_cmd_func;
        
        [FieldOffset(0)]
        public IntPtr evt_func;
        
        [FieldOffset(0)]
        public IntPtr chat_func;
        
        [FieldOffset(0)]
        public IntPtr un_chat_func;
        
        [FieldOffset(0)]
        public IntPtr login_func;
    }
    
    /// <summary>
    /// Links into a doubly linked chain through Prev and Next, with SPS_TCB_LIST holding the ends.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 152)]
    public unsafe struct SPS_TCB
    {
        private const int SPD_MAX_LOGIN_AUTHVECTOR_LEN = 16;
        private const int SPD_TMRMNG_WORKSIZE = 32;
        
        [FieldOffset(0)]
        public SPS_TCB* Prev;
        
        [FieldOffset(4)]
        public SPS_TCB* Next;
        
        [FieldOffset(8)]
        public sbyte status;
        
        [FieldOffset(9)]
        public sbyte UserStatus;
        
        [FieldOffset(10)]
        public short protocol;
        
        [FieldOffset(12)]
        public int bind_err_count;
        
        [FieldOffset(16)]
        public int assoc_restart_cnt;
        
        [FieldOffset(20)]
        public SPT_SPID srcSPID;
        
        [FieldOffset(24)]
        public SPT_SPID dstSPID;
        
        [FieldOffset(28)]
        public SPT_SPID lobbySPID;
        
        [FieldOffset(32)]
        public SPT_SPID roomSPID;
        
        [FieldOffset(36)]
        public SPT_ATTRIB usrAttr;
        
        [FieldOffset(40)]
        public SPS_CH_LIST* ChList;
        
        [FieldOffset(44)]
        public SPS_TICKET_CTRL* TicketmanH;
        
        [FieldOffset(48)]
        public SPS_SPL_TCB* pSplTcb;
        
        /// <summary>
        /// The array length comes from SPD_MAX_LOGIN_AUTHVECTOR_LEN, so it fills 52 to 68. Changing
        /// that constant would push TxBufH off its fixed offset.
        /// </summary>
        [FieldOffset(52)]
        public fixed byte authvector[SPD_MAX_LOGIN_AUTHVECTOR_LEN];
        
        [FieldOffset(68)]
        public SPS_SBUF_WORK* TxBufH;
        
        [FieldOffset(72)]
        public SPS_TMROBJ* TimerObj;
        
        [FieldOffset(76)]
        public SPS_SBUF_QUE* LeaveRspPendQueH;
        
        [FieldOffset(80)]
        public fixed uint LeaveRspPendQueWk[6];
        
        /// <summary>
        /// Eight uints are 32 bytes, the value of SPD_TMRMNG_WORKSIZE, covering 104 to 136.
        /// </summary>
        [FieldOffset(104)]
        public fixed uint tmngWork[8];
        
        /// <summary>
        /// Fills the last 16 bytes, from 136 to 152.
        /// </summary>
        [FieldOffset(136)]
        public SPS_CHANGEDIST_INFO ChangeDistInfo;
    }
    
    /// <summary>
    /// Head and Tail pointers of an SPS_TCB chain, whose nodes link through their own Prev and Next
    /// fields.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 8)]
    public unsafe struct SPS_TCB_LIST
    {
        
        [FieldOffset(0)]
        public SPS_TCB* Head;
        
        [FieldOffset(4)]
        public SPS_TCB* Tail;
    }
    
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 84)]
    public unsafe struct SPS_TICKETOBJ
    {
        
        [FieldOffset(0)]
        public SPT_SPID srcSPID;
        
        [FieldOffset(4)]
        public int result;
        
        [FieldOffset(8)]
        public int cmd;
        
        [FieldOffset(12)]
        public ushort ticket;
        
        /// <summary>
        /// chno is one byte and objtype is one signed byte, so together they fill offsets 14 and 15
        /// before objnum at 16.
        /// </summary>
        [FieldOffset(14)]
        public byte chno;
        
        [FieldOffset(15)]
        public sbyte objtype;
        
        [FieldOffset(16)]
        public int objnum;
        
        /// <summary>
        /// A 16-byte union spanning 20 to 36. Its largest view, SPS_TKTOBJ_TIME, sets the size.
        /// </summary>
        [FieldOffset(20)]
        public SPS_TICKETOBJ_u u;
        
        [FieldOffset(36)]
        public SPE_TICKET_STAT status;
        
        [FieldOffset(40)]
        public int minbufsize;
        
        [FieldOffset(44)]
        public int datasize;
        
        [FieldOffset(48)]
        public SPS_SBUF_QUE* sbQueH;
        
        [FieldOffset(52)]
        public fixed uint queWork[6];
        
        /// <summary>
        /// Prev and Next let a ticket object sit in one of the SPS_TICKETOBJ_LIST chains that
        /// SPS_TICKET_CTRL holds.
        /// </summary>
        [FieldOffset(76)]
        public SPS_TICKETOBJ* Prev;
        
        [FieldOffset(80)]
        public SPS_TICKETOBJ* Next;
    }
    
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 8)]
    public unsafe struct SPS_TICKETOBJ_LIST
    {
        
        [FieldOffset(0)]
        public SPS_TICKETOBJ* pHead;
        
        [FieldOffset(4)]
        public SPS_TICKETOBJ* pTail;
    }
    
    /// <summary>
    /// attr, time and spid all start at offset 0. Reading attr or spid returns the first 4 bytes of
    /// time, which are its cl_sec value.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 16)]
    public unsafe struct SPS_TICKETOBJ_u
    {
        [FieldOffset(0)]
        public uint attr;
        
        [FieldOffset(0)]
        public SPS_TKTOBJ_TIME time;
        
        [FieldOffset(0)]
        public uint spid;
    }
    
    /// <summary>
    /// Keeps two ticket lists, an active one and a free one, inline at 4 and 12, each 8 bytes.
    /// NextTktNo is a 16-bit counter.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 20)]
    public unsafe struct SPS_TICKET_CTRL
    {
        
        [FieldOffset(0)]
        public short initialize;
        
        [FieldOffset(2)]
        public ushort NextTktNo;
        
        [FieldOffset(4)]
        public SPS_TICKETOBJ_LIST actvList;
        
        [FieldOffset(12)]
        public SPS_TICKETOBJ_LIST freeList;
    }
    
    /// <summary>
    /// Four 4-byte ints, 16 bytes in all, exactly the size of the SPS_TICKETOBJ_u union that embeds
    /// this struct.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 16)]
    public unsafe struct SPS_TKTOBJ_TIME
    {
        
        [FieldOffset(0)]
        public int cl_sec;
        
        [FieldOffset(4)]
        public int cl_usec;
        
        [FieldOffset(8)]
        public int sv_sec;
        
        [FieldOffset(12)]
        public int sv_usec;
    }
}
