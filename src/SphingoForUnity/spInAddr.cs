/*
 * Holds an IPv4 address as a raw 32-bit value and prints it through IPAddress, which treats the
 * low-order byte as the first octet.
 */
using System;
using System.Runtime.InteropServices;

namespace SphingoForUnity {
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 4)]
    public struct spInAddr
    {
        [FieldOffset(0)] public UInt32 s_addr;

        public override string ToString()
        {
            return new System.Net.IPAddress(s_addr).ToString();
        }
    }
}
