/*
 * Response record of a result code, an attribute, a two-byte ticket number at offset 8, and a
 * short at 10 that fills the struct out to 12 bytes.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 12)]
    public struct SPS_RECV_GETSET_ATTR_RES
    {
        [FieldOffset(0)] public SPD_RESULT result;
        [FieldOffset(4)] public SPT_ATTRIB attr;
        [FieldOffset(8)] public SPT_CMD_TICKET ticketNo;
        [FieldOffset(10)] public short reserved;
    }
}
