using System;
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    /// <summary>
    /// Pointer and address fields are 4 bytes each, so the 52-byte layout assumes a 32-bit native
    /// target.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 52)]
    public unsafe struct SPS_INIT_CONNECTION
    {
        [FieldOffset(0)] public IntPtr Work;
        [FieldOffset(4)] public int Worksize;
        [FieldOffset(8)] public int LBufNum;
        [FieldOffset(12)] public int Heapsize;
        [FieldOffset(16)] public byte NumUserCh;
        [FieldOffset(17)] public byte NumSysCh;
        /// <summary>
        /// Two one-byte channel counts plus this short fill bytes 16 to 19, keeping LocalAddr on
        /// offset 20.
        /// </summary>
        [FieldOffset(18)] public short protocol;
        [FieldOffset(20)] public SPT_ADDR LocalAddr;
        [FieldOffset(24)] public SPT_SPID destSPID;
        [FieldOffset(28)] public SPT_SPID userSPID;
        [FieldOffset(32)] public SPT_ATTRIB userAttr;
        [FieldOffset(36)] public SPS_CH_SETTING* pChSetting;
        [FieldOffset(40)] public SPS_SYS_CH_SETTING* pSysChSetting;
        /// <summary>
        /// RemoteAddr fills the last 8 bytes, from 44 up to the 52-byte size.
        /// </summary>
        [FieldOffset(44)] public SPS_ADDR_INFO RemoteAddr;
    }
}
