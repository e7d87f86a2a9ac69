/*
 * Lays out one user callback registration in native order: function pointer, user-data pointer and
 * channel number. Init zeroes all three.
 */
using System;
using System.Runtime.InteropServices;
namespace SphingoForUnity {
    [StructLayout(LayoutKind.Sequential)]
    public unsafe struct SPS_REGIST_USR_CALLBACK
    {
        public IntPtr func;
        public void* userdata;
        public int chno;

        public void Init() {
            func = IntPtr.Zero;
            userdata = (void*)0;
            chno  =  0;
        }
    }
}
