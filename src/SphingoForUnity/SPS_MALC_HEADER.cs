/*
 * Header record holding a link to another header, a size, a used value and allocation and free
 * counts, with x laid over the same bytes from offset 0.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 20)]
    public unsafe struct SPS_MALC_HEADER
    {
        [FieldOffset(0)] public SPS_MALC_HEADER* ptr;
        [FieldOffset(4)] public int size;
        [FieldOffset(8)] public uint used;
        [FieldOffset(12)] public uint countAlloc;
        [FieldOffset(16)] public uint countFree;
        [FieldOffset(0)] public SPS_MALC_ALIGN x;
    }
}
