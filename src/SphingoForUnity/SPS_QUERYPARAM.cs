using System;
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    /// <summary>
    /// Each property pointer is paired with its length field; LobbyPropLen goes with LobbyProperty
    /// and RoomPropLen with RoomProperty.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, CharSet = CharSet.Ansi, Size = 24)]
    public struct SPS_QUERYPARAM
    {
        [FieldOffset(0)] public SPT_ATTRIB LobbyAttr;
        [FieldOffset(4)] public SPT_ATTRIB RoomAttr;
        [FieldOffset(8)] public int LobbyPropLen;
        [FieldOffset(12)] public int RoomPropLen;
        [FieldOffset(16)] public IntPtr LobbyProperty;
        [FieldOffset(20)] public IntPtr RoomProperty;
    }
}
