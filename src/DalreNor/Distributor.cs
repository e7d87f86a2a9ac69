/*
 * Runs a client session with a distributor server through the Sphingo native API, and reads
 * replies by polling instead of native callbacks. Initialize allocates unmanaged send, receive and
 * work buffers and fills the shared connection parameters. After that, repeated Execute calls
 * first send the join request, then pull events, command responses and per-channel game data, and
 * pass each to the matching delegate. Request methods return the ticket written by the native
 * call, or 0 on failure, and the response carrying that ticket later arrives through
 * onCmdResponse. Outgoing packets are framed with a header in the single send buffer, and Dispose
 * frees every buffer.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using Dorbetor;
using DalreNor;

namespace DalreNor
{
    using Sphingo = Dorbetor.Sphingo;
    using SphingoDef = Dorbetor.SphingoDef;
    /// <summary>
    /// An instance starts uninitialized with phase Error, and Execute reports Error until
    /// Initialize succeeds. Dispose clears the initialized flag, so Initialize can run its setup
    /// again on the same instance.
    /// </summary>
    public class Distributor : IDisposable, IDistributor
    {
        /// <summary>
        /// Execute also stores Start + 1, which is the value 1 and not a named member, while a join
        /// request is waiting for its response. No switch case matches it, so Execute reports Ok
        /// until the response moves the phase to Connection or Error.
        /// </summary>
        public enum Phase
        {
            Start       = 0,
            Connection  = 10,
            Terminate   = 20,
            Error       = 30
        }

        /// <summary>
        /// Written into every outgoing system packet header by MakeSendSystemPacket. The version of
        /// an incoming system header is not checked here.
        /// </summary>
        public const int systemPacketVersion = 1;

        /// <summary>
        /// Unmanaged work area sized by SPCSM_CALC_AWORK_SIZE in Initialize and handed to
        /// spcsSetWorkInfo. It stays allocated until Dispose.
        /// </summary>
        private IntPtr workPtr;
        /// <summary>
        /// sendPtr holds one outgoing packet at a time: each MakeSend* overwrites it from offset 0
        /// before the send call. recvPtr receives every command response, event and game data
        /// packet, so a pointer passed to a delegate is valid only until the next poll overwrites
        /// the buffer.
        /// </summary>
        private IntPtr sendPtr, recvPtr;
        /// <summary>
        /// Native block sized by SPCSM_CALC_REGISTCBK_SIZE for the per-channel callback
        /// registrations.
        /// </summary>
        private IntPtr chCbPtr;
        private IntPtr pingWorkPtr;
        /// <summary>
        /// One registration entry per channel in Context.appUseChList, in the same order;
        /// Initialize fills the entries.
        /// </summary>
        private SphingoDef.SPS_REGIST_USR_CALLBACK[] chCbList =
            new SphingoDef.SPS_REGIST_USR_CALLBACK[Context.appUseChList.Length];
        /// <summary>
        /// Updated from command responses and system packets. Leave responses set the matching SPID
        /// back to 0, and Dispose zeroes all five.
        /// </summary>
        private uint distSPID, lobbySPID, roomSPID, userSPID, gsSPID;
        /// <summary>
        /// Out value shared by every request method. Each native request call overwrites it, and
        /// the method then returns it as that request's ticket.
        /// </summary>
        private ushort ticket;
        /// <summary>
        /// System packets are both sent and received on this channel. PollingGameData only reads
        /// the channels listed in Context.appUseChList, so incoming system packets are seen only if
        /// this channel appears there.
        /// </summary>
        private int systemDataCh = 18;
        private bool initialized = false;

        /// <summary>
        /// Filled step by step by the spcsSet* calls in Initialize, then passed by reference to
        /// spcsJoinToDistributor, so a join needs a completed Initialize first.
        /// </summary>
        private SphingoDef.SPS_INIT_CONNECTION param =
            new SphingoDef.SPS_INIT_CONNECTION();
        /// <summary>
        /// Shared by all three polling methods, so after an Execute it holds whatever info was
        /// fetched last: a command, an event or game data.
        /// </summary>
        private SphingoDef.SPS_RECV_INFO recvInfo =
            new SphingoDef.SPS_RECV_INFO();
        /// <summary>
        /// handle stays zero until spcsJoinToDistributor fills it. Every polling method returns the
        /// current phase unchanged while it is zero.
        /// </summary>
        private IntPtr handle = IntPtr.Zero, pingHandle = IntPtr.Zero;

        /// <summary>
        /// Starts at Error, so NowPhase reads Error before Initialize.
        /// </summary>
        private Phase phase = Phase.Error;
        public Phase NowPhase { get { return phase; } }

        public Distributor()
        {
            // Default attribute passed to spcsSetUserInfo. A caller can overwrite UserAttr before
            // Initialize to send a different value.
            UserAttr = 0x201F0000;
        }

        public uint DistSPID { get { return distSPID; } }
        public uint LobbySPID { get { return lobbySPID; } }
        public uint RoomSPID { get { return roomSPID; } }
        public uint UserSPID { get { return userSPID; } }
        /// <summary>
        /// Besides this setter, a system packet with cmdId 0 also writes this value in
        /// PollingGameData.
        /// </summary>
        public uint GsSPID { get { return gsSPID; } set { gsSPID = value; } }
        public int SystemDataCh { get { return systemDataCh; } }
        /// <summary>
        /// Source SPID from the last info fetched by any poll, not only the last command response.
        /// </summary>
        public uint LastSender { get { return recvInfo.srcSPID; } }
        /// <summary>
        /// Set for every command response from the AppCmdRes view of the response union, before the
        /// command number is examined.
        /// </summary>
        public int LastResCode { get; private set; }

        /// <summary>
        /// Sent with CreateLobby requests.
        /// </summary>
        public uint LobbyAttr { get; set; }
        public uint UserAttr { get; set; }

        /// <summary>
        /// Every delegate may be null, in which case that kind of data is received and dropped. The
        /// bool each one returns has no effect in this class.
        /// </summary>
        public DistributorDef.CmdResponseDelegate onCmdResponse { get; set; }
        public DistributorDef.EvtResponseDelegate onEvtResponse { get; set; }
        public DistributorDef.DataResponseDelegate onDataResponse { get; set; }
        public DistributorDef.SystemDataResponseDelegate onSystemDataResponse { get; set; }
        public DistributorDef.PingResponseDelegate onPingResponse { get; set; }

        /// <summary>
        /// Runs the full setup only on the first call after construction or Dispose. Later calls
        /// return true without doing anything. Each native step that fails logs the library's last
        /// error and returns false, leaving phase and the initialized flag unchanged. Buffers
        /// allocated before the failure stay in their fields until Dispose frees them.
        /// </summary>
        public bool Initialize(uint userSPID,
            ref SphingoDef.SPS_RECV_LOGIN_DIST_RES distInfo)
        {
            if (!initialized)
            {
                LastResCode = 0;
                this.userSPID = userSPID;

                Utils.Log("UserSPID : {0:X8}", userSPID);

                // Sizes come from Context. MakeSend* checks packet size against appSendSize, but
                // received sizes are not checked against appRecvSize here.
                sendPtr = Utils.Malloc(Context.appSendSize);
                recvPtr = Utils.Malloc(Context.appRecvSize);

                SphingoDef.SPE_RETCODE res;
                // Null command and event callbacks are registered. Responses and events instead
                // reach this class through PollingResponse and PollingEvent.
                res = Sphingo.spcsSetCmdCallback(null, IntPtr.Zero);
                if (res != SphingoDef.SPE_RETCODE.SPE_OK)
                {
                    Utils.Log("Error : spcsSetCmdCallback() " + Sphingo.spcsGetLastErr());
                    return false;
                }
                res = Sphingo.spcsSetEvtCallback(null, IntPtr.Zero);
                if (res != SphingoDef.SPE_RETCODE.SPE_OK)
                {
                    Utils.Log("Error : spcsSetEvtCallback() " + Sphingo.spcsGetLastErr());
                    return false;
                }
                // Each channel entry gets a null function and null user data, so game data on
                // these channels is also pulled by PollingGameData rather than pushed by the
                // library.
                int cbNum = chCbList.Length;
                chCbPtr = Utils.Malloc(Sphingo.SPCSM_CALC_REGISTCBK_SIZE(cbNum));

                for (int i = 0; i < cbNum; ++i)
                {
                    chCbList[i].func = IntPtr.Zero;
                    chCbList[i].chno = Context.appUseChList[i];
                    chCbList[i].userdata = IntPtr.Zero;
                }
                res = Sphingo.spcsSetUsrCallback(chCbPtr, cbNum, ref chCbList);

                // The send buffer count and heap count both come from the configured average
                // values, and together with the channel count they give the work area size.
                int cbnum = Sphingo.SPCSM_CALC_SEND_LBNUM(
                    Context.averageSBR, Context.averageSPS);
                int heaps = Sphingo.SPCSM_CALC_SEND_HEAPS(
                    Context.averageSBR, Context.averageSPS);
                int wsize = Sphingo.SPCSM_CALC_AWORK_SIZE(
                    cbnum, heaps, Context.appUseChList.Length);

                workPtr = Utils.Malloc(wsize);
                res = Sphingo.spcsSetWorkInfo(workPtr, wsize, cbnum, heaps, ref param);
                if (res != SphingoDef.SPE_RETCODE.SPE_OK)
                {
                    Utils.Log("Error : spcsSetWorkInfo() " + Sphingo.spcsGetLastErr());
                    return false;
                }
                res = Sphingo.spcsSetUserInfo(
                    Utils.ParseInetAddr(Context.hostAddr),
                    UserSPID, UserAttr, ref param);
                if (res != SphingoDef.SPE_RETCODE.SPE_OK)
                {
                    Utils.Log("Error : spcsSetUserInfo() " + Sphingo.spcsGetLastErr());
                    return false;
                }
                // The transport choice selects the distributor port: protocol 0 uses the TCP port
                // from distInfo, and any other value uses the UDP port.
                param.protocol = Context.useTransport;
                res = Sphingo.spcsSetDistributorInfo(
                    distInfo.distributorIPAddr,
                    param.protocol == 0
                        ? distInfo.tcpPort
                        : distInfo.udpPort,
                    distInfo.distributorSPID, ref param);
                if (res != SphingoDef.SPE_RETCODE.SPE_OK)
                {
                    Utils.Log("Error : spcsSetDistributorInfo() " + Sphingo.spcsGetLastErr());
                    return false;
                }

                res = Sphingo.spcsSetKeepAliveParam(
                    Context.keepAliveRetryCount,
                    Context.keepAliveSendInterval,
                    Context.keepAliveRecvInterval);
                if (res != SphingoDef.SPE_RETCODE.SPE_OK)
                {
                    Utils.Log("Error : spcsSetKeepAliveParam() " + Sphingo.spcsGetLastErr());
                    return false;
                }

                res = Sphingo.spcsSetJoinDistTimeout(Context.joinTimeOut);
                if (res != SphingoDef.SPE_RETCODE.SPE_OK)
                {
                    Utils.Log("Error : spcsSetJoinDistTimeout() " + Sphingo.spcsGetLastErr());
                    return false;
                }

                // Only reached when every configuration call returned SPE_OK. The Start phase
                // makes the next Execute send the join request.
                phase = Phase.Start;
                initialized = true;
            }

            return true;
        }

        /// <summary>
        /// Picks a distributor entry from IPv4Context and initializes with the connector's user
        /// SPID. Returns false only when GetSuitableDistributor finds no entry, which happens only
        /// when IPv4Context.numDistInfo is 0.
        /// </summary>
        public bool Initialize(IConnector connector, uint matchSPID)
        {
            int suitableIndex = GetSuitableDistributor(matchSPID);
            if (suitableIndex < 0)
            {
                return false;
            }

            return Initialize(connector.UserSPID, ref IPv4Context.distInfos[suitableIndex]);
        }

        /// <summary>
        /// Called repeatedly to drive the session. Events are polled first, then one command
        /// response, then each channel in order, and polling stops at the first step that changes
        /// the phase, so at most one transition happens per call. For example, an abort event sets
        /// Error, and then the command response and game data are left for the next call.
        /// </summary>
        public DistributorDef.DistributorStatus Execute()
        {
            if (!initialized)
            {
                return DistributorDef.DistributorStatus.Error;
            }

            // While handle is still zero, every poll returns the current phase, so a fresh Start
            // phase falls through to the join below.
            Phase next_phase = PollingEvent();
            if (phase == next_phase)
            {
                next_phase = PollingResponse();
            }
            foreach (int chno in Context.appUseChList)
            {
                if (phase != next_phase)
                {
                    break;
                }
                next_phase = PollingGameData(chno);
            }

            phase = next_phase;
            switch (phase)
            {
            case Phase.Start:
                // A join ticket of 0 means spcsJoinToDistributor failed, and the phase becomes
                // Error. Any other ticket parks the phase at Start + 1 until PollingResponse sees
                // the join response.
                phase = (JoinDistributor() != 0) ? Phase.Start + 1 : Phase.Error;
                break;

            case Phase.Connection:
                break;

            case Phase.Terminate:
                break;

            case Phase.Error:
                break;
            }

            // Only Error and Terminate map to their own status values. Start, Connection and the
            // waiting value 1 all report Ok.
            return (phase == Phase.Error ? DistributorDef.DistributorStatus.Error :
                phase == Phase.Terminate ? DistributorDef.DistributorStatus.Terminate :
                DistributorDef.DistributorStatus.Ok);
        }

        /// <summary>
        /// Each buffer is freed only if it is non-zero and then zeroed, so calling Dispose twice
        /// does not free a buffer twice.
        /// </summary>
        public void Dispose()
        {
            if (workPtr != IntPtr.Zero)
            {
                Utils.Free(workPtr);
                workPtr = IntPtr.Zero;
            }
            if (sendPtr != IntPtr.Zero)
            {
                Utils.Free(sendPtr);
                sendPtr = IntPtr.Zero;
            }
            if (recvPtr != IntPtr.Zero)
            {
                Utils.Free(recvPtr);
                recvPtr = IntPtr.Zero;
            }
            if (chCbPtr != IntPtr.Zero)
            {
                Utils.Free(chCbPtr);
                chCbPtr = IntPtr.Zero;
            }
            if (pingWorkPtr != IntPtr.Zero)
            {
                // The ping module is shut down before its work area is freed.
                Sphingo.spPingExit();
                Utils.Free(pingWorkPtr);
                pingWorkPtr = IntPtr.Zero;
            }

            distSPID = lobbySPID = roomSPID = userSPID = gsSPID = 0U;
            initialized = false;
        }

        /// <summary>
        /// Sends the join request with the parameters built by Initialize and receives the native
        /// handle that all later requests and polls use. Returns the ticket, or 0 if the native
        /// call failed.
        /// </summary>
        public ushort JoinDistributor()
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsJoinToDistributor(ref param, ref handle, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsJoinToDistributor() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }
        
        /// <summary>
        /// Each request method below follows the same pattern: it issues a native request on the
        /// shared handle, returns the ticket on SPE_OK, and logs and returns 0 otherwise. The
        /// result of the request itself comes later from PollingResponse.
        /// </summary>
        public ushort LeaveDistributor()
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsLeaveFromDistributor(handle, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsLeaveFromDistributor() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        /// <summary>
        /// Sends the current LobbyAttr. On success the response handler records the response's
        /// source SPID as lobbySPID.
        /// </summary>
        public ushort CreateLobby()
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsCreateLobby(handle, LobbyAttr, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsCreateLobby() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        public ushort JoinLobby(uint lobbySPID)
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsJoinToLobby(handle, lobbySPID, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsJoinToLobby() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        public ushort LeaveLobby()
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsLeaveFromLobby(handle, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsLeaveFromLobby() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        public ushort CreateRoom(uint roomAttr, byte gsType)
        {
            SphingoDef.SPE_RETCODE res;
            // No extra room data is sent: the data argument is null with length 0.
            res = Sphingo.spcsCreateRoom(handle, roomAttr, gsType, null, 0, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsCreateRoom() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        public ushort JoinRoom(uint roomSPID, string password)
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsJoinToRoom(handle, roomSPID, password, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsJoinToRoom() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        public ushort LeaveRoom()
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsLeaveFromRoom(handle, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsLeaveFromRoom() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        /// <summary>
        /// On success the response carries both the lobby and room SPIDs, and PollingResponse
        /// stores them.
        /// </summary>
        public ushort CreateJoinRoom(ref SphingoDef.SPS_QUERYPARAM qparam,
            ref SphingoDef.SPS_CREATEPARAM cparam)
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsCreateJoinRoom(handle, ref qparam, ref cparam, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsCreateJoinRoom() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        public ushort Query(int objType, uint depSPID,
            int maxNum, uint maskAttr, uint compAttr)
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsQuery(handle, objType, depSPID,
                maxNum, maskAttr, compAttr, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsQuery() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        public ushort QueryGameServer(uint roomSPID)
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsQueryGameServer(handle, roomSPID, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsQueryGameServer() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }
        
        public ushort SetAttribute(uint destSPID, uint attr)
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsSetAttribute(handle, destSPID, attr, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsSetAttribute() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        public ushort GetAttribute(uint destSPID)
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spGetAttribute(handle, destSPID, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsGetAttribute() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        /// <summary>
        /// count is passed to the native call as given, separate from the array length, so it
        /// should not exceed items.Length.
        /// </summary>
        public ushort SetProperty32(uint destSPID, ref SphingoDef.SPS_PROP_DATA32[] items, int count)
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsSetProperty32(handle, destSPID, count, ref items, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsSetProperty32() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        public ushort SetProperty64(uint destSPID, ref SphingoDef.SPS_PROP_DATA64[] items, int count)
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsSetProperty64(handle, destSPID, count, ref items, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsSetProperty64() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        public ushort GetProperty(uint destSPID, ref byte items, int count)
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsGetProperty(handle, destSPID, count, ref items, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsGetProperty() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        /// <summary>
        /// The whole array is used: its length is passed as the number of SPIDs.
        /// </summary>
        public ushort GatherProperty(int propType, ref uint[] spidList)
        {
            SphingoDef.SPE_RETCODE res;
            res = Sphingo.spcsGatherProperty(handle, propType, ref spidList, spidList.Length, ref ticket);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsGatherProperty() " + Sphingo.spcsGetLastErr());
                return 0;
            }
            return ticket;
        }

        /// <summary>
        /// Frames the first buffSize bytes of buff behind a PacketHeader in the send buffer, then
        /// sends header plus payload on channel chno. Returns false when the framed packet would
        /// not fit in appSendSize or the native send fails. A null buff sends a header-only packet.
        /// </summary>
        public bool SendBuff(uint destSPID, int chno, int id,
            byte[] buff, int buffSize, SphingoDef.SPE_MULTICAST_MODE mmode)
        {
            buffSize = MakeSendPacket(id, buffSize, buff);
            if (buffSize == 0)
            {
                return false;
            }

            SphingoDef.SPE_RETCODE res = Sphingo.spcsSendGameData(handle, destSPID, chno,
                sendPtr, buffSize, mmode);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsSendGameData() " + Sphingo.spcsGetLastErr());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same as SendBuff, except that the payload is a marshaled structure. The caller's
        /// dataSize is the length that is checked and sent.
        /// </summary>
        public bool SendData(uint destSPID, int chno, int id, object data,
            int dataSize, SphingoDef.SPE_MULTICAST_MODE mmode)
        {
            dataSize = MakeSendPacket(id, data, dataSize);
            if (dataSize == 0)
            {
                return false;
            }

            SphingoDef.SPE_RETCODE res = Sphingo.spcsSendGameData(handle, destSPID, chno,
                sendPtr, dataSize, mmode);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsSendGameData() " + Sphingo.spcsGetLastErr());
                return false;
            }

            return true;
        }

        public bool SendDataToUser(uint destSPID, uint targetSPID, int chno, int id, object data, int dataSize)
        {
            dataSize = MakeSendPacket(id, data, dataSize);
            if (dataSize == 0)
            {
                return false;
            }

            // The single target is wrapped in a one-element array with count 1.
            SphingoDef.SPE_RETCODE res = Sphingo.spcsSendGameDataToUsers(
                handle, destSPID, chno, new uint[] { targetSPID }, 1, sendPtr, dataSize);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsSendGameDataToUsers() " + Sphingo.spcsGetLastErr());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Frames data behind a SystemPacketHeader and always sends on SystemDataCh, whatever
        /// channel game data uses.
        /// </summary>
        public bool SendSystemData(uint destSPID, uint cmdId, object data,
            int dataSize, SphingoDef.SPE_MULTICAST_MODE mmode)
        {
            dataSize = MakeSendSystemPacket(cmdId, data, dataSize);
            if (dataSize == 0)
            {
                return false;
            }

            SphingoDef.SPE_RETCODE res = Sphingo.spcsSendGameData(
                handle, destSPID, SystemDataCh, sendPtr, dataSize, mmode);
            if (res != SphingoDef.SPE_RETCODE.SPE_OK)
            {
                Utils.Log("Error : spcsSendGameData() " + Sphingo.spcsGetLastErr());
                return false;
            }

            return true;
        }

        /// <summary>
        /// Refuses to start while pingHandle is zero. Otherwise it reports success only when
        /// spPingStart returns a positive value.
        /// </summary>
        public bool StartPing()
        {
            if (pingHandle == IntPtr.Zero)
            {
                return false;
            }

            return (Sphingo.spPingStart() > 0);
        }

        /// <summary>
        /// Returns the index of the entry whose SPID equals matchSPID as soon as it is reached,
        /// even if an earlier entry is less loaded. Otherwise it returns the entry with the lowest
        /// numofusers / maxusers ratio. For example, entries 30/100 (0.3) and 10/50 (0.2) give
        /// index 1. On equal ratios the earlier index is kept because the comparison is strict. The
        /// result is -1 only for an empty list.
        /// </summary>
        public int GetSuitableDistributor(uint matchSPID)
        {
            int minIndex = -1;
            float minUsage = 1f;
            float usage;

            for (int i = 0; i < IPv4Context.numDistInfo; ++i)
            {
                if (IPv4Context.distInfos[i].distributorSPID == matchSPID)
                {
                    return i;
                }

                usage = ((float)IPv4Context.distInfos[i].numofusers /
                    (float)IPv4Context.distInfos[i].maxusers);
                // The minIndex < 0 test makes the first entry the starting candidate even if its
                // ratio is 1 or higher.
                if (minIndex < 0 ||  usage < minUsage)
                {
                    minUsage = usage;
                    minIndex = i;
                }
            }

            return minIndex;
        }

        // ----

        private int MakeSendPacket(int id, int buffSize, byte[] buff)
        {
            if (buff == null)
            {
                buffSize = 0;
            }

            int offset = Marshal.SizeOf(typeof(DistributorDef.PacketHeader));
            if (offset + buffSize > Context.appSendSize)
            {
                Utils.Log("Error : PacketSize is overflow!");
                return 0;
            }

            var header = new DistributorDef.PacketHeader();
            header.id = id;
            header.dataSize = buffSize;
            
            IntPtr ptr = sendPtr;
            Marshal.StructureToPtr(header, ptr, false);
            if (buff != null)
            {
                // The address is offset through a 64-bit or 32-bit integer to match the process
                // pointer size.
                if (IntPtr.Size == 8)
                {
                    ptr = new IntPtr(ptr.ToInt64() + offset);
                }
                else
                {
                    ptr = new IntPtr(ptr.ToInt32() + offset);
                }
                // Marshal.Copy throws if buff holds fewer than buffSize bytes.
                Marshal.Copy(buff, 0, ptr, buffSize);
            }

            return offset + buffSize;
        }

        /// <summary>
        /// Same framing as the byte-array overload, except that the payload is marshaled with
        /// StructureToPtr. Both the overflow check and the returned length use the caller's
        /// dataSize, not the marshaled size of data, so the two must agree.
        /// </summary>
        private int MakeSendPacket(int id, object data, int dataSize)
        {
            if (data == null)
            {
                dataSize = 0;
            }

            int offset = Marshal.SizeOf(typeof(DistributorDef.PacketHeader));
            if (offset + dataSize > Context.appSendSize)
            {
                Utils.Log("Error : PacketSize is overflow!");
                return 0;
            }

            var header = new DistributorDef.PacketHeader();
            header.id = id;
            header.dataSize = dataSize;

            IntPtr ptr = sendPtr;
            Marshal.StructureToPtr(header, ptr, false);
            if (data != null)
            {
                if (IntPtr.Size == 8)
                {
                    ptr = new IntPtr(ptr.ToInt64() + offset);
                }
                else
                {
                    ptr = new IntPtr(ptr.ToInt32() + offset);
                }
                Marshal.StructureToPtr(data, ptr, false);
            }

            return offset + dataSize;
        }

        /// <summary>
        /// Writes a SystemPacketHeader holding cmdId and systemPacketVersion, then the marshaled
        /// data, and returns header size plus dataSize, or 0 on overflow. The header carries no
        /// payload length, so the receiver knows the payload layout only from cmdId.
        /// </summary>
        private int MakeSendSystemPacket(uint cmdId, object data, int dataSize)
        {
            if (data == null)
            {
                dataSize = 0;
            }

            int offset = Marshal.SizeOf(typeof(DistributorDef.SystemPacketHeader));
            if (offset + dataSize > Context.appSendSize)
            {
                Utils.Log("Error : SystemPacketSize is overflow!");
                return 0;
            }

            var header = new DistributorDef.SystemPacketHeader();
            header.cmdId   = cmdId;
            header.version = systemPacketVersion;

            IntPtr ptr = sendPtr;
            Marshal.StructureToPtr(header, ptr, false);
            if (data != null)
            {
                if (IntPtr.Size == 8)
                {
                    ptr = new IntPtr(ptr.ToInt64() + offset);
                }
                else
                {
                    ptr = new IntPtr(ptr.ToInt32() + offset);
                }
                Marshal.StructureToPtr(data, ptr, false);
            }

            return offset + dataSize;
        }

        /// <summary>
        /// Fetches at most one pending command response per call. SPE_AGAIN means nothing is
        /// waiting and keeps the phase, SPE_DATA_NOT_RECEIVED is treated as Error, and any other
        /// code goes on to read datasize bytes into recvPtr. A zero result in the response updates
        /// the matching SPID state and passes the response to onCmdResponse with its ticket. A
        /// non-zero result sets Error and logs the current SPIDs instead.
        /// </summary>
        private Phase PollingResponse()
        {
            if (handle == IntPtr.Zero)
            {
                return phase;
            }

            SphingoDef.SPE_RETCODE res = Sphingo.spcsGetCmdInfo(handle, ref recvInfo);
            if (res == SphingoDef.SPE_RETCODE.SPE_DATA_NOT_RECEIVED)
            {
                Utils.Log("Error : spcsGetCmdInfo() " + Sphingo.spcsGetLastErr());
                return Phase.Error;
            }
            else if (res == SphingoDef.SPE_RETCODE.SPE_AGAIN)
            {
                return phase;
            }

            int resValue = Sphingo.spcsRecvCmdRsp(handle, recvInfo.datasize, recvPtr);
            if (resValue < 0)
            {
                Utils.Log("Error : spcsRecvCmdRsp() " + Sphingo.spcsGetLastErr());
                return Phase.Error;
            }

            Phase next_phase = phase;
            // The response is decoded as a union, and each case below reads the view that matches
            // its command number.
            var resObj = (SphingoDef.SPS_RECV_RES_UNION)Marshal.PtrToStructure(recvPtr,
                typeof(SphingoDef.SPS_RECV_RES_UNION));
            ushort retTicket = 0;

            LastResCode = resObj.AppCmdRes.result;
            switch (recvInfo.cmdNo)
            {
                    #region // gp
                // A successful join records the distributor SPID from the sender and moves the
                // session to Connection, which ends the waiting phase set by Execute.
                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_JOIN_DISTRIBUTOR:
                    if (resObj.JoinCmdRes.result == 0)
                    {
                        retTicket = resObj.JoinCmdRes.ticketNo;
                        distSPID = recvInfo.srcSPID;
                        next_phase = Phase.Connection;
                    }
                    else
                    {
                        next_phase = Phase.Error;
                    }
                    break;

                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_LEAVE_DISTRIBUTOR:
                    if (resObj.LeaveCmdRes.result == 0)
                    {
                        retTicket = resObj.LeaveCmdRes.ticketNo;
                        distSPID = 0;
                        // A successful leave moves the session to Terminate, which Execute reports
                        // as the Terminate status.
                        next_phase = Phase.Terminate;
                    }
                    else
                    {
                        next_phase = Phase.Error;
                    }
                    break;

                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_CREATE_LOBBY:
                    if (resObj.CreateCmdRes.result == 0)
                    {
                        retTicket = resObj.CreateCmdRes.ticketNo;
                        lobbySPID = recvInfo.srcSPID;
                    }
                    else
                    {
                        next_phase = Phase.Error;
                    }
                    break;

                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_GET_DISTRIBUTOR_ATTR:
                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_GET_LOBBY_ATTR:
                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_GET_ROOM_ATTR:
                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_GET_USER_ATTR:
                    if (resObj.GetAttrCmdRes.result == 0)
                    {
                        retTicket = resObj.GetAttrCmdRes.ticketNo;
                    }
                    else
                    {
                        next_phase = Phase.Error;
                    }
                    break;

                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_SET_DISTRIBUTOR_ATTR:
                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_SET_LOBBY_ATTR:
                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_SET_ROOM_ATTR:
                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_SET_USER_ATTR:
                    if (resObj.SetAttrCmdRes.result == 0)
                    {
                        retTicket = resObj.SetAttrCmdRes.ticketNo;
                    }
                    else
                    {
                        next_phase = Phase.Error;
                    }
                    break;
                    #endregion

                    #region // joined
                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_JOIN_LOBBY:
                    if (resObj.JoinCmdRes.result == 0)
                    {
                        retTicket = resObj.JoinCmdRes.ticketNo;
                        // The response does not carry the lobby SPID, so it is read back from the
                        // native handle. If that read fails, the phase is set to Error even though
                        // the join itself succeeded.
                        res = Sphingo.spGetLobbySPID(handle, ref lobbySPID);
                        if (res != SphingoDef.SPE_RETCODE.SPE_OK)
                        {
                            next_phase = Phase.Error;
                        }
                    }
                    else
                    {
                        next_phase = Phase.Error;
                    }
                    break;

                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_LEAVE_LOBBY:
                    if (resObj.LeaveCmdRes.result == 0)
                    {
                        retTicket = resObj.LeaveCmdRes.ticketNo;
                        lobbySPID = 0;
                    }
                    else
                    {
                        next_phase = Phase.Error;
                    }
                    break;

                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_CREATE_ROOM:
                    if (resObj.CreateCmdRes.result == 0)
                    {
                        retTicket = resObj.CreateCmdRes.ticketNo;
                        roomSPID = recvInfo.srcSPID;
                    }
                    else
                    {
                        next_phase = Phase.Error;
                    }
                    break;

                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_JOIN_ROOM:
                    if (resObj.JoinCmdRes.result == 0)
                    {
                        retTicket = resObj.JoinCmdRes.ticketNo;
                        res = Sphingo.spGetRoomSPID(handle, ref roomSPID);
                        if (res != SphingoDef.SPE_RETCODE.SPE_OK)
                        {
                            next_phase = Phase.Error;
                        }
                    }
                    else
                    {
                        next_phase = Phase.Error;
                    }
                    break;

                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_LEAVE_ROOM:
                    if (resObj.LeaveCmdRes.result == 0)
                    {
                        retTicket = resObj.LeaveCmdRes.ticketNo;
                        roomSPID = 0;
                    }
                    else
                    {
                        next_phase = Phase.Error;
                    }
                    break;
                #endregion

                    #region // sp/gs
                // Both SPIDs come from the response body rather than from the sender.
                case SphingoDef.SPE_SPCL_CMD.SPE_CMD_CREATEJOIN:
                    if (resObj.CreateJoinCmdRes.result == 0)
                    {
                        retTicket = resObj.CreateJoinCmdRes.ticketNo;
                        lobbySPID = resObj.CreateJoinCmdRes.lobbySPID;
                        roomSPID = resObj.CreateJoinCmdRes.roomSPID;
                    }
                    else
                    {
                        next_phase = Phase.Error;
                    }
                    break;
                    #endregion

                // Any other command number, including application commands, is decoded through the
                // AppCmdRes view and only yields a ticket.
                default:
                    if (resObj.AppCmdRes.result == 0)
                    {
                        retTicket = resObj.AppCmdRes.ticketNo;
                    }
                    else
                    {
                        next_phase = Phase.Error;
                    }
                    break;
            }

            // Only successful responses reach onCmdResponse. A failed one is logged and not passed
            // on, so a caller waiting on that ticket sees only the Error phase.
            if (next_phase != Phase.Error)
            {
                IntPtr resDataPtr;
                if (IntPtr.Size == 8)
                {
                    // The delegate gets a pointer 8 bytes past the start of the received buffer,
                    // together with the decoded union.
                    resDataPtr = new IntPtr(recvPtr.ToInt64() + 8);
                }
                else
                {
                    resDataPtr = new IntPtr(recvPtr.ToInt32() + 8);
                }

                if (onCmdResponse != null && !onCmdResponse(
                        retTicket, recvInfo.cmdNo, ref resObj, ref resDataPtr))
                { ; }
            }
            else
            {
                Utils.Log("CmdRecv Error :" + recvInfo.cmdNo + "," + Sphingo.spcsGetLastErr());
                Utils.Log("UserSPID :{0:X8}", UserSPID);
                Utils.Log("RoomSPID :{0:X8}", RoomSPID);
                Utils.Log("LobbySPID :{0:X8}", LobbySPID);
            }

            return next_phase;
        }

        /// <summary>
        /// Fetches at most one pending event per call, using the same return code handling as
        /// PollingResponse. An abort event sets Error and is not passed to onEvtResponse; every
        /// other event is passed on unchanged and keeps the phase. Every received event is logged.
        /// </summary>
        private Phase PollingEvent()
        {
            if (handle == IntPtr.Zero)
            {
                return phase;
            }

            SphingoDef.SPE_RETCODE res = Sphingo.spcsGetEvtInfo(handle, ref recvInfo);
            if (res == SphingoDef.SPE_RETCODE.SPE_DATA_NOT_RECEIVED)
            {
                Utils.Log("Error : spcsGetEvtInfo() " + Sphingo.spcsGetLastErr());
                return Phase.Error;
            }
            else if (res == SphingoDef.SPE_RETCODE.SPE_AGAIN)
            {
                return phase;
            }

            int resValue = Sphingo.spcsRecvEvent(handle, recvInfo.datasize, recvPtr);
            if (resValue < 0)
            {
                Utils.Log("Error : spcsRecvEvent() " + Sphingo.spcsGetLastErr());
                return Phase.Error;
            }

            var next_phase = phase;
            var resObj = (SphingoDef.SPS_RECV_EVT_DATA)Marshal.PtrToStructure(
                recvPtr, typeof(SphingoDef.SPS_RECV_EVT_DATA));

            switch (recvInfo.cmdNo)
            {
            case SphingoDef.SPE_SPCL_CMD.SPE_EVT_ABORT:
                next_phase = Phase.Error;
                break;
            }
            Utils.Log("[Event] " + recvInfo.cmdNo);

            if (next_phase != Phase.Error)
            {
                if (onEvtResponse != null && !onEvtResponse(recvInfo.cmdNo, ref resObj))
                { ; }
            }
            else
            {
                Utils.Log("EvtRecv Error :" + recvInfo.cmdNo + "," + Sphingo.spcsGetLastErr());
            }

            return next_phase;
        }

        /// <summary>
        /// Fetches at most one pending packet on channel chno. A receive error sets Error and skips
        /// decoding. On SystemDataCh the packet starts with a SystemPacketHeader; on any other
        /// channel it starts with a PacketHeader. The delegate receives the header and a pointer to
        /// the payload just after it, which points into recvPtr.
        /// </summary>
        Phase PollingGameData(int chno)
        {
            if (handle == IntPtr.Zero)
            {
                return phase;
            }

            SphingoDef.SPE_RETCODE res = Sphingo.spcsGetGameDataInfo(handle, chno, ref recvInfo);
            if (res == SphingoDef.SPE_RETCODE.SPE_DATA_NOT_RECEIVED)
            {
                Utils.Log("Error : spcsGetGameDataInfo() " + Sphingo.spcsGetLastErr());
                return Phase.Error;
            }
            else if (res == SphingoDef.SPE_RETCODE.SPE_AGAIN)
            {
                return phase;
            }

            var next_phase = phase;
            int resValue = Sphingo.spcsRecvGameData(handle, chno, recvInfo.datasize, recvPtr);
            if (resValue < 0)
            {
                Utils.Log("Error : spcsRecvGameData() " + Sphingo.spcsGetLastErr());
                next_phase = Phase.Error;
            }

            if (next_phase != Phase.Error)
            {
                if (chno == SystemDataCh)
                {
                    IntPtr offsetPtr = recvPtr;
                    var systemHeader = (DistributorDef.SystemPacketHeader)Marshal.PtrToStructure(
                        offsetPtr, typeof(DistributorDef.SystemPacketHeader));
                    if (IntPtr.Size == 8)
                    {
                        offsetPtr = new IntPtr(offsetPtr.ToInt64() + Marshal.SizeOf(typeof(DistributorDef.SystemPacketHeader)));
                    }
                    else
                    {
                        offsetPtr = new IntPtr(offsetPtr.ToInt32() + Marshal.SizeOf(typeof(DistributorDef.SystemPacketHeader)));
                    }
                    switch (systemHeader.cmdId)
                    {
                    // For cmdId 0 the payload begins with a uint that is stored as gsSPID. The
                    // packet is then still passed to onSystemDataResponse like any other system
                    // packet.
                    case 0U:
                        gsSPID = (uint)Marshal.PtrToStructure(offsetPtr, typeof(uint));
                        Utils.Log("Start GameServer : {0:X8}", gsSPID);
                        break;
                    }

                    if (onSystemDataResponse != null && !onSystemDataResponse(ref systemHeader, ref offsetPtr))
                    { ; }
                }
                else
                {
                    IntPtr offsetPtr = recvPtr;
                    var header = (DistributorDef.PacketHeader)Marshal.PtrToStructure(
                        offsetPtr, typeof(DistributorDef.PacketHeader));
                    if (IntPtr.Size == 8)
                    {
                        offsetPtr = new IntPtr(offsetPtr.ToInt64() + Marshal.SizeOf(typeof(DistributorDef.PacketHeader)));
                    }
                    else
                    {
                        offsetPtr = new IntPtr(offsetPtr.ToInt32() + Marshal.SizeOf(typeof(DistributorDef.PacketHeader)));
                    }

                    if (onDataResponse != null && !onDataResponse(ref header, ref offsetPtr))
                    { ; }
                }
            }

            return next_phase;
        }
    }
}
