/*
 * Holds an SPS_RECV_LOGIN_DIST_RES at offset 0 and 255 udata bytes from 280, ending at the
 * declared 535.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 535)]
    public unsafe struct SPS_RECV_MATCHING_RESULT
    {
        [FieldOffset(0)] public SPS_RECV_LOGIN_DIST_RES distinfo;
        [FieldOffset(280)] public fixed byte udata[255];
    }
}
