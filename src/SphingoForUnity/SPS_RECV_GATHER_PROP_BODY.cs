/*
 * Pairs an SPID at offset 0 with an 8-byte SPS_RECV_PROPV2_RES at offset 4, for 12 bytes in all.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 12)]
    public struct SPS_RECV_GATHER_PROP_BODY
    {
        [FieldOffset(0)] public SPT_SPID spid;
        [FieldOffset(4)] public SPS_RECV_PROPV2_RES property;
    }
}
