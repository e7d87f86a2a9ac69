using System;
using System.Runtime.InteropServices;

namespace SphingoForUnity
{
    /// <summary>
    /// Handle of a connection to a server; pointer-sized, as the native library hands it out.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SPT_SES
    {
        IntPtr buf;

        public static readonly SPT_SES NULL = new SPT_SES();
        public bool isNull { get { return buf == IntPtr.Zero; } }
    }

    /// <summary>
    /// Server-side id of a user, distributor, lobby, room or game server (32 bits).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 4)]
    public struct SPT_SPID
    {
        uint buf;

        public static readonly SPT_SPID NULL = new SPT_SPID();
        public bool isNull { get { return buf == 0; } }
        public static explicit operator uint(SPT_SPID spid) { return spid.buf; }
        public static explicit operator SPT_SPID(uint value) { SPT_SPID spid; spid.buf = value; return spid; }
        public string ToString(string format) { return buf.ToString(format); }
        public override string ToString() { return buf.ToString("X8"); }
    }

    /// <summary>
    /// Attribute bits of a server object (32 bits, the SPD_ATTR flags).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 4)]
    public struct SPT_ATTRIB
    {
        uint buf;

        public static readonly SPT_ATTRIB NULL = new SPT_ATTRIB();
        public bool isNull { get { return buf == 0; } }
        public static explicit operator uint(SPT_ATTRIB attr) { return attr.buf; }
        public static explicit operator SPT_ATTRIB(uint value) { SPT_ATTRIB attr; attr.buf = value; return attr; }
        public static explicit operator SPD_ATTR(SPT_ATTRIB attr) { return (SPD_ATTR)attr.buf; }
        public static explicit operator SPT_ATTRIB(SPD_ATTR value) { return (SPT_ATTRIB)(uint)value; }
    }

    /// <summary>
    /// IPv4 address (32 bits).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 4)]
    public struct SPT_ADDR
    {
        uint buf;

        public static readonly SPT_ADDR NULL = new SPT_ADDR();
        public bool isNull { get { return buf == 0; } }
        public static explicit operator uint(SPT_ADDR addr) { return addr.buf; }
        public static explicit operator SPT_ADDR(uint value) { SPT_ADDR addr; addr.buf = value; return addr; }
    }

    /// <summary>
    /// Ticket of a command sent to a server, matched with its answer (16 bits).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 2)]
    public struct SPT_CMD_TICKET
    {
        ushort buf;

        public static readonly SPT_CMD_TICKET NULL = new SPT_CMD_TICKET();
        public bool isNull { get { return buf == 0; } }
    }

    /// <summary>
    /// Property type asked for in spGetProperty (one byte, an SPD_PROP).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, Size = 1)]
    public struct SPT_PROP_TYPE
    {
        byte buf;
    }
}
