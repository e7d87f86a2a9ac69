/*
 * Holds retransmission counters, round-trip timing values and two embedded timer objects in a
 * fixed 112-byte layout.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 112)]
    public struct SPS_ESCTP_TIMER
    {
        [FieldOffset(0)] public int InitRetransCnt;
        [FieldOffset(4)] public int ShutdownRetransCnt;
        [FieldOffset(8)] public int SRTT;
        [FieldOffset(12)] public int RTTVAR;
        [FieldOffset(16)] public int RTO;
        [FieldOffset(20)] public int ShutdownAckRecvCnt;
        /// <summary>
        /// Each SPS_ESCTP_TMROBJ is 44 bytes, so the first spans 24 to 67 and this one 68 to 111.
        /// </summary>
        [FieldOffset(24)] public SPS_ESCTP_TMROBJ pReTxTmrObj;
        [FieldOffset(68)] public SPS_ESCTP_TMROBJ pSackTmrObj;
    }
}
