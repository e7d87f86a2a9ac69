/*
 * Mirrors one distributor entry from a native login response byte for byte and formats it for
 * display. The explicit offsets put a 24-byte header (address, attributes, ports, user counts,
 * length and load bytes) before a 256-byte property buffer, which gives the declared 280 bytes.
 * ToString swaps the ports out of network byte order and decodes the property bytes as UTF-8.
 */
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;

namespace SphingoForUnity {
    [StructLayout(LayoutKind.Explicit, Pack=1, Size=280)]
    unsafe public struct SPS_RECV_LOGIN_DIST_RES
    {
        [FieldOffset(0)] public SPT_SPID distributorSPID;
        [FieldOffset(4)] public SPT_ADDR distributorIPAddr;
        [FieldOffset(8)] public SPT_ATTRIB distributorAttr;
        [FieldOffset(12)] public UInt16 udpPort;
        [FieldOffset(14)] public UInt16 tcpPort;
        [FieldOffset(16)] public UInt16 numofusers;
        [FieldOffset(18)] public UInt16 maxusers;
        [FieldOffset(20)] public Byte proplen;
        [FieldOffset(21)] public Byte loadValue;
        [FieldOffset(22)] public Int16 userdatalen;
        [FieldOffset(24)] public fixed sbyte property_string[256];

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            spInAddr family;
            family.s_addr = (uint)distributorIPAddr;

            sb.AppendFormat("SPID      : {0}\n", this.distributorSPID);
            sb.AppendFormat("IPAddr    : {0}\n", family);
            sb.AppendFormat("Attribute : {0}\n", this.distributorAttr);
            // Ports arrive in network byte order. The cast to short keeps all 16 bits while
            // NetworkToHostOrder swaps them, so the bytes 0x1F 0x90 print as 8080.
            sb.AppendFormat("UDP Port  : {0}\n", (UInt16)IPAddress.NetworkToHostOrder((short)this.udpPort));
            sb.AppendFormat("TCP Port  : {0}\n", (UInt16)IPAddress.NetworkToHostOrder((short)this.tcpPort));
            sb.AppendFormat("NumOfUsers: {0}\n", this.numofusers);
            sb.AppendFormat("MaxUsers  : {0}\n", this.maxusers);
            sb.AppendFormat("LoadValue : {0}\n", this.loadValue);
        
            fixed (sbyte* pr = &(property_string[0]))
            {
                sb.AppendFormat("Property  : {0}\n", new String(pr, 0, 256, Encoding.UTF8));
            }
 
            return sb.ToString();
        }
    }
}
