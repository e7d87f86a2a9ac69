/*
 * Twelve-byte matching response with a result code, keep-alive bounds as two shorts at 4 and 6,
 * and the user SPID at 8.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 12)]
    public struct SPS_RECV_MATCHING_RES
    {
        [FieldOffset(0)] public SPD_RESULT result;
        [FieldOffset(4)] public short MinKeepAlive;
        [FieldOffset(6)] public short MaxKeepAlive;
        [FieldOffset(8)] public SPT_SPID userSPID;
    }
}
