using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    /// <summary>
    /// Fixed buffers of 32, 16 and 16 bytes end at 64, then attrlen and a 4-byte pointer make 72.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 72)]
    public unsafe struct SPS_LOGIN_INFO
    {
        const int SPD_MAX_LOGIN_USERNAME_LEN = 32;
        const int SPD_MAX_LOGIN_PASSWORD_LEN = 16;
        const int SPD_MAX_LOGIN_ATTRIBUTE_LEN = 16;
        [FieldOffset(0)] public fixed sbyte username[SPD_MAX_LOGIN_USERNAME_LEN];
        [FieldOffset(32)] public fixed sbyte password[SPD_MAX_LOGIN_PASSWORD_LEN];
        /// <summary>
        /// Attribute bytes are raw rather than text; attrlen gives how many of the 16 are used.
        /// </summary>
        [FieldOffset(48)] public fixed byte attribute[SPD_MAX_LOGIN_ATTRIBUTE_LEN];
        [FieldOffset(64)] public int attrlen;
        [FieldOffset(68)] public SPS_INIT_CONNECTION* initptr;
    }
}
