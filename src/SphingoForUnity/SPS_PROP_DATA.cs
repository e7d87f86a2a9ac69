using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    /// <summary>
    /// Eight bytes; type is one byte, so SPD_PROP must stay one byte wide.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 8)]
    public struct SPS_PROP_DATA
    {
        [FieldOffset(0)] public SPD_PROP type;
        [FieldOffset(1)] public byte reserved;
        /// <summary>
        /// length is a signed short giving the size of the data that data refers to.
        /// </summary>
        [FieldOffset(2)] public short length;
        [FieldOffset(4)] public SPS_PROP_DATA_data data;
    }
}
