/*
 * Value union for SPS_PROP_DATA in which pointer members and 16-bit members overlap at offset 0.
 * No Size is given, so the struct is as wide as its largest member, one pointer.
 */
using System;
using System.Runtime.InteropServices;


namespace SphingoForUnity
{
    /// <summary>
    /// Every member shares offset 0, so only the one matching the prop type is meaningful.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, CharSet = CharSet.Ansi)]
    public unsafe struct SPS_PROP_DATA_data
    {
        [FieldOffset(0)] public IntPtr LobbyProperty;
        /// <summary>
        /// A ushort written here sets only two bytes and leaves the rest of any pointer stored
        /// earlier in place, so read back the same member that was written.
        /// </summary>
        [FieldOffset(0)] public ushort LobbyMaxUsers;
        [FieldOffset(0)] public IntPtr RoomProperty;
        [FieldOffset(0)] public byte* RoomPassword;
        [FieldOffset(0)] public ushort RoomMaxUsers;
        [FieldOffset(0)] public ushort RoomMaxWatchers;
        [FieldOffset(0)] public ushort RoomAutoStartMax;
        [FieldOffset(0)] public ushort RoomAutoStartMin;
        [FieldOffset(0)] public ushort RoomAutoStartTimeOut;
        [FieldOffset(0)] public IntPtr UserProperty;
        [FieldOffset(0)] public byte* TypicalPropertyData;
        [FieldOffset(0)] public ushort TypicalU16Value;
    }
}
