using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    /// <summary>
    /// type is one byte, so SPD_PROP must stay one byte wide.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SPS_PROP_DATA
    {
        public SPD_PROP type;
        public byte reserved;
        /// <summary>
        /// length is a signed short giving the size of the data that data refers to.
        /// </summary>
        public short length;
        public SPS_PROP_DATA_data data;
    }
}
