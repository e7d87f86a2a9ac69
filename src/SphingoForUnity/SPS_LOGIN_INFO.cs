using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    /// <summary>
    /// Fixed buffers of 32, 16 and 16 bytes end at 64, then attrlen and the pointer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public unsafe struct SPS_LOGIN_INFO
    {
        const int SPD_MAX_LOGIN_USERNAME_LEN = 32;
        const int SPD_MAX_LOGIN_PASSWORD_LEN = 16;
        const int SPD_MAX_LOGIN_ATTRIBUTE_LEN = 16;
        public fixed sbyte username[SPD_MAX_LOGIN_USERNAME_LEN];
        public fixed sbyte password[SPD_MAX_LOGIN_PASSWORD_LEN];
        /// <summary>
        /// Attribute bytes are raw rather than text; attrlen gives how many of the 16 are used.
        /// </summary>
        public fixed byte attribute[SPD_MAX_LOGIN_ATTRIBUTE_LEN];
        public int attrlen;
        public SPS_INIT_CONNECTION* initptr;
    }
}
