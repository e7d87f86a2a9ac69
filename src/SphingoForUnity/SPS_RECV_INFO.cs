/*
 * Describes a received item with a command number, a minimum buffer size, a data size and the
 * source SPID, each at a 4-byte offset within 16 bytes.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 16)]
    public struct SPS_RECV_INFO
    {
        [FieldOffset(0)] public SPE_SPCL_CMD cmdNo;
        [FieldOffset(4)] public int minimumbufsize;
        [FieldOffset(8)] public int datasize;
        [FieldOffset(12)] public SPT_SPID srcSPID;
    }
}
