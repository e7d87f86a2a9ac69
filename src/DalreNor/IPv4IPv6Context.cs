/*
 * Keeps the distributor tables that login and matching fill, and converts between .NET addresses
 * and the SPS_ADDR_INFO_EX records the native library takes. IPv4Context and IPv6Context each hold
 * a fixed 64-slot table plus a count of valid leading entries. For the extended login the steps
 * chain through callbacks: ResolveServerAddr yields an IPAddress, GetServerAddr packs it with the
 * port, ResolveLocalAddr picks a loopback endpoint of the same family, and GetLocalAddr packs that
 * into the shared localAddr.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using Dorbetor.SphingoDef;

namespace DalreNor {
    public static class IPv4Context {
        /// <summary>
        /// Only the first numDistInfo slots belong to the latest response; slots past the count
        /// keep whatever an earlier response left there.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public static SPS_RECV_LOGIN_DIST_RES[] distInfos = new SPS_RECV_LOGIN_DIST_RES[64];
        public static int numDistInfo = 0;
    }

    public static class IPv6Context {
        [StructLayout(LayoutKind.Explicit)]
        public struct IpAddr {
            [FieldOffset(0)]
            public SPS_ADDR_INFO_EX addr;

            /// <summary>
            /// Reads the address bytes back out of the record by marshalling it to unmanaged
            /// memory, locating the aiAddr field by its offset, and copying 4 bytes for an IPv4
            /// family or 16 for anything else.
            /// </summary>
            public byte[] toBytes() {
                int size = Marshal.SizeOf(typeof(SPS_ADDR_INFO_EX));
                IntPtr ptr = Marshal.AllocHGlobal(size);
                Marshal.StructureToPtr(addr, ptr, false);
                // Any aiFamily other than the InterNetwork value counts as IPv6, so a record with
                // family 10, as GetServerAddr writes it, yields 16 bytes.
                int addrsize = ( addr.aiFamily == (int)System.Net.Sockets.AddressFamily.InterNetwork ) ? 4 : 16;
                byte[] buf = new byte[addrsize];
                int addrofs = (int)Marshal.OffsetOf(typeof(SPS_ADDR_INFO_EX), "aiAddr");
                // Pointers are offset in 64-bit arithmetic when they are 8 bytes wide, since
                // ToInt32 throws OverflowException for a value that does not fit in 32 bits.
                IntPtr ptr2 = IntPtr.Size == 8 ? new IntPtr(ptr.ToInt64() + addrofs) : new IntPtr(ptr.ToInt32() + addrofs);
                Marshal.Copy(ptr2, buf, 0, addrsize);
                Marshal.FreeHGlobal(ptr);
                return buf;
            }
        }
        /// <summary>
        /// Written by GetLocalAddr inside LoginEx's resolution callback and passed by reference to
        /// spcsSetLoginInfoEx; being static, it is shared by every LoginEx instance.
        /// </summary>
        public static SPS_ADDR_INFO_EX localAddr;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)] 
        public static SPS_RECV_LOGIN_DIST_RES_EX[] distInfos = new SPS_RECV_LOGIN_DIST_RES_EX[64];
        public static int numDistInfo = 0;


        /// <summary>
        /// Hands the result to action: synchronously for a literal IPv4 or IPv6 string, or later
        /// from the DNS completion callback for a host name, which may run on a thread pool thread;
        /// a failed lookup passes null.
        /// </summary>
        public static void ResolveServerAddr(string hostname_or_addr, System.Action<System.Net.IPAddress> action) {
            System.Net.IPAddress addr;
            if (System.Net.IPAddress.TryParse(hostname_or_addr, out addr)) {
                Utils.Log($"ServerAddr {addr.ToString()}");
                action(addr);
            } else {
                System.Net.Dns.BeginGetHostAddresses(hostname_or_addr, (ar) => {
                    System.Net.IPAddress[] addrs;
                    try {
                        addrs = System.Net.Dns.EndGetHostAddresses(ar);
                    } catch (Exception e) {
                        Utils.Log($"ResolveServerAddr failed {hostname_or_addr}: {e.Message}");
                        action(null);
                        return;
                    }
                    for (int n = 0; n < addrs.Length; n++) {
                        if (addrs[n].IsIPv6LinkLocal) continue;
                        if (addrs[n].AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork &&
                            addrs[n].AddressFamily != System.Net.Sockets.AddressFamily.InterNetworkV6) continue;
                        addr = addrs[n];
                        break;
                    }
                    // If no entry qualifies, addr is still the null set by the failed TryParse,
                    // and the action gets null, as on a failed lookup.
                    Utils.Log($"ServerAddr {addr}");
                    action(addr);
                }, null);
            }
        }

        /// <summary>
        /// Fills addr in place with the server's family, network-order port and address bytes;
        /// fields not assigned here keep whatever the caller's record already held.
        /// </summary>
        public static void GetServerAddr(ref SPS_ADDR_INFO_EX addr, System.Net.IPAddress ipaddr, int port) {
            if (ipaddr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
                // IPv4
                addr.aiLength = 8;
                addr.aiFamily = (byte)System.Net.Sockets.AddressFamily.InterNetwork;
                // HostToNetworkOrder swaps bytes on a little-endian host, so port 8080 (0x1F90) is
                // stored as 0x901F; a port above 32767 wraps negative in the short cast, but the
                // ushort cast restores the same 16 bits.
                addr.aiPort = (ushort)(System.Net.IPAddress.HostToNetworkOrder((short)(port)));
                addr.aiAddr.in4.Addr = BitConverter.ToUInt32(ipaddr.GetAddressBytes(), 0x0);
            } else {
                // IPv6
                addr.aiLength = 20;
                addr.aiFamily = 10;
                addr.aiPort = (ushort)(System.Net.IPAddress.HostToNetworkOrder((short)(port)));
                addr.aiAddr.in6.Addr32_0 = BitConverter.ToUInt32(ipaddr.GetAddressBytes(), 0x0);
                addr.aiAddr.in6.Addr32_1 = BitConverter.ToUInt32(ipaddr.GetAddressBytes(), 0x4);
                addr.aiAddr.in6.Addr32_2 = BitConverter.ToUInt32(ipaddr.GetAddressBytes(), 0x8);
                addr.aiAddr.in6.Addr32_3 = BitConverter.ToUInt32(ipaddr.GetAddressBytes(), 0xc);
            }
        }

        public static void ResolveLocalAddr(System.Net.IPAddress servAddr, int port, System.Action<System.Net.IPEndPoint> action) {
            Utils.Log($"ServerAddr {servAddr}/{port} {servAddr.AddressFamily}");

            System.Net.IPAddress addr = System.Net.IPAddress.Parse(servAddr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork ? "127.0.0.1" : "::1");

            Utils.Log($"LocalAddr {addr.ToString()}:{port}");
            action(new System.Net.IPEndPoint(addr, port));
        }

        /// <summary>
        /// Packs a local endpoint into local the same way GetServerAddr packs the server.
        /// </summary>
        public static void GetLocalAddr(ref SPS_ADDR_INFO_EX local, System.Net.IPEndPoint localEnd) {
            if (localEnd.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
                // IPv4
                local.aiLength = 8;
                local.aiFamily = (byte)System.Net.Sockets.AddressFamily.InterNetwork;
                local.aiPort = (ushort)localEnd.Port;
                local.aiAddr.in4.Addr = BitConverter.ToUInt32(localEnd.Address.GetAddressBytes(), 0x0);
            } else {
                // IPv6
                Utils.Log($"Resolve : 1");
                local.aiLength = 20;
                Utils.Log($"Resolve : 2");
                local.aiFamily = 10;
                Utils.Log($"Resolve : 3");
                local.aiPort = (ushort)(System.Net.IPAddress.HostToNetworkOrder((short)(localEnd.Port)));
                Utils.Log($"Resolve : 4");
                local.aiAddr.in6.Addr32_0 = BitConverter.ToUInt32(localEnd.Address.GetAddressBytes(), 0x0);
                Utils.Log($"Resolve : 5");
                local.aiAddr.in6.Addr32_1 = BitConverter.ToUInt32(localEnd.Address.GetAddressBytes(), 0x4);
                Utils.Log($"Resolve : 6");
                local.aiAddr.in6.Addr32_2 = BitConverter.ToUInt32(localEnd.Address.GetAddressBytes(), 0x8);
                Utils.Log($"Resolve : 7");
                local.aiAddr.in6.Addr32_3 = BitConverter.ToUInt32(localEnd.Address.GetAddressBytes(), 0xc);
                Utils.Log($"Resolve : 8");
            }

            // Whatever either branch wrote to aiPort, the record leaves this method with port 0.
            local.aiPort = 0;
        }
    }
}
