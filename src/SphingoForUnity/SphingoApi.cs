/*
 * Exposes the native sphingo library to managed code as static extern methods, plus sizing helpers
 * for the memory it works in. Most commands take a session handle and hand back a ticket through
 * an out parameter. The GetCmdInfo, GetEvtInfo and GetGameDataInfo calls describe pending data,
 * and the Recv calls copy it into a caller buffer, either for a given ticket or without one. The
 * spMc wrappers reuse the general entry points. The SPM helpers add up Marshal.SizeOf of layout
 * structs and constants into byte and buffer counts, with no native call.
 */
using System;
using System.Runtime.InteropServices;

using spDelegateCommandCallback = SphingoForUnity.DelegateCommandCallback;
using spDelegateEvtCallback = SphingoForUnity.DelegateEvtCallback;
using spDelegateLoginCallback = SphingoForUnity.DelegateLoginCallback;
using spDelegateLoginEvtCallback = SphingoForUnity.DelegateLoginEvtCallback;

namespace SphingoForUnity
{
    public class SphingoApi
    {
        public const int SPD_LBNUM_MIN = 5;
        public const int SPD_BUF_POOL_FRAMES = 5;
        public const int SPD_NUM_CMDBUF = 5;
        public const int SPD_MAXNUM_OF_ASSOC = 1;
        public const int SPD_AVE_CMD_SIZE = 300;
        /// <summary>
        /// SPM_CALC_BWORK_SIZE always reserves port state for this many ports.
        /// </summary>
        public const int SPD_DEFAULT_PORT_RANGE = 16;

        /// <summary>
        /// SPM_SBUF_CALCWORK reserves one SPD_SBUF_LARGE_SIZE block per large buffer and adds
        /// SPD_SBUF_MEM_ALIGN bytes once to its total.
        /// </summary>
        public const int SPD_SBUF_SMALL_SIZE = 1024;
        public const int SPD_SBUF_LARGE_SIZE = 1472;
        public const int SPD_SBUF_MEM_ALIGN = 64;
        public const int SPD_CRYPT_WORKSIZE = 3264;
        /// <summary>
        /// Every channel-work size adds these 8 system channels to the user channel count, and the
        /// A work area holds exactly SPD_MAX_TICKETS ticket objects.
        /// </summary>
        public const int SPD_NUM_SYSCH = 8;
        public const int SPD_MAX_TICKETS = 8;

        public const int SPD_USERDATA_MAXLEN = 255;

        /// <summary>
        /// Used by every DllImport below; the runtime applies its usual platform naming, for
        /// example sphingo.dll on Windows or libsphingo.so on Linux.
        /// </summary>
        private const string pluginName = "sphingo";

// --- Library Function -------------------------------------------- 
        [DllImport(pluginName, EntryPoint="spSetAttribute")]
        public static extern SPE_RETCODE spSetAttribute(SPT_SES hdl, SPT_SPID destSPID, SPT_ATTRIB attr, out SPT_CMD_TICKET ticket);
        /// <summary>
        /// Each command with an out SPT_CMD_TICKET gets a ticket that identifies it in the
        /// by-ticket calls spGetCmdInfoByTicket, spRecvCmdRspByTicket and spGetCommandStatus.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spGetAttribute")]
        public static extern SPE_RETCODE spGetAttribute(SPT_SES hdl, SPT_SPID destSPID, out SPT_CMD_TICKET ticket);
        /// <summary>
        /// The out parameters of spSetDistributorInfo, spSetUserInfo, spSetWorkInfo and
        /// spSetLoginInfo produce SPS_INIT_CONNECTION values. This call takes one by reference and
        /// returns a new session handle through hdl.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spJoinToDistributor")]
        public static extern SPE_RETCODE spJoinToDistributor(ref SPS_INIT_CONNECTION initptr, out SPT_SES hdl, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spLeaveFromDistributor")]
        public static extern SPE_RETCODE spLeaveFromDistributor(SPT_SES hdl, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spChangeDistributor")]
        public static extern SPE_RETCODE spChangeDistributor(SPT_SES hdl, ref SPS_ADDR_INFO addrinfo, int protocol, SPT_SPID dstSPID, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spSetJoinDistTimeout")]
        public static extern SPE_RETCODE spSetJoinDistTimeout(ushort timeout);
        [DllImport(pluginName, EntryPoint="spAbort")]
        public static extern SPE_RETCODE spAbort(SPT_SES hdl);
        [DllImport(pluginName, EntryPoint="spGetTimeOfDay")]
        public static extern SPE_RETCODE spGetTimeOfDay(SPT_SES hdl, int time_sec, int time_usec, out SPT_CMD_TICKET ticket);
        /// <summary>
        /// data is a raw address of length bytes, and the marshaler passes the IntPtr as is. A
        /// managed array must therefore be pinned, or copied to unmanaged memory, by the caller for
        /// the duration of the call.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spSendGameData")]
        public unsafe static extern SPE_RETCODE spSendGameData(SPT_SES hdl, SPT_SPID destSPID, int chno, IntPtr data, int length, SPE_MULTICAST_MODE mmode);
        [DllImport(pluginName, EntryPoint="spPutGameData")]
        public static extern SPE_RETCODE spPutGameData(SPT_SES hdl, SPT_SPID destSPID, int chno, IntPtr data, int length, SPE_MULTICAST_MODE mmode);
        /// <summary>
        /// userSPIDs points to numUsers consecutive SPT_SPID values, for example through a fixed
        /// statement over an SPT_SPID array.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spSendGameDataToUsers")]
        public unsafe static extern SPE_RETCODE spSendGameDataToUsers(SPT_SES hdl, SPT_SPID destSPID, int chno, SPT_SPID* userSPIDs, int numUsers, IntPtr data, int length);
        [DllImport(pluginName, EntryPoint="spPutGameDataToUsers")]
        public unsafe static extern SPE_RETCODE spPutGameDataToUsers(SPT_SES hdl, SPT_SPID destSPID, int chno, SPT_SPID* userSPIDs, int numUsers, IntPtr data, int length);
        [DllImport(pluginName, EntryPoint="spSendGameDataI")]
        public static extern SPE_RETCODE spSendGameDataI(SPT_SES hdl, SPT_SPID destSPID, int chno, IntPtr data, int length, SPE_MULTICAST_MODE mmode, int SendOrPut);
        [DllImport(pluginName, EntryPoint="spCreateLobby")]
        public static extern SPE_RETCODE spCreateLobby(SPT_SES hdl, SPT_ATTRIB LobbyAttr, out SPT_CMD_TICKET ticket);
        /// <summary>
        /// arg_size is a byte, so at most 255 argument bytes can be described.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spCreateRoom")]
        unsafe public static extern SPE_RETCODE spCreateRoom(SPT_SES hdl, SPT_ATTRIB RoomAttr, byte GStype, sbyte* argment, byte arg_size, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spDeleteLobby")]
        public static extern SPE_RETCODE spDeleteLobby(SPT_SES hdl, SPT_SPID destSPID, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spJoinToLobby")]
        public static extern SPE_RETCODE spJoinToLobby(SPT_SES hdl, SPT_SPID destSPID, out SPT_CMD_TICKET ticket);
        /// <summary>
        /// passwd is marshaled as a null-terminated single-byte string (LPStr), converted from the
        /// managed string on each call.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spJoinToRoom")]
        public static extern SPE_RETCODE spJoinToRoom(SPT_SES hdl, SPT_SPID destSPID, [MarshalAs(UnmanagedType.LPStr)] string passwd, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spLeaveFromLobby")]
        public static extern SPE_RETCODE spLeaveFromLobby(SPT_SES hdl, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spLeaveFromRoom")]
        public static extern SPE_RETCODE spLeaveFromRoom(SPT_SES hdl, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spCreateJoinRoom")]
        public static extern SPE_RETCODE spCreateJoinRoom(SPT_SES hdl, ref SPS_QUERYPARAM qparam, ref SPS_CREATEPARAM cparam, out SPT_CMD_TICKET ticket);
        /// <summary>
        /// items points to numItem consecutive SPS_PROP_DATA structs. spGetProperty below takes its
        /// array of property types the same way.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spSetProperty")]
        public unsafe static extern SPE_RETCODE spSetProperty(SPT_SES hdl, SPT_SPID destSPID, int numItem, SPS_PROP_DATA* items, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spGetProperty")]
        public unsafe static extern SPE_RETCODE spGetProperty(SPT_SES hdl, SPT_SPID destSPID, int numItem, SPT_PROP_TYPE* items, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spGatherProperty")]
        public unsafe static extern SPE_RETCODE spGatherProperty(SPT_SES hdl, SPD_PROP propType, SPT_SPID* spidList, int numSpid, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spQuery")]
        public static extern SPE_RETCODE spQuery(SPT_SES hdl, SPD_OBJ objtype, SPT_SPID depSPID, int MaxDimands, SPT_ATTRIB attr_mask, SPT_ATTRIB attr_cmp, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spQueryGameServer")]
        public static extern SPE_RETCODE spQueryGameServer(SPT_SES hdl, SPT_SPID destSPID, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spSendAppCmd")]
        public static extern SPE_RETCODE spSendAppCmd(SPT_SES hdl, IntPtr data, int size, out SPT_CMD_TICKET ticket);
        [DllImport(pluginName, EntryPoint="spSendAppEvt")]
        public static extern SPE_RETCODE spSendAppEvt(SPT_SES hdl, IntPtr data, int size);
        [DllImport(pluginName, EntryPoint="spPingInit")]
        public static extern SPE_RETCODE spPingInit(ref SPS_PING_PARAM param);
        [DllImport(pluginName, EntryPoint="spPingExit")]
        public static extern SPE_RETCODE spPingExit();
        [DllImport(pluginName, EntryPoint="spPingSetTarget")]
        public static extern SPE_RETCODE spPingSetTarget(ref SPS_SETPINGTARGET targ, out SPT_PINGHANDLE hdl);
        /// <summary>
        /// Unlike its neighbours, this returns a plain int rather than SPE_RETCODE.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spPingStart")]
        public static extern int spPingStart();
        [DllImport(pluginName, EntryPoint="spPingStop")]
        public static extern SPE_RETCODE spPingStop();
        [DllImport(pluginName, EntryPoint="spPingGetResult")]
        public static extern SPE_RETCODE spPingGetResult(SPT_PINGHANDLE hdl, out SPE_PING_SVSTAT pStat, out uint pRtt);
        /// <summary>
        /// plen is passed by reference, so the native side can both read the value the caller set
        /// and overwrite it. pdata is the caller's buffer.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spPingGetReplyData")]
        public static extern SPE_RETCODE spPingGetReplyData(SPT_PINGHANDLE hdl, ref int plen, IntPtr pdata);
        [DllImport(pluginName, EntryPoint="spGetCmdInfo")]
        public static extern SPE_RETCODE spGetCmdInfo(SPT_SES hdl, out SPS_RECV_INFO info);
        [DllImport(pluginName, EntryPoint="spGetCmdInfoByTicket")]
        public static extern SPE_RETCODE spGetCmdInfoByTicket(SPT_SES hdl, SPT_CMD_TICKET ticketNo, out SPS_RECV_INFO info);
        [DllImport(pluginName, EntryPoint="spGetEvtInfo")]
        public static extern SPE_RETCODE spGetEvtInfo(SPT_SES hdl, out SPS_RECV_INFO info);
        [DllImport(pluginName, EntryPoint="spGetGameDataInfo")]
        public static extern SPE_RETCODE spGetGameDataInfo(SPT_SES hdl, int chno, out SPS_RECV_INFO info);
        /// <summary>
        /// The Recv functions return an int rather than SPE_RETCODE and write into buf, whose size
        /// the caller states through size or bufsize.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spRecvCmdRsp")]
        public static extern int spRecvCmdRsp(SPT_SES hdl, int size, IntPtr buf);
        [DllImport(pluginName, EntryPoint="spRecvCmdRspByTicket")]
        public static extern int spRecvCmdRspByTicket(SPT_SES hdl, SPT_CMD_TICKET ticketNo, int size, IntPtr buf);
        [DllImport(pluginName, EntryPoint="spRecvEvent")]
        public static extern int spRecvEvent(SPT_SES hdl, int size, IntPtr buf);
        [DllImport(pluginName, EntryPoint="spRecvGameData")]
        public static extern int spRecvGameData(SPT_SES hdl, int chno, int bufsize, IntPtr buf);
        /// <summary>
        /// Takes the callback as a raw function pointer, such as one from
        /// Marshal.GetFunctionPointerForDelegate.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spSetCallback")]
        public unsafe static extern SPE_RETCODE spSetCallback(int chno, IntPtr func, void* userdata);
        /// <summary>
        /// The delegate is turned into a native pointer for this call only. The caller must keep
        /// the delegate object referenced while native code can invoke it, or the garbage collector
        /// may reclaim it. The same holds for the other delegate-taking setters.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spSetCmdCallback")]
        public unsafe static extern SPE_RETCODE spSetCmdCallback(spDelegateCommandCallback func, void* userdata);
        [DllImport(pluginName, EntryPoint="spSetEvtCallback")]
        public unsafe static extern SPE_RETCODE spSetEvtCallback(spDelegateEvtCallback func, void* userdata);
        /// <summary>
        /// cbks points to num consecutive registrations; SPM_CALC_REGISTCBK_SIZE(num) computes a
        /// byte count for num registrations.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spSetUsrCallback")]
        public unsafe static extern SPE_RETCODE spSetUsrCallback(IntPtr Work, int num, SPS_REGIST_USR_CALLBACK* cbks);
        [DllImport(pluginName, EntryPoint="spGetLastErr")]
        public static extern SPE_ERRCODE spGetLastErr();
        /// <summary>
        /// pOut must point to room for histnum ints.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spGetLastErrHist")]
        unsafe public static extern void spGetLastErrHist(int* pOut, int histnum);
        /// <summary>
        /// work and worksize describe a caller-owned memory block. The SPM_CALC_* helpers below
        /// compute byte counts of this kind from marshaled struct sizes.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spInit")]
        public static extern SPE_RETCODE spInit(IntPtr work, int worksize, int LBufNum, int Heapsize, int fundamental);
        [DllImport(pluginName, EntryPoint="spExit")]
        public static extern void spExit();
        [DllImport(pluginName, EntryPoint="spExecRecvServer")]
        public static extern void spExecRecvServer();
        [DllImport(pluginName, EntryPoint="spExecSendServer")]
        public static extern void spExecSendServer();
        [DllImport(pluginName, EntryPoint="spUseOldIF")]
        public static extern SPE_RETCODE spUseOldIF();
        [DllImport(pluginName, EntryPoint="spSetKeepAliveParam")]
        public static extern SPE_RETCODE spSetKeepAliveParam(int RetryCounter, int SendInterval, int RecvInterval);
        [DllImport(pluginName, EntryPoint="spSetTcpNodelayMode")]
        public static extern SPE_RETCODE spSetTcpNodelayMode();
        [DllImport(pluginName, EntryPoint="spSetPortInfo")]
        public static extern SPE_RETCODE spSetPortInfo(IntPtr work, int worksize, UInt16 startport, UInt16 endport);
        [DllImport(pluginName, EntryPoint="spSetDistributorInfo")]
        public static extern SPE_RETCODE spSetDistributorInfo(SPT_ADDR addr, ushort portNo, SPT_SPID destSPID, out SPS_INIT_CONNECTION initptr);
        [DllImport(pluginName, EntryPoint="spSetUserInfo")]
        public static extern SPE_RETCODE spSetUserInfo(SPT_ADDR addr, SPT_SPID userSPID, SPT_ATTRIB userAttr, out SPS_INIT_CONNECTION initptr);
        [DllImport(pluginName, EntryPoint="spGetDistributorSPID")]
        public static extern SPE_RETCODE spGetDistributorSPID(SPT_SES hdl, out SPT_SPID SPIDptr);
        [DllImport(pluginName, EntryPoint="spGetLobbySPID")]
        public static extern SPE_RETCODE spGetLobbySPID(SPT_SES hdl, out SPT_SPID SPIDptr);
        [DllImport(pluginName, EntryPoint="spGetRoomSPID")]
        public static extern SPE_RETCODE spGetRoomSPID(SPT_SES hdl, out SPT_SPID SPIDptr);
        [DllImport(pluginName, EntryPoint="spGetUserSPID")]
        public static extern SPE_RETCODE spGetUserSPID(SPT_SES hdl, out SPT_SPID SPIDptr);
        [DllImport(pluginName, EntryPoint="spGetRecvBufInfo")]
        public static extern SPE_RETCODE spGetRecvBufInfo(out SPS_BUF_INFO dst);
        [DllImport(pluginName, EntryPoint="spGetSendBufInfo")]
        public static extern SPE_RETCODE spGetSendBufInfo(SPT_SES hdl, out SPS_BUF_INFO dst);
        /// <summary>
        /// pout is passed by ref, so the struct is marshaled in and copied back after the call.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spGetStatistics")]
        public static extern SPE_RETCODE spGetStatistics(SPT_SES hdl, int flag, ref SPS_STATISTICS pout);
        [DllImport(pluginName, EntryPoint="spSetWorkInfo")]
        public static extern SPE_RETCODE spSetWorkInfo(IntPtr Work, int Worksize, int LBufNum, int Heapsize, out SPS_INIT_CONNECTION initptr);
        [DllImport(pluginName, EntryPoint="spGetConnectionStatus")]
        public static extern SPE_RETCODE spGetConnectionStatus(SPT_SES hdl, out Int32 status);
        [DllImport(pluginName, EntryPoint="spGetUserStatus")]
        public static extern SPE_RETCODE spGetUserStatus(SPT_SES hdl, out Int32 status);
        [DllImport(pluginName, EntryPoint="spGetCommandStatus")]
        public static extern SPE_RETCODE spGetCommandStatus(SPT_SES hdl, SPT_CMD_TICKET ticketNo, out Int32 status);
        /// <summary>
        /// UserAttr, username and passwd are raw pointers, and attrlen gives the attribute length.
        /// infoptr returns the SPS_LOGIN_INFO that spLogin takes by ref.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spSetLoginInfo")]
        public unsafe static extern SPE_RETCODE spSetLoginInfo(SPT_ADDR RemoteAddr, UInt16 RemotePortNo, SPT_ADDR LocalAddr, void* UserAttr, int attrlen, void* username, void* passwd, out SPS_INIT_CONNECTION initptr, out SPS_LOGIN_INFO infoptr);
        [DllImport(pluginName, EntryPoint="spSetRsaPublicKey")]
        public unsafe static extern SPE_RETCODE spSetRsaPublicKey(IntPtr work, int worksize, byte* pubkey);
        [DllImport(pluginName, EntryPoint="spSetLoginTimeout")]
        public static extern SPE_RETCODE spSetLoginTimeout(ushort timeout);
        [DllImport(pluginName, EntryPoint="spSetLoginCallback")]
        public unsafe static extern SPE_RETCODE spSetLoginCallback(spDelegateLoginCallback func, void* userdata);
        [DllImport(pluginName, EntryPoint="spSetLoginEvtCallback")]
        public unsafe static extern SPE_RETCODE spSetLoginEvtCallback(spDelegateLoginEvtCallback func, void* userdata);
        /// <summary>
        /// ticket is a plain IntPtr, not an out parameter as elsewhere, so the caller passes an
        /// address itself rather than a managed variable.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spLogin")]
        public static extern SPE_RETCODE spLogin(ref SPS_LOGIN_INFO infoptr, out SPT_SES hdl, IntPtr ticket);
        [DllImport(pluginName, EntryPoint="spGetLoginResponse")]
        public static extern SPE_RETCODE spGetLoginResponse(SPT_SES hdl, out SPS_RECV_LOGIN_RES destptr);
        /// <summary>
        /// distNo selects which distributor entry is copied into data.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spGetLoginDistInfo")]
        public static extern SPE_RETCODE spGetLoginDistInfo(SPT_SES hdl, int distNo, out SPS_RECV_LOGIN_DIST_RES data);
        [DllImport(pluginName, EntryPoint="spFreeLoginResponse")]
        public static extern SPE_RETCODE spFreeLoginResponse(SPT_SES hdl);
        [DllImport(pluginName, EntryPoint="spMcSetTimeout")]
        public static extern SPE_RETCODE spMcSetTimeout(ushort timeout);
        [DllImport(pluginName, EntryPoint="spMcSetSysCallback")]
        public static extern SPE_RETCODE spMcSetSysCallback(ref SPS_MCCALLBACKS cbks);
        /// <summary>
        /// Passes a single registration by ref, while spSetUsrCallback takes a pointer to an array
        /// of them.
        /// </summary>
        [DllImport(pluginName, EntryPoint="spMcSetUsrCallback")]
        public static extern SPE_RETCODE spMcSetUsrCallback(IntPtr Work, int num, ref SPS_REGIST_USR_CALLBACK cbks);
        [DllImport(pluginName, EntryPoint="spMcGetCmdInfo")]
        public static extern SPE_RETCODE spMcGetCmdInfo(SPT_SES hdl, out SPS_RECV_INFO info);
        [DllImport(pluginName, EntryPoint="spMcSendGameData")]
        public static extern SPE_RETCODE spMcSendGameData(SPT_SES hdl, int chno, IntPtr data, int length);
        [DllImport(pluginName, EntryPoint="spMcLeave")]
        public static extern SPE_RETCODE spMcLeave(SPT_SES hdl);
        [DllImport(pluginName, EntryPoint="spMcGetLeaveRsp")]
        public static extern SPE_RETCODE spMcGetLeaveRsp(SPT_SES hdl, out SPS_RECV_LEAVE_RES pOut);
        [DllImport(pluginName, EntryPoint="spMcMatching")]
        public static extern SPE_RETCODE spMcMatching(ref SPS_INIT_CONNECTION initptr, IntPtr data, int datasize, out SPT_SES hdl);
        [DllImport(pluginName, EntryPoint="spMcGetMatchingRsp")]
        public static extern SPE_RETCODE spMcGetMatchingRsp(SPT_SES hdl, out SPS_RECV_MATCHING_RES pOut);
        [DllImport(pluginName, EntryPoint="spMcGetMatchingResult")]
        public static extern SPE_RETCODE spMcGetMatchingResult(SPT_SES hdl, int size, out SPS_RECV_MATCHING_RESULT pOut);
        [DllImport(pluginName, EntryPoint="spMcLogin")]
        public static extern SPE_RETCODE spMcLogin(ref SPS_INIT_CONNECTION initptr, out SPT_SES hdl);
        [DllImport(pluginName, EntryPoint="spMcGetLoginRsp")]
        public static extern SPE_RETCODE spMcGetLoginRsp(SPT_SES hdl, out SPS_RECV_LOGIN_RES pOut);
        [DllImport(pluginName, EntryPoint="spMcGetDistInfo")]
        public static extern SPE_RETCODE spMcGetDistInfo(SPT_SES hdl, int number, out SPS_RECV_LOGIN_DIST_RES pOut);
        [DllImport(pluginName, EntryPoint="spMcFreeLoginRsp")]
        public static extern SPE_RETCODE spMcFreeLoginRsp(SPT_SES hdl);

// --- Macro Function -------------------------------------------- 
        public static SPE_RETCODE spMcGetEvtInfo(SPT_SES hdl, out SPS_RECV_INFO pinfo)
        {
            // The spMc macro functions below only forward to the general entry points with the
            // same arguments and return their results unchanged.
            return spGetEvtInfo(hdl, out pinfo);
        }

        public static int spMcRecvEvent(SPT_SES hdl, int size, IntPtr buf)
        {
            return spRecvEvent(hdl, size, buf);
        }

        public static SPE_RETCODE spMcAbort(SPT_SES hdl)
        {
            return spAbort(hdl);
        }

        public static SPE_RETCODE spMcGetGameDataInfo(SPT_SES hdl, int chno, out SPS_RECV_INFO info)
        {
            return spGetGameDataInfo(hdl, chno, out info);
        }
        
        public static int spMcRecvGameData(SPT_SES hdl, int chno, int bufsize, IntPtr buf)
        {
            return spRecvGameData(hdl, chno, bufsize, buf);
        }

        public static SPE_RETCODE spMcGetUserStatus(SPT_SES hdl, out Int32 status)
        {
            return spGetUserStatus(hdl, out status);
        }

        public static int SPM_MAX(int a, int b)
        {   
            return (a) > (b) ? (a) : (b);
        }

        public static int SPM_MIN(int a, int b)
        {   
            return (a) > (b) ? (b) : (a);
        }

        /// <summary>
        /// Gives the receive large-buffer count: integer division by 0x1e0 * ps, a floor of 5,
        /// times 5, plus 5. For br 1000000 and ps 1000, 480000 goes into 1000000 twice; max(2, 5)
        /// gives 5, times 5 is 25, plus 5 is 30. For br 10000000 the steps give 20, 100 and 105. A
        /// ps of 0 throws DivideByZeroException.
        /// </summary>
        public static int SPM_CALC_RECV_LBNUM(int br, int ps)
        {
            return (SPM_MAX((br) / (0x1e0 * (ps)), 5) * 5) + 5;
        }

        /// <summary>
        /// Heap bytes for those buffers: with the 30 buffers above and ps 1000, 30 * 1000 = 30000.
        /// </summary>
        public static int SPM_CALC_RECV_HEAPS(int br, int ps)
        {   
            return SPM_CALC_RECV_LBNUM(br, ps) * (ps);
        }

        /// <summary>
        /// Same as the receive count without the extra 5, so it is never below 25; br 1000000 and
        /// ps 1000 give 25.
        /// </summary>
        public static int SPM_CALC_SEND_LBNUM(int br, int ps)
        {   
            return (SPM_MAX((br) / (0x1e0 * (ps)), 5) * 5);
        }

        /// <summary>
        /// Adds a fixed 1500 bytes to buffer count times ps: 25 * 1000 + 1500 = 26500.
        /// </summary>
        public static int SPM_CALC_SEND_HEAPS(int br, int ps)
        {   
            return (SPM_CALC_SEND_LBNUM(br, ps) * (ps)) + 1500;
        }

        /// <summary>
        /// Adds one SPS_PORTMAN, one SPS_PORT_STAT per port in range and 4 bytes. With range 16, as
        /// SPM_CALC_BWORK_SIZE passes, the total is SizeOf(SPS_PORTMAN) + 16 *
        /// SizeOf(SPS_PORT_STAT) + 4.
        /// </summary>
        public static int SPM_CALC_PORTMAN_WORK(int range)
        {   
            return ((range) == 0 ? Marshal.SizeOf(typeof(SPS_PORTMAN)) + 4 : (Marshal.SizeOf(typeof(SPS_PORTMAN)) + (Marshal.SizeOf(typeof(SPS_PORT_STAT)) * (range)) + 4));
        }

        /// <summary>
        /// a is the large-buffer count and c the number of SPS_SBUF structs per buffer. The total
        /// is one SPS_SBUF_WORK, a * c SPS_SBUF structs, a blocks of 1472 bytes, b heap bytes and
        /// 64 bytes. SPM_CALC_AWORK_SIZE passes c = 2 and SPM_CALC_BWORK_SIZE passes c = 1.
        /// </summary>
        public static int SPM_SBUF_CALCWORK(int a, int b, int c)
        {   
            return Marshal.SizeOf(typeof(SPS_SBUF_WORK)) + (Marshal.SizeOf(typeof(SPS_SBUF)) * (a) * (c)) + (SPD_SBUF_LARGE_SIZE * (a)) + (b) + SPD_SBUF_MEM_ALIGN;
        }

        /// <summary>
        /// Gives one SPS_ORDER plus numStr - 1 further SPS_SSNMAN entries. A numStr of 1 adds none,
        /// and 0 would subtract one entry's size.
        /// </summary>
        public static int SPM_ORDER_WORKSIZE(int numStr)
        {   
            return Marshal.SizeOf(typeof(SPS_ORDER)) + (numStr - 1)*Marshal.SizeOf(typeof(SPS_SSNMAN));
        }

        public static int SPM_CALC_CHWORK(int numStr)
        {
            int SPDM_CHLIST_SIZE = Marshal.SizeOf(typeof(SPS_CH_LIST));

            // System channels count alongside user channels: numStr 2 gives SPM_ORDER_WORKSIZE(10)
            // plus 10 SPS_CH_LIST entries.
            return SPM_ORDER_WORKSIZE((numStr) + SPD_NUM_SYSCH) + (((numStr) + SPD_NUM_SYSCH) * SPDM_CHLIST_SIZE);
        }

        public static int SPM_CALC_AWORK_SIZE(int SLBNUM, int HEAPS, int numUch)
        {
            int sz;

            // Sums the four fixed control blocks, channel work for numUch user channels, send
            // buffer work, ticket control with SPD_MAX_TICKETS ticket objects, and one int. The
            // struct terms come from Marshal.SizeOf, so they follow the process pointer width
            // wherever those structs hold pointers.
            sz  = Marshal.SizeOf(typeof(SPS_SIF_TCB));
            sz += Marshal.SizeOf(typeof(SPS_ESCTP_TCB));
            sz += Marshal.SizeOf(typeof(SPS_SPL_TCB));
            sz += Marshal.SizeOf(typeof(SPS_SGSL_TCB));
            sz += SPM_CALC_CHWORK(numUch);
            sz += SPM_SBUF_CALCWORK(SLBNUM, HEAPS, 2) + Marshal.SizeOf(typeof(SPS_TICKET_CTRL));
            sz += SPD_MAX_TICKETS * Marshal.SizeOf(typeof(SPS_TICKETOBJ));
            sz += Marshal.SizeOf(typeof(int));

            return sz;
        }

        public static int SPM_CALC_BWORK_SIZE(int RLBNUM, int HEAPS)
        {
            // The port part always uses SPD_DEFAULT_PORT_RANGE, which is 16 ports.
            int size  = SPM_CALC_PORTMAN_WORK(SPD_DEFAULT_PORT_RANGE);

            // Adds one SPS_API_WORK, one SPS_TCB, the port work, receive buffer work with one
            // SPS_SBUF per buffer, and 4 bytes.
            return Marshal.SizeOf(typeof(SPS_API_WORK)) + (1*Marshal.SizeOf(typeof(SPS_TCB))) + (size) + SPM_SBUF_CALCWORK((RLBNUM), (HEAPS), 1) + 4;
        }

        public static int SPM_CALC_REGISTCBK_SIZE(int num)
        {
            // Counts 4 bytes before and 4 after num registrations. Sequential layout gives IntPtr,
            // void* and int 8 + 8 + 4 bytes, padded to 24 in a 64-bit process, so num 3 gives 4 +
            // 72 + 4 = 80.
            return 4 + (Marshal.SizeOf(typeof(SPS_REGIST_USR_CALLBACK)) * (num)) + 4;
        }
        /// <summary>
        /// Both return or do nothing at once, with no native call; the first always returns 0.
        /// </summary>
        public static int spLowSystemInitialize() { return 0; }
        public static void spLowSystemTerminate() { }
    }
}
