/*
 * Login response holding a result and reason code, the user's SPID, keep-alive bounds, a
 * distributor count and a reason text buffer whose length is carried separately in reason_len.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 276)]
    public unsafe struct SPS_RECV_LOGIN_RES
    {
        [FieldOffset(0)] public SPD_RESULT result;
        [FieldOffset(4)] public short reasoncode;
        [FieldOffset(6)] public sbyte reserved1;
        [FieldOffset(7)] public byte reason_len;
        [FieldOffset(8)] public SPT_SPID userSPID;
        [FieldOffset(12)] public short MinKeepAlive;
        [FieldOffset(14)] public short MaxKeepAlive;
        [FieldOffset(16)] public short numDistributor;
        [FieldOffset(18)] public short reserved2;
        /// <summary>
        /// reason_len is a byte, so it can give 0 to 255 of these 256 bytes; 20 + 256 = 276, the
        /// declared Size.
        /// </summary>
        [FieldOffset(20)] public fixed sbyte reason_string[256];
    }
}
