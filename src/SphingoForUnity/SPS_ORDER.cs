/*
 * Fixed 296-byte record with two byte counters, two pad bytes that put table at offset 4, a
 * 256-entry sbyte table and a 36-byte trailing buffer ending at 260 + 36 = 296.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 296)]
    public unsafe struct SPS_ORDER
    {
        const int SPD_ORDER_NUMTBLE = 256;

        [FieldOffset(0)] public byte totStr;
        [FieldOffset(1)] public byte numStr;
        [FieldOffset(2)] public fixed sbyte pad[2];
        [FieldOffset(4)] public fixed sbyte table[SPD_ORDER_NUMTBLE];
        [FieldOffset(260)] public fixed byte ssnS_buf[36];
    }
}
