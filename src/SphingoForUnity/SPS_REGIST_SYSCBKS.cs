/*
 * A count followed by a 36-byte buffer, which equals SPD_NUM_SYS_CBKS (3) entries of the 12-byte
 * SPS_REGIST_SYS_CALLBACK.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 40)]
    public unsafe struct SPS_REGIST_SYSCBKS
    {
        const int SPD_NUM_SYS_CBKS = 3;

        [FieldOffset(0)] public int num;
        [FieldOffset(4)] public fixed byte cbks_buf[36];
    }
}
