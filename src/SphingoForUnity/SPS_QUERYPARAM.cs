/*
 * Query settings with lobby and room attributes, property lengths and property pointers;
 * sequential layout lets the two IntPtr fields grow with the process's pointer width.
 */
using System;
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    public struct SPS_QUERYPARAM
    {
        public SPT_ATTRIB LobbyAttr;
        public SPT_ATTRIB RoomAttr;
        public int LobbyPropLen;
        public int RoomPropLen;
        public IntPtr LobbyProperty;
        public IntPtr RoomProperty;
    }
}
