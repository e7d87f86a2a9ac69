/*
 * Four-byte union in which tsn and sack_tmout share offset 0, so writing either one overwrites the
 * other.
 */
using System;
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 4)]
    public struct SPS_ESCTP_TMROBJ_u1
    {
        [FieldOffset(0)] public UInt32 tsn;
        [FieldOffset(0)] public UInt32 sack_tmout;
    }
}
