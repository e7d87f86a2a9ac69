/*
 * Property value record of a one-byte length, a one-byte SPD_PROP type, two reserved bytes and a
 * 4-byte union value, 8 bytes in all.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 8)]
    public struct SPS_RECV_PROPV2_RES
    {
        [FieldOffset(0)] public byte len;
        [FieldOffset(1)] public SPD_PROP type;
        [FieldOffset(2)] public ushort reserved;
        [FieldOffset(4)] public SPS_RECV_PROPV2_RES_val val;
    }
}
