/*
 * Gathers connection start-up settings: a caller-supplied work area and its size, buffer and heap
 * sizes, and user and system channel counts with pointers to their settings. It also carries a
 * protocol code, a local address, two SPIDs, an attribute and the remote address.
 */
using System;
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    /// <summary>
    /// Natural layout of the native struct: pointers are pointer-sized, addresses 4 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public unsafe struct SPS_INIT_CONNECTION
    {
        public IntPtr Work;
        public int Worksize;
        public int LBufNum;
        public int Heapsize;
        /// <summary>
        /// The two channel-count bytes and the short protocol together take exactly four bytes,
        /// leaving no padding between them.
        /// </summary>
        public byte NumUserCh;
        public byte NumSysCh;
        public short protocol;
        public SPT_ADDR LocalAddr;
        public SPT_SPID destSPID;
        public SPT_SPID userSPID;
        public SPT_ATTRIB userAttr;
        public SPS_CH_SETTING* pChSetting;
        public SPS_SYS_CH_SETTING* pSysChSetting;
        public SPS_ADDR_INFO RemoteAddr;
    }
}
