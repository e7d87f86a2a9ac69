/*
 * Pairs a timer object pointer with a type code, a four-byte union value and a 32-byte work area
 * in 44 bytes.
 */
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 44)]
    public unsafe struct SPS_ESCTP_TMROBJ
    {
        const int SPD_TMRMNG_WORKSIZE = 32;

        [FieldOffset(0)] public SPS_TMROBJ* pobj;
        [FieldOffset(4)] public int type;
        [FieldOffset(8)] public SPS_ESCTP_TMROBJ_u1 u1;
        /// <summary>
        /// SPD_TMRMNG_WORKSIZE / 4 gives 8 uints, filling offsets 12 to 43.
        /// </summary>
        [FieldOffset(12)] public fixed uint work[SPD_TMRMNG_WORKSIZE / 4];
    }
}
