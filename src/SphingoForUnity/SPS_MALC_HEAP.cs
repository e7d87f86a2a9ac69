/*
 * Heap descriptor that embeds a root header at offset 0, then holds a Freep header pointer, a size
 * and a Start byte pointer.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 32)]
    public unsafe struct SPS_MALC_HEAP
    {
        [FieldOffset(0)] public SPS_MALC_HEADER Root;
        [FieldOffset(20)] public SPS_MALC_HEADER* Freep;
        [FieldOffset(24)] public int Size;
        [FieldOffset(28)] public sbyte* Start;
    }
}
