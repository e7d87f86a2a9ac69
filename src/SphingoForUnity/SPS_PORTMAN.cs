/*
 * Port allocation state: the last port handed out, a start port, a range, a next_serve value, a
 * bind error count, and a 4-byte buffer the size of one SPS_PORT_STAT.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 20)]
    public unsafe struct SPS_PORTMAN
    {
        [FieldOffset(0)] public ushort last_gave_port;
        [FieldOffset(2)] public ushort start_port;
        [FieldOffset(4)] public int range;
        [FieldOffset(8)] public int next_serve;
        [FieldOffset(12)] public int bind_err_cnt;
        [FieldOffset(16)] public fixed byte portstat_buf[4];
    }
}
