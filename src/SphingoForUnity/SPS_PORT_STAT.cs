/*
 * Four-byte pair of an unsigned port number at offset 0 and a signed status at offset 2.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 4)]
    public struct SPS_PORT_STAT
    {
        [FieldOffset(0)] public ushort portno;
        [FieldOffset(2)] public short status;
    }
}
