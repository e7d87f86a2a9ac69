/*
 * Settings record of 32 bytes holding a target count, a work area and its size, a local address
 * and port, a retry limit, and a callback pointer with a user argument, all at fixed offsets.
 */
using System;
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 32)]
    public struct SPS_PING_PARAM
    {
        [FieldOffset(0)] public int targ_num;
        [FieldOffset(4)] public IntPtr work;
        [FieldOffset(8)] public int work_size;
        [FieldOffset(12)] public SPT_ADDR local_addr;
        /// <summary>
        /// local_port takes two bytes, but retry_max starts at 20, so offsets 18 and 19 are
        /// padding.
        /// </summary>
        [FieldOffset(16)] public ushort local_port;
        [FieldOffset(20)] public int retry_max;
        [FieldOffset(24)] public IntPtr cbkfunc;
        [FieldOffset(28)] public IntPtr usrarg;
    }
}
