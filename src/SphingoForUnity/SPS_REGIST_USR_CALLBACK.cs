using System;
using System.Runtime.InteropServices;
namespace SphingoForUnity {
    /// <summary>
    /// Offsets hard-code 4-byte pointers, so this layout matches only a 32-bit native library. On
    /// 64-bit, func and userdata would overlap.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack=1, Size=12)]
    public unsafe struct SPS_REGIST_USR_CALLBACK
    {
        [FieldOffset(0)] public IntPtr func;
        [FieldOffset(4)] public void* userdata;
        [FieldOffset(8)] public int chno;

        public void Init() {
            func = IntPtr.Zero;
            userdata = (void*)0;
            chno  =  0;
        }
    }
}
