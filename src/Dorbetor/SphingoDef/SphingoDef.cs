/*
 * Managed mirrors of native structures, declared so the interop marshaler can copy them to and
 * from unmanaged memory. Structs without a StructLayout attribute get C#'s default sequential
 * layout and Ansi character set, so fields keep their declared order with natural alignment
 * padding. Types with explicit layout put several fields at offset 0, so one block of memory can
 * be read through different views. ByValTStr and ByValArray fields become fixed-size buffers
 * stored inline, and the Cdecl delegates describe callbacks that native code can invoke. Larger
 * records are built by embedding smaller ones by value, so their sizes add up.
 */
using System;
using System.Runtime.InteropServices;

namespace Dorbetor.SphingoDef {
    public struct SPS_EVT_LEAVE
    {
        public UInt32 objSPID;
        public UInt32 userSPID;
    }
    /// <summary>
    /// Sixteen bytes that can be read one byte at a time or as four 32-bit words over the same
    /// storage. The byte order inside each word follows the host, so on a little-endian machine
    /// Addr0 is the lowest byte of Addr32_0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct SPS_IN6_ADDR
    {
        [FieldOffset(0)]
        public Byte Addr0;
        [FieldOffset(1)]
        public Byte Addr1;
        [FieldOffset(2)]
        public Byte Addr2;
        [FieldOffset(3)]
        public Byte Addr3;
        [FieldOffset(4)]
        public Byte Addr4;
        [FieldOffset(5)]
        public Byte Addr5;
        [FieldOffset(6)]
        public Byte Addr6;
        [FieldOffset(7)]
        public Byte Addr7;
        [FieldOffset(8)]
        public Byte Addr8;
        [FieldOffset(9)]
        public Byte Addr9;
        [FieldOffset(10)]
        public Byte Addr10;
        [FieldOffset(11)]
        public Byte Addr11;
        [FieldOffset(12)]
        public Byte Addr12;
        [FieldOffset(13)]
        public Byte Addr13;
        [FieldOffset(14)]
        public Byte Addr14;
        [FieldOffset(15)]
        public Byte Addr15;
        /// <summary>
        /// Addr32_0 covers Addr0 to Addr3. Writing it replaces those four bytes, and writing any of
        /// those bytes changes it.
        /// </summary>
        [FieldOffset(0)]
        public UInt32 Addr32_0;
        [FieldOffset(4)]
        public UInt32 Addr32_1;
        [FieldOffset(8)]
        public UInt32 Addr32_2;
        [FieldOffset(12)]
        public UInt32 Addr32_3;
    }
    /// <summary>
    /// Pointer fields are 4 bytes in a 32-bit process and 8 in a 64-bit one, so every offset after
    /// Work depends on the bitness of the process.
    /// </summary>
    public struct SPS_INIT_CONNECTION
    {
        public System.IntPtr Work;
        public Int32 Worksize;
        public Int32 LBufNum;
        public Int32 Heapsize;
        public Byte NumUserCh;
        /// <summary>
        /// NumUserCh and NumSysCh (one byte each) plus protocol (two bytes) fill exactly four
        /// bytes, so LocalAddr starts on a 4-byte boundary without padding.
        /// </summary>
        public Byte NumSysCh;
        public Int16 protocol;
        public UInt32 LocalAddr;
        public UInt32 destSPID;
        public UInt32 userSPID;
        public UInt32 userAttr;
        public System.IntPtr pChSetting;
        public System.IntPtr pSysChSetting;
        public SPS_ADDR_INFO RemoteAddr;
    }
    /// <summary>
    /// The fields match SPS_INIT_CONNECTION up to userAttr and the two setting pointers. The
    /// differences are reserved0 in place of the 32-bit LocalAddr and a second address record at
    /// the end.
    /// </summary>
    public struct SPS_INIT_CONNECTION_EX
    {
        public System.IntPtr Work;
        public Int32 Worksize;
        public Int32 LBufNum;
        public Int32 Heapsize;
        public Byte NumUserCh;
        public Byte NumSysCh;
        public Int16 protocol;
        /// <summary>
        /// Takes the same 4-byte slot that LocalAddr uses in SPS_INIT_CONNECTION, so destSPID and
        /// the fields after it keep the same offsets in both structs.
        /// </summary>
        public UInt32 reserved0;
        public UInt32 destSPID;
        public UInt32 userSPID;
        public UInt32 userAttr;
        public System.IntPtr pChSetting;
        public System.IntPtr pSysChSetting;
        public SPS_ADDR_INFO_EX LocalAddr;
        public SPS_ADDR_INFO_EX RemoteAddr;
    }
    /// <summary>
    /// A single 32-bit field at offset 0, giving a 4-byte struct whose layout does not depend on
    /// the default rules.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct SPS_IN_ADDR
    {
        [FieldOffset(0)] public UInt32 Addr;
    }
    public struct SPS_KEEPALIVE_PARAM
    {
        public Int32 RetryCount;
        public UInt32 SendInterval;
        public UInt32 RecvInterval;
    }
    /// <summary>
    /// ByValTStr with SizeConst 32 stores a 32-character inline buffer. The marshaler reserves one
    /// slot for the null terminator, so at most 31 characters of username reach native memory and
    /// longer strings are cut short.
    /// </summary>
    public struct SPS_LOGIN_INFO
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public System.String username;
        /// <summary>
        /// The same rule gives password a 16-character buffer, of which at most 15 characters are
        /// kept.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] public System.String password;
        /// <summary>
        /// The byte array is copied inline as exactly 16 bytes whatever its managed length. attrlen
        /// is a separate field that the marshaler does not tie to it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public Byte[] attribute;
        public Int32 attrlen;
        public System.IntPtr initptr;
    }
    /// <summary>
    /// The string buffers are 48 characters each, so at most 47 characters are kept, and userdata
    /// takes 512 inline bytes. SPS_LOGIN_INFO2_EX has the same fields in the same order.
    /// </summary>
    public struct SPS_LOGIN_INFO2
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)] public System.String username;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)] public System.String password;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)] public Byte[] userdata;
        public Int32 userdatalen;
        public UInt32 crypttype;
        public System.IntPtr initptr;
    }
    public struct SPS_LOGIN_INFO2_EX
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)] public System.String username;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 48)] public System.String password;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)] public Byte[] userdata;
        public Int32 userdatalen;
        public UInt32 crypttype;
        public System.IntPtr initptr;
    }
    /// <summary>
    /// Field for field the same as SPS_LOGIN_INFO, so both marshal to the same native layout.
    /// </summary>
    public struct SPS_LOGIN_INFO_EX
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public System.String username;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] public System.String password;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public Byte[] attribute;
        public Int32 attrlen;
        public System.IntPtr initptr;
    }
    /// <summary>
    /// Intended as a 64-byte alignment block; the declared layout size makes the block 64 bytes,
    /// with dummy as its first byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 64)]
    public struct SPS_MALC_ALIGN
    {
        public SByte dummy;
    }
    /// <summary>
    /// s and x overlap at offset 0, so the header is as large as the larger of the two. With x
    /// fixed at 64 bytes and s holding a pointer plus four 32-bit fields (24 bytes in a 64-bit
    /// process), the header is 64 bytes.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct SPS_MALC_HEADER
    {
        [FieldOffset(0)] public SPS_MALC_HEADER_s s;
        [FieldOffset(0)] public SPS_MALC_ALIGN x;
    }
    public struct SPS_MALC_HEADER_s
    {
        public System.IntPtr ptr;
        public Int32 size;
        public UInt32 used;
        public UInt32 countAlloc;
        public UInt32 countFree;
    }
    /// <summary>
    /// Root is embedded by value, so it takes the first 64 bytes of the heap record and Freep
    /// starts after it.
    /// </summary>
    public struct SPS_MALC_HEAP
    {
        public SPS_MALC_HEADER Root;
        public System.IntPtr Freep;
        public Int32 Size;
        public System.IntPtr Start;
    }
    /// <summary>
    /// The delegate fields marshal as native function pointers. Managed code has to keep the
    /// delegates reachable for as long as native code may call them; once the garbage collector
    /// reclaims one, its function pointer is no longer valid.
    /// </summary>
    public struct SPS_MCCALLBACKS
    {
        public SPS_MCCALLBACKS_cmdfunc cmdfunc;
        public System.IntPtr cmduserdata;
        public SPS_MCCALLBACKS_evtfunc evtfunc;
        public System.IntPtr evtuserdata;
    }
    /// <summary>
    /// A ref IntPtr parameter arrives as the address of a pointer-sized slot, so the callback can
    /// read or replace the pointer stored there.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void SPS_MCCALLBACKS_cmdfunc(System.IntPtr param0, ref System.IntPtr param1);
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void SPS_MCCALLBACKS_evtfunc(System.IntPtr param0, ref System.IntPtr param1);
    /// <summary>
    /// pad brings totStr and numStr up to four bytes ahead of the 256-byte table. ssnS has
    /// SizeConst 1, so only one SPS_SSNMAN element is marshaled inline.
    /// </summary>
    public struct SPS_ORDER
    {
        public Byte totStr;
        public Byte numStr;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public SByte[] pad;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)] public SByte[] table;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)] public SPS_SSNMAN[] ssnS;
    }
    /// <summary>
    /// local_port is two bytes and is followed by a 32-bit field, so sequential layout inserts two
    /// padding bytes to put retry_max back on a 4-byte boundary.
    /// </summary>
    public struct SPS_PING_PARAM
    {
        public Int32 targ_num;
        public System.IntPtr work;
        public Int32 work_size;
        public UInt32 local_addr;
        public UInt16 local_port;
        public Int32 retry_max;
        /// <summary>
        /// Stored as a native function pointer, with the same rule as the other delegate fields:
        /// the delegate must stay alive while native code may call it.
        /// </summary>
        public SPS_PING_PARAM_cbkfunc cbkfunc;
        public System.IntPtr usrarg;
    }
    public struct SPS_PING_PARAM_EX
    {
        public Int32 targ_num;
        public System.IntPtr work;
        public Int32 work_size;
        public SPS_ADDR_INFO_EX local;
        public Int32 retry_max;
        public SPS_PING_PARAM_cbkfunc cbkfunc;
        public System.IntPtr usrarg;
    }
    /// <summary>
    /// The SPE_PING_SVSTAT argument is marshaled as the enum's underlying integer type.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void SPS_PING_PARAM_cbkfunc(UInt32 hdl, SPE_PING_SVSTAT status, UInt32 rtt, System.IntPtr usrarg);
    /// <summary>
    /// portstat has SizeConst 1, so the marshaler copies exactly one SPS_PORT_STAT entry after
    /// bind_err_cnt.
    /// </summary>
    public struct SPS_PORTMAN
    {
        public UInt16 last_gave_port;
        public UInt16 start_port;
        public Int32 range;
        public Int32 next_serve;
        public Int32 bind_err_cnt;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)] public SPS_PORT_STAT[] portstat;
    }
    public struct SPS_PORT_STAT
    {
        public UInt16 portno;
        public Int16 status;
    }
    /// <summary>
    /// type, reserved and length fill four bytes, so data starts at offset 4. In a 64-bit process
    /// the pointer inside data makes the marshaler pad that offset up to 8.
    /// </summary>
    public struct SPS_PROP_DATA32
    {
        public Byte type;
        public Byte reserved;
        public Int16 length;
        public SPS_PROP_DATA_DATA data;
    }
    public struct SPS_PROP_DATA64
    {
        public Byte type;
        public Byte reserved;
        public Int16 length;
        /// <summary>
        /// reserved2 explicitly moves data to offset 8, matching the placement that 8-byte pointer
        /// alignment would need.
        /// </summary>
        public UInt32 reserved2;
        public SPS_PROP_DATA_DATA data;
    }
    /// <summary>
    /// Every member starts at offset 0, so the union is the size of a pointer and only the member
    /// written last is meaningful. On a little-endian host the UInt16 members read the low two
    /// bytes of whatever pointer value occupies the slot.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct SPS_PROP_DATA_DATA
    {
        [FieldOffset(0)]
        public System.IntPtr LobbyProperty;
        [FieldOffset(0)]
        public UInt16 LobbyMaxUsers;
        [FieldOffset(0)]
        public System.IntPtr RoomProperty;
        [FieldOffset(0)]
        public System.IntPtr RoomPassword;
        [FieldOffset(0)]
        public UInt16 RoomMaxUsers;
        [FieldOffset(0)]
        public UInt16 RoomMaxWatchers;
        [FieldOffset(0)]
        public UInt16 RoomAutoStartMax;
        [FieldOffset(0)]
        public UInt16 RoomAutoStartMin;
        [FieldOffset(0)]
        public UInt16 RoomAutoStartTimeOut;
        [FieldOffset(0)]
        public System.IntPtr UserProperty;
        [FieldOffset(0)]
        public System.IntPtr TypicalPropertyData;
        [FieldOffset(0)]
        public UInt16 TypicalU16Value;
    }
    /// <summary>
    /// The attribute words come first, then the two length fields, then the two pointers. In a
    /// 64-bit process that puts the pointers at offsets 16 and 24 without padding.
    /// </summary>
    public struct SPS_QUERYPARAM
    {
        public UInt32 LobbyAttr;
        public UInt32 RoomAttr;
        public Int32 LobbyPropLen;
        public Int32 RoomPropLen;
        public System.IntPtr LobbyProperty;
        public System.IntPtr RoomProperty;
    }
    /// <summary>
    /// After the 2-byte ticketNo, pointer alignment pads data to offset 8 in both 32-bit and 64-bit
    /// processes: two padding bytes with 4-byte pointers, six with 8-byte ones.
    /// </summary>
    public struct SPS_RECV_APP_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public System.IntPtr data;
    }
    public struct SPS_RECV_CHANGEDIST_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public Int16 reserved;
    }
    public struct SPS_RECV_CREATEJOIN_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        /// <summary>
        /// flag and pad fill the two bytes after ticketNo, so lobbySPID starts at offset 8.
        /// </summary>
        public Byte flag;
        public Byte pad;
        public UInt32 lobbySPID;
        public UInt32 roomSPID;
        public UInt32 gameserverSPID;
    }
    public struct SPS_RECV_CREATE_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public Int16 reserved;
    }
    public struct SPS_RECV_DELETE_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public Int16 reserved;
    }
    /// <summary>
    /// Each event view begins at offset 0, so the union is as large as the largest event struct,
    /// and the fields read are only meaningful for the event that was actually written.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct SPS_RECV_EVT_DATA
    {
        [FieldOffset(0)] public SPS_EVT_CREATE CreateEvt;
        [FieldOffset(0)] public SPS_EVT_DELETE DeleteEvt;
        [FieldOffset(0)] public SPS_EVT_JOIN JoinEvt;
        [FieldOffset(0)] public SPS_EVT_LEAVE LeaveEvt;
        [FieldOffset(0)] public SPS_EVT_CHG_ATTR ChgAttrEvt;
        [FieldOffset(0)] public SPS_EVT_CHG_PROP ChgPropEvt;
        [FieldOffset(0)] public SPS_EVT_CHGPROP ChgPrptEvt;
        [FieldOffset(0)] public SPS_EVT_GAME_AUTO_START GameAutoStartEvt;
        [FieldOffset(0)] public SPS_EVT_ABORT AbortEvt;
    }
    public struct SPS_RECV_GATHER_PROP_BODY
    {
        public UInt32 spid;
        public SPS_RECV_PROPV2_RES property;
    }
    public struct SPS_RECV_GATHER_PROP_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public UInt16 objnum;
        public SPS_RECV_GATHER_PROP_BODY data;
    }
    /// <summary>
    /// Unlike most other response structs here, attr comes before ticketNo, so ticketNo is at
    /// offset 8 instead of 4.
    /// </summary>
    public struct SPS_RECV_GETSET_ATTR_RES
    {
        private Int32 result;
        public UInt32 attr;
        public UInt16 ticketNo;
        public Int16 reserved;
    }
    public struct SPS_RECV_GETSET_PROP_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public Int16 propnum;
        public SPS_RECV_PROPV2_RES property;
    }
    public struct SPS_RECV_GET_ATTR_RES
    {
        public Int32 result;
        public UInt32 attr;
        public UInt16 ticketNo;
        public Int16 reserved;
    }
    public struct SPS_RECV_GET_PROP_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public Int16 propnum;
        public Int32 data;
    }
    /// <summary>
    /// Each time is split into a seconds field and a microseconds field. For example, 2.5 seconds
    /// is stored as sec 2 and usec 500000.
    /// </summary>
    public struct SPS_RECV_GET_TIME_OF_DAY_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public Int16 reserved;
        public Int32 client_time_sec;
        public Int32 client_time_usec;
        public Int32 Distributor_time_sec;
        public Int32 Distributor_time_usec;
    }
    /// <summary>
    /// cmdNo is an enum and marshals as its underlying integer, so the fields after it follow that
    /// integer's size.
    /// </summary>
    public struct SPS_RECV_INFO
    {
        public SPE_SPCL_CMD cmdNo;
        public Int32 minimumbufsize;
        public Int32 datasize;
        public UInt32 srcSPID;
    }
    public struct SPS_RECV_JLCD
    {
        public Int32 result;
        public UInt16 ticketNo;
        public Int16 reserved;
    }
    public struct SPS_RECV_JOIN_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public Int16 reserved;
    }
    public struct SPS_RECV_LEAVE_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public Int16 reserved;
    }
    /// <summary>
    /// property_string is a 256-character inline buffer. The marshaler reads it up to the first
    /// null character or the end of the buffer.
    /// </summary>
    public struct SPS_RECV_LOGIN_DIST_RES
    {
        public UInt32 distributorSPID;
        public UInt32 distributorIPAddr;
        public UInt32 distributorAttr;
        public UInt16 udpPort;
        public UInt16 tcpPort;
        public UInt16 numofusers;
        public UInt16 maxusers;
        public Byte proplen;
        public Byte loadValue;
        public Int16 userdatalen;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public System.String property_string;
    }
    /// <summary>
    /// hostname and property_string each take their own 256-character inline buffer, so the two
    /// strings alone take 512 characters of the record.
    /// </summary>
    public struct SPS_RECV_LOGIN_DIST_RES_EX
    {
        public UInt32 spid;
        public SPS_ADDR_INFO_EX_ADDR ipAddress;
        public UInt32 attribute;
        public UInt16 udpPort;
        public UInt16 tcpPort;
        public UInt16 numofusers;
        public UInt16 maxusers;
        public Byte proplen;
        public Byte loadValue;
        public Byte hostnameLen;
        public Byte saFamily;
        public Int16 userdatalen;
        public UInt16 reserved;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public System.String hostname;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public System.String property_string;
    }
    /// <summary>
    /// After result, reasoncode and the two single-byte fields fill four bytes, which keeps
    /// userSPID on a 4-byte boundary at offset 8.
    /// </summary>
    public struct SPS_RECV_LOGIN_RES
    {
        public Int32 result;
        public Int16 reasoncode;
        public SByte reserved1;
        public Byte reason_len;
        public UInt32 userSPID;
        public Int16 MinKeepAlive;
        public Int16 MaxKeepAlive;
        public Int16 numDistributor;
        public Int16 reserved2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)] public System.String reason_string;
    }
    public struct SPS_RECV_MATCHING_RES
    {
        public Int32 result;
        public Int16 MinKeepAlive;
        public Int16 MaxKeepAlive;
        public UInt32 userSPID;
    }
    /// <summary>
    /// distinfo is embedded by value, including its 256-character string buffer, so udatatop comes
    /// after the whole distributor record.
    /// </summary>
    public struct SPS_RECV_MATCHING_RESULT
    {
        public SPS_RECV_LOGIN_DIST_RES distinfo;
        public UInt32 udatatop;
    }
    public struct SPS_RECV_MATCHING_RESULT_EX
    {
        public SPS_RECV_LOGIN_DIST_RES_EX distinfo;
        public UInt32 udatatop;
    }
    public struct SPS_RECV_PROPV2_RES
    {
        public Byte len;
        public Byte type;
        public UInt16 reserved;
        public SPS_RECV_PROPV2_RES_val val;
    }
    /// <summary>
    /// u8, u16 and u32 overlay the same four bytes. On a little-endian host, if u32 holds
    /// 0x00000102, then u16 reads 0x0102 and u8 reads 0x02.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct SPS_RECV_PROPV2_RES_val
    {
        [FieldOffset(0)] public Byte u8;
        [FieldOffset(0)] public UInt16 u16;
        [FieldOffset(0)] public UInt32 u32;
    }
    public struct SPS_RECV_PROP_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public Int16 propnum;
        public Int32 data;
    }
    /// <summary>
    /// data holds one SPS_RES_QUERY_DATA inline. The struct itself marshals only that one record.
    /// </summary>
    public struct SPS_RECV_QUERY_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public Int16 objnum;
        public SPS_RES_QUERY_DATA data;
    }
    /// <summary>
    /// All response views start at offset 0, so result always sits at offset 0. ticketNo is at
    /// offset 4 in most views, but the attribute responses have it at offset 8 because attr comes
    /// first.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct SPS_RECV_RES_UNION
    {
        [FieldOffset(0)] public SPS_RECV_JOIN_RES JoinCmdRes;
        [FieldOffset(0)] public SPS_RECV_LEAVE_RES LeaveCmdRes;
        [FieldOffset(0)] public SPS_RECV_CREATE_RES CreateCmdRes;
        [FieldOffset(0)] public SPS_RECV_DELETE_RES DeleteCmdRes;
        [FieldOffset(0)] public SPS_RECV_QUERY_RES QueryCmdRes;
        [FieldOffset(0)] public SPS_RECV_GET_ATTR_RES GetAttrCmdRes;
        [FieldOffset(0)] public SPS_RECV_SET_ATTR_RES SetAttrCmdRes;
        [FieldOffset(0)] public SPS_RECV_GETSET_PROP_RES GetSetPropCmdRes;
        [FieldOffset(0)] public SPS_RECV_GET_PROP_RES GetPropCmdRes;
        [FieldOffset(0)] public SPS_RECV_SET_PROP_RES SetPropCmdRes;
        [FieldOffset(0)] public SPS_RECV_GET_TIME_OF_DAY_RES GetTimeOfDayCmdRes;
        [FieldOffset(0)] public SPS_RECV_GATHER_PROP_RES GatherPropCmdRes;
        [FieldOffset(0)] public SPS_RECV_CHANGEDIST_RES ChangeDistCmdRes;
        [FieldOffset(0)] public SPS_RECV_CREATEJOIN_RES CreateJoinCmdRes;
        [FieldOffset(0)] public SPS_RECV_APP_RES AppCmdRes;
    }
    public struct SPS_RECV_SET_ATTR_RES
    {
        public Int32 result;
        public UInt32 attr;
        public UInt16 ticketNo;
        public Int16 reserved;
    }
    public struct SPS_RECV_SET_PROP_RES
    {
        public Int32 result;
        public UInt16 ticketNo;
        public Int16 propnum;
        public Int32 data;
    }
    /// <summary>
    /// num is followed by three inline callback entries. The marshaler copies all three whatever
    /// value num holds.
    /// </summary>
    public struct SPS_REGIST_SYSCBKS
    {
        public Int32 num;
        /// <summary>
        /// Each entry's delegate field becomes a native function pointer, so every assigned
        /// delegate must be kept alive by managed code.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)] public SPS_REGIST_SYS_CALLBACK[] cbks;
    }
    public struct SPS_REGIST_SYS_CALLBACK
    {
        public SPS_REGIST_SYS_CALLBACK_func func;
        public System.IntPtr userdata;
        public Int32 chno;
    }
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void SPS_REGIST_SYS_CALLBACK_func(System.IntPtr param0, System.IntPtr param1);
    /// <summary>
    /// cbks is a single entry held by value, not an array, so only one callback record follows num.
    /// </summary>
    public struct SPS_REGIST_USRCBKS
    {
        public Int32 num;
        public SPS_REGIST_USR_CALLBACK cbks;
    }
    public struct SPS_REGIST_USR_CALLBACK
    {
        /// <summary>
        /// func is a raw pointer, not a delegate. To use a managed callback such as an
        /// SPS_REGIST_USR_CALLBACK_func, convert it to a pointer, for example with
        /// Marshal.GetFunctionPointerForDelegate, and keep the delegate alive.
        /// </summary>
        public System.IntPtr func;
        public System.IntPtr userdata;
        public Int32 chno;
    }
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void SPS_REGIST_USR_CALLBACK_func(System.IntPtr param0, Int32 param1, ref System.IntPtr param2);
    public struct SPS_RES_QUERY_DATA
    {
        public UInt32 objSPID;
        public UInt32 objAttr;
    }
    /// <summary>
    /// The four handle fields link each buffer into two chains, one by fragment and one by packet.
    /// bufS and curS each pair an address with a size.
    /// </summary>
    public struct SPS_SBUF
    {
        public System.IntPtr frgmntNextH;
        public System.IntPtr frgmntPrevH;
        public System.IntPtr packetNextH;
        public System.IntPtr packetPrevH;
        public SPS_SBUF_CK bufS;
        public SPS_SBUF_CK curS;
        public System.IntPtr workP;
        public System.IntPtr coSbufH;
        public Int16 sackSize;
        public UInt16 flags;
        public SPS_SBUF_uwk uwk;
        public Int32 rwnd_decrease;
        public UInt32 ch_attr;
        public Byte ch;
        /// <summary>
        /// ch plus the three reserved bytes fill four bytes, so from_addr starts on a 4-byte
        /// boundary.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)] public Byte[] reserved1;
        public SPS_ADDR_INFO_EX from_addr;
        public SPS_ADDR_INFO_EX to_addr;
        public System.IntPtr tcbH;
    }
    public struct SPS_SBUF_CK
    {
        public System.IntPtr adrP;
        public Int32 size;
    }
    /// <summary>
    /// headH and tailH mark the ends of the queue, while numSbuf and numData are kept as separate
    /// counts.
    /// </summary>
    public struct SPS_SBUF_QUE
    {
        public System.IntPtr nextH;
        public System.IntPtr prevH;
        public System.IntPtr headH;
        public System.IntPtr tailH;
        public Int32 numSbuf;
        public Int32 numData;
    }
    /// <summary>
    /// The fixed byte buffer stores pad inline inside the struct. It requires the unsafe modifier
    /// and a build with unsafe code enabled.
    /// </summary>
    public unsafe struct SPS_SBUF_UWK_ESCTP
    {
        public UInt32 time_sent;
        public UInt32 tsn;
        public SByte retrans_cnt;
        public SByte TsnMissinCnt;
        public Int16 RUboundary;
        public UInt16 frgCnt;
        public UInt16 chsn;
        public System.IntPtr psack;
        public Byte flag;
        public fixed Byte pad[3];
    }
    public struct SPS_SBUF_UWK_SGSL
    {
        public Int32 pad;
    }
    public struct SPS_SBUF_UWK_SIF
    {
        public System.IntPtr save_rcv_sfh;
    }
    /// <summary>
    /// One of the protocol-specific views that share the per-buffer work area in SPS_SBUF_uwk.
    /// </summary>
    public struct SPS_SBUF_UWK_SPL
    {
        public UInt32 srcSPID;
        public UInt32 dstSPID;
        public Byte cmd;
        public Byte read_status;
        public Int16 minbufsize;
        public Int32 datasize;
        public Int32 length;
    }
    /// <summary>
    /// Contains two queue records by value, each with its own head, tail and counts.
    /// </summary>
    public struct SPS_SBUF_WORK
    {
        public System.IntPtr nextH;
        public System.IntPtr prevH;
        public SPS_SBUF_QUE spLfreeQueS;
        public SPS_SBUF_QUE spCfreeQueS;
        public System.IntPtr sbHeapH;
        public Int16 numLbuf;
        public Int16 workFlag;
    }
    /// <summary>
    /// The declared size fixes the union at no less than seven 32-bit words; pad and each
    /// protocol-specific view overlay it from offset 0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 28)]
    public struct SPS_SBUF_uwk
    {
        [FieldOffset(0)] public Int32 pad;
        [FieldOffset(0)] public SPS_SBUF_UWK_SIF sbf_uwk_sif;
        [FieldOffset(0)] public SPS_SBUF_UWK_ESCTP sbf_uwk_esctp;
        [FieldOffset(0)] public SPS_SBUF_UWK_SGSL sbf_uwk_sgsl;
        [FieldOffset(0)] public SPS_SBUF_UWK_SPL sbf_uwk_spl;
    }
    /// <summary>
    /// remote_port and reserved together fill four bytes after remote_addr, so signature sits at
    /// offset 8 with no padding.
    /// </summary>
    public struct SPS_SETPINGTARGET
    {
        public UInt32 remote_addr;
        public UInt16 remote_port;
        public UInt16 reserved;
        public UInt32 signature;
        public Int32 timeout;
    }
    public struct SPS_SETPINGTARGET_EX
    {
        public SPS_ADDR_INFO_EX remote;
        public UInt32 signature;
        public Int32 timeout;
    }
    /// <summary>
    /// bindChArray always marshals 128 inline entries, whatever num says.
    /// </summary>
    public struct SPS_SGSL_BIND_LIST
    {
        public Int32 num;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)] public SPS_BIND_CH[] bindChArray;
    }
    public struct SPS_SGSL_CRYPT
    {
        public Int32 cryptFlag;
        public SPS_BLFSH bfS;
    }
    /// <summary>
    /// TxQWk and tmngWork are fixed inline arrays of 6 and 16 32-bit words. crypt is embedded by
    /// value, so its size adds directly to the control block.
    /// </summary>
    public struct SPS_SGSL_TCB
    {
        public System.IntPtr pEsctpTcb;
        public System.IntPtr pSifTcb;
        public System.IntPtr pUlTcb;
        public System.IntPtr TxBufH;
        public System.IntPtr TxQH;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public UInt32[] TxQWk;
        public Int32 transport;
        public System.IntPtr recvTimer;
        public System.IntPtr sendTimer;
        public UInt32 RecvInterval;
        public UInt32 SendInterval;
        public Int32 RetryKeepAlive;
        public Int16 SendCounter;
        public Int16 reserved;
        public SPS_SGSL_CRYPT crypt;
        public Int32 lastStat;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public UInt32[] tmngWork;
    }
    /// <summary>
    /// msg is a 15-character inline buffer, so at most 14 characters survive marshaling once the
    /// terminator is reserved.
    /// </summary>
    public struct SPS_SIF_LASTERR
    {
        public Int32 ErrNo;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)] public System.String msg;
        public Int32 protocol;
        public SPS_ADDR_INFO_EX local;
        public SPS_ADDR_INFO_EX remote;
    }
    /// <summary>
    /// The fixed arrays, 6 words for save_rcv_sbquewk, 4 bytes for SgslHeaderBuf and 6 words for
    /// TxQueWork, are stored inline. Prev and Next are pointers placed at the end of the record.
    /// </summary>
    public struct SPS_SIF_TCB
    {
        public Int32 TcpReadPhase;
        public Int32 InternalStat;
        public UInt32 sockd;
        public Int32 LastError;
        public SPS_ADDR_INFO_EX local_addr;
        public SPS_ADDR_INFO_EX remote_addr;
        public spSockAddrStorage remote_sockaddr;
        public UInt32 remote_sockaddr_size;
        public Int32 RecvPhase;
        public System.IntPtr prcvbuf;
        public Int32 remain_rcv_sz;
        public System.IntPtr save_rcv_sbhQH;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public UInt32[] save_rcv_sbquewk;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public SByte[] SgslHeaderBuf;
        public System.IntPtr TxQH;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public UInt32[] TxQueWork;
        public System.IntPtr pUlTcb;
        public Int32 SockRcvBufSz;
        public Int32 Protocol;
        public UInt32 connectReqTime;
        public UInt32 connectTimeout;
        public System.IntPtr Prev;
        public System.IntPtr Next;
    }
    /// <summary>
    /// The two address records are embedded by value between the pointer fields, so the offsets of
    /// the later pointers depend on the size of SPS_ADDR_INFO_EX.
    /// </summary>
    public struct SPS_SPL_TCB
    {
        public Int32 SplStatus;
        public Int32 protocol;
        public Int16 server;
        public Int16 logincmd;
        public System.IntPtr SendPendQueH;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public UInt32[] SendPendQueWk;
        public System.IntPtr pLlWork;
        public SPS_ADDR_INFO_EX FromAddr;
        public SPS_ADDR_INFO_EX ToAddr;
        public System.IntPtr pSgslTcb;
        public System.IntPtr pUlTcb;
        public System.IntPtr pBindList;
        public System.IntPtr TxBufH;
    }
    /// <summary>
    /// txSsn and cSsn fill four bytes before attr, and queWork adds six 32-bit words inline after
    /// the queue pointer.
    /// </summary>
    public struct SPS_SSNMAN
    {
        public UInt16 txSsn;
        public UInt16 cSsn;
        public Int32 attr;
        public System.IntPtr queH;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public UInt32[] queWork;
    }
    /// <summary>
    /// SplErrHistry holds eight 32-bit values inline, followed by the buffer, network and
    /// last-error records, all embedded by value.
    /// </summary>
    public struct SPS_STATISTICS
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)] public Int32[] SplErrHistry;
        public SPS_BUF_INFO RxBufInfo;
        public SPS_BUF_INFO TxBufInfo;
        public SPS_ESCTP_NETSTAT EsctpNetStat;
        public SPS_SIF_LASTERR SifLastErr;
    }
    public struct SPS_SYS_CH_SETTING
    {
        public Int32 chno;
        public System.IntPtr user_data;
        public SPS_SYS_CH_SETTING_func func;
    }
    /// <summary>
    /// All six members share the slot at offset 0, so only one handler is stored. Whichever member
    /// was written last is what native code finds in that slot.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct SPS_SYS_CH_SETTING_func
    {
        [FieldOffset(0)] public _cmd_func cmd_func;
        [FieldOffset(0)] public _un_cmd_func un_cmd_func;
        [FieldOffset(0)] public _evt_func evt_func;
        [FieldOffset(0)] public _chat_func chat_func;
        [FieldOffset(0)] public _un_chat_func un_chat_func;
        [FieldOffset(0)] public _login_func login_func;
    }
}
