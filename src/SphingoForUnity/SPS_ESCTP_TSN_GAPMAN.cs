/*
 * Head record for SPS_ESCTP_TSN_GAP nodes, holding min and max TSN values, a capacity and a count,
 * and pointers to a free list and a gap list.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 24)]
    public unsafe struct SPS_ESCTP_TSN_GAPMAN
    {
        [FieldOffset(0)] public uint MinTsn;
        [FieldOffset(4)] public uint MaxTsn;
        [FieldOffset(8)] public int MaxGaps;
        [FieldOffset(12)] public int NumGaps;
        [FieldOffset(16)] public SPS_ESCTP_TSN_GAP* FreeList;
        [FieldOffset(20)] public SPS_ESCTP_TSN_GAP* GapList;
    }
}
