/*
 * Registration entry holding a function pointer, a user data pointer and a channel number in 12
 * bytes, with 4-byte slots for each pointer.
 */
using System;
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 12)]
    public struct SPS_REGIST_SYS_CALLBACK
    {
        [FieldOffset(0)] public IntPtr func;
        [FieldOffset(4)] public IntPtr userdata;
        [FieldOffset(8)] public int chno;
    }
}
