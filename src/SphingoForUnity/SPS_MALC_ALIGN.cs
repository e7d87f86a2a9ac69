/*
 * Block of 64 bytes with no structure of its own; SPS_MALC_HEADER lays it over its fields at
 * offset 0.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 64)]
    public unsafe struct SPS_MALC_ALIGN
    {
        [FieldOffset(0)] public fixed sbyte dummy[64];
    }
}
