/*
 * Eight-byte query result pairing an object SPID at offset 0 with its attribute at offset 4.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 8)]
    public struct SPS_RES_QUERY_DATA
    {
        [FieldOffset(0)] public SPT_SPID objSPID;
        [FieldOffset(4)] public SPT_ATTRIB objAttr;
    }
}
