/*
 * Mirrors a native control block byte for byte, so unmanaged memory can be read and written
 * through a pointer to it. Prev and Next chain blocks into a doubly linked list. The rest holds
 * per-connection state: tags, ports and addresses, an embedded timer block, TSN counters, queue
 * head pointers with inline work areas, an order table pointer and a gap manager pointer with its
 * own inline buffer. FieldOffset with Pack 1 fixes every offset, and the total is 564 bytes.
 */
using System;
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 564)]
    public unsafe struct SPS_ESCTP_TCB
    {
        const int SPD_MAX_TSN_GAPS = 12;

        /// <summary>
        /// Pointer fields sit 4 bytes apart (Prev at 0, Next at 4, pLlTcb at 184, pUlTcb at 188),
        /// so these offsets match a native layout with 4-byte pointers.
        /// </summary>
        [FieldOffset(0)] public SPS_ESCTP_TCB* Prev;
        [FieldOffset(4)] public SPS_ESCTP_TCB* Next;
        [FieldOffset(8)] public int InternalStat;
        [FieldOffset(12)] public int MaxIOBound;
        [FieldOffset(16)] public UInt32 VTag;
        [FieldOffset(20)] public UInt32 PeerVTag;
        [FieldOffset(24)] public UInt32 LocalTieTag;
        [FieldOffset(28)] public UInt32 PeerTieTag;
        [FieldOffset(32)] public UInt16 SrcPort;
        [FieldOffset(34)] public UInt16 DstPort;
        [FieldOffset(36)] public UInt32 PeerAddr;
        [FieldOffset(40)] public UInt32 LocalAddr;
        /// <summary>
        /// The 112-byte timer block fills offsets 44 to 155, which is why Tsn starts at 156.
        /// </summary>
        [FieldOffset(44)] public SPS_ESCTP_TIMER EsctpTimer;
        [FieldOffset(156)] public UInt32 Tsn;
        [FieldOffset(160)] public UInt32 ExpectCTsn;
        [FieldOffset(164)] public UInt32 NextRcvTsn;
        /// <summary>
        /// GapBorn takes two bytes and the two sbyte fields one each, filling 168 to 171 so
        /// RemoteWndwSz lands on 172.
        /// </summary>
        [FieldOffset(168)] public Int16 GapBorn;
        [FieldOffset(170)] public sbyte RcvDupTsn;
        [FieldOffset(171)] public sbyte SackPostpone;
        [FieldOffset(172)] public int RemoteWndwSz;
        [FieldOffset(176)] public int CreateAssocRetryCnt;
        [FieldOffset(180)] public SPS_SBUF_WORK* TxBufH;
        [FieldOffset(184)] public IntPtr pLlTcb;
        [FieldOffset(188)] public IntPtr pUlTcb;
        [FieldOffset(192)] public SPS_SBUF_QUE* TxQH;
        [FieldOffset(196)] public SPS_SBUF_QUE* BundleQH;
        [FieldOffset(200)] public SPS_SBUF_QUE* ReTxQH;
        [FieldOffset(204)] public SPS_SBUF_QUE* RaRxQH;
        [FieldOffset(208)] public SPS_SBUF_QUE* StateCookieDataH;
        /// <summary>
        /// Five 24-byte work areas of six uints each run back to back from 212 to 331, ending where
        /// ordH begins.
        /// </summary>
        [FieldOffset(212)] public fixed uint BundleQWk[6];
        [FieldOffset(236)] public fixed uint ReTxQWk[6];
        [FieldOffset(260)] public fixed uint RaRxQWk[6];
        [FieldOffset(284)] public fixed uint SCQWk[6];
        [FieldOffset(308)] public fixed uint TxQWk[6];
        [FieldOffset(332)] public SPS_ORDER* ordH;
        [FieldOffset(336)] public UInt32* pOrdWork;
        [FieldOffset(340)] public int AssocLocalWndwSz;
        [FieldOffset(344)] public SPS_ESCTP_TSN_GAPMAN* TsnGapManH;
        /// <summary>
        /// 216 bytes equals one 24-byte SPS_ESCTP_TSN_GAPMAN plus SPD_MAX_TSN_GAPS (12) 16-byte
        /// SPS_ESCTP_TSN_GAP entries, and 348 + 216 = 564 closes the struct at its declared Size.
        /// </summary>
        [FieldOffset(348)] public fixed byte TsnGapWork_buf[216];
    }
}
