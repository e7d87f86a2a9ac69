/*
 * Three 4-byte fields at offsets 0, 4 and 8: a signed retry count and two unsigned interval
 * values.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 12)]
    public struct SPS_KEEPALIVE_PARAM
    {
        [FieldOffset(0)] public int RetryCount;
        [FieldOffset(4)] public uint SendInterval;
        [FieldOffset(8)] public uint RecvInterval;
    }
}
