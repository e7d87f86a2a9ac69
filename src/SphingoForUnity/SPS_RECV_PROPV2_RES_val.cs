/*
 * Four-byte union in which u8, u16 and u32 overlap at offset 0, so each narrower member reads only
 * the first bytes of the same value.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 4)]
    public struct SPS_RECV_PROPV2_RES_val
    {
        [FieldOffset(0)] public byte u8;
        [FieldOffset(0)] public ushort u16;
        [FieldOffset(0)] public uint u32;
    }
}
