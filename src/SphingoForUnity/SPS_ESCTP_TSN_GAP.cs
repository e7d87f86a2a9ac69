/*
 * Node of a doubly linked list of TSN ranges, holding a start and end value plus next and previous
 * pointers in 16 bytes.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 16)]
    public unsafe struct SPS_ESCTP_TSN_GAP
    {
        [FieldOffset(0)] public uint GapStartTsn;
        [FieldOffset(4)] public uint GapEndTsn;
        [FieldOffset(8)] public SPS_ESCTP_TSN_GAP* nextGb;
        [FieldOffset(12)] public SPS_ESCTP_TSN_GAP* prevGb;
    }
}
