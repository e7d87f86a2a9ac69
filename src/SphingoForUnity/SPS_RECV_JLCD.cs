/*
 * Eight-byte response with a result code, a two-byte ticket number at offset 4, and a reserved
 * short that pads it to the declared size.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 8)]
    public struct SPS_RECV_JLCD
    {
        [FieldOffset(0)] public SPD_RESULT result;
        [FieldOffset(4)] public SPT_CMD_TICKET ticketNo;
        [FieldOffset(6)] public short reserved;
    }
}
