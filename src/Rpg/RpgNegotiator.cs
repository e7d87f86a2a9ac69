/*
 * Runs one client's multiplayer session for a quest room on top of the Client object, and falls
 * back to solo behaviour when no room is connected. Connect picks a host or a guest join sequence,
 * and Setup registers the receive handlers both roles share. FixedUpdate pumps the client and runs
 * joinAction once per fixed step; server callbacks then move the integer phase that joinAction
 * switches on. After the server confirms dispatch, the code handles host election, ping metrics,
 * sync barriers, continue voting and stamps over DataChannel. Disconnect frees the unmanaged
 * password buffer, stops the coroutines, clears the shared lists and drops every callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DalreNor;
using Dorbetor.SphingoDef;
using Simulation;

namespace Rpg
{
    /// <summary>
    /// A singleton component: Unity calls Start, FixedUpdate and the focus and pause hooks.
    /// Coroutines are started and stopped by method name, so renaming SendSoloContinue,
    /// SendExitContinue or SurveyMetrics silently breaks those calls.
    /// </summary>
    public class RpgNegotiator : SysSingletonBase<RpgNegotiator>
    {
        /// <summary>
        /// Passed as the server type to CreateRoom in host phase 6.
        /// </summary>
        public const int gameServerType = 1;
        /// <summary>
        /// Written into the lobby's LobbyMaxUsers property in host phase 4, with a length of
        /// sizeof(ushort), so it must fit in a ushort.
        /// </summary>
        public const int maxLobbyUserCount = 1000;
        /// <summary>
        /// Sizes userProps, sets the initial list capacities, caps QueryRoomUsers, and sets how
        /// many property records OnUpdateRoomResponse reads from every user-list event. It is also
        /// the default for allowMaxRoomUserCount.
        /// </summary>
        public const int maxRoomUserCount = 4;
        /// <summary>
        /// These two sizes are the fixed byte buffers in PacketUserProperty and PacketUserDegree.
        /// Changing either one changes the struct sizes, and so the stride used to split user-list
        /// payloads.
        /// </summary>
        public const int maxUserNameSize = 40;
        public const int maxDegreeNameSize = 80;

        /// <summary>
        /// Members are cast to uint and used as system command ids, numbered implicitly from 0.
        /// Inserting or reordering a member renumbers every member after it.
        /// </summary>
        public enum CmdType : int
        {
            EVT_GS_EXEC = 0,
            EVT_USER_LIST,
            CMD_ROOM_CREATE,
            RSP_ROOM_CREATE,
            EVT_ROOM_DESTROY,
            CMD_ROOM_JOIN,
            RSP_ROOM_JOIN,
            EVT_ROOM_LEAVE,
            EVT_ROOM_EXIT,
            CMD_ACT_DISPATCH,
            RSP_ACT_DISPATCH,
            EVT_ACT_ROUND_RESULT,
            CMD_ACT_END,
            RSP_ACT_END,
            CMD_CONTINUE,
            EVT_CONTINUE,
            EVT_RETIRE,
            EVT_USER_ABORT,
            CMD_GET_SIMHOST,
            RSP_GET_SIMHOST,
            CMDTYPE_MAX,
        }

        /// <summary>
        /// Ids for SendData, SendDataInRoom and SetDataResponse on DataChannel. The first is fixed
        /// at 100 and the rest follow in declaration order, so new members belong at the end.
        /// </summary>
        public enum NegotiateCmdId : int
        {
            WaitForSync = 100,
            ReadyForSync,
            ExitContinue,
            ChangeHost,
            Ping,
            PingMetrics,
            RejectUser,
            Stamp,
        }

        /// <summary>
        /// Built by SendMultiContinue, which puts continueId + 1 into serialId and leaves dummy at
        /// zero.
        /// </summary>
        public struct PacketContinue
        {
            public int serialId;
            public uint dummy;
        }

        /// <summary>
        /// Read by OnContinueResponse; userSpid names the player whose continue was accepted.
        /// </summary>
        public struct PacketContinueResponse
        {
            public int serialId;
            public uint userSpid;
        }

        /// <summary>
        /// Read by OnRoomCreateResponse: resCode 0 means success, and only then is roomId stored.
        /// </summary>
        public struct PacketCreateResponse
        {
            public uint resCode;
            public uint dummy;
            public long roomId;
        }

        /// <summary>
        /// Read by the uint-version OnJoinRoomResponse; a non-zero resCode goes to OnError as the
        /// game-server code.
        /// </summary>
        public struct PacketJoinResponse
        {
            public uint resCode;
            public uint dummy;
        }

        /// <summary>
        /// Read by the RSP_ACT_END handler that SendResult installs; only resCode 0 runs the result
        /// action.
        /// </summary>
        public struct PacketResultResponse
        {
            public uint resCode;
            public uint dummy;
        }

        /// <summary>
        /// Read by the RSP_ACT_DISPATCH handler in Setup; resCode 0 marks the room as ready.
        /// </summary>
        public struct PacketDispatchResponse
        {
            public uint resCode;
            public uint dummy;
        }

        /// <summary>
        /// Built by SendResult. Marshal.SizeOf of this layout is the payload length sent with
        /// CMD_ACT_END.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4, CharSet = CharSet.Ansi)]
        public struct PacketResult
        {
            public int result;
            public int clearTime;
            public long score;
        }

        /// <summary>
        /// Built in host phase 9. needPassword and roomType are 0/1 flags taken from isLocked and
        /// friendOnly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct PacketRoomCreate
        {
            public int userId;
            public int questId;
            public ushort needPassword;
            public ushort roomType;
            public uint deckNo;
        }

        /// <summary>
        /// Sent from OnQueryGameServerResponse with the local player's id and the deck chosen in
        /// the guest Connect.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct PacketRoomJoin
        {
            public int userId;
            public uint deckNo;
        }

        /// <summary>
        /// OnUpdateRoomResponse reads maxRoomUserCount of these back to back, using Marshal.SizeOf
        /// as the stride. Field order, field types and nested struct sizes therefore decide where
        /// each user's record starts. A userSPID of 0 or a status of 2 marks an empty slot.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct PacketUserProperty
        {
            public int userId;
            public uint userSPID;
            /// <summary>
            /// Raw name bytes with nameLen valid bytes. UpdateMemberInfo decodes them as UTF-8 and
            /// caps the length at the buffer size.
            /// </summary>
            public unsafe fixed sbyte userName[maxUserNameSize];
            public ushort nameLen;
            public byte gender;
            public byte face;
            public ushort hunterRank;
            public ushort status;
            public uint level;
            public uint totalPower;
            public uint attack;
            public uint hp;
            public PacketUserGear gearWeapon;
            public PacketUserGear gearHead;
            public PacketUserGear gearBody;
            public PacketUserGear gearArm;
            public PacketUserDegree degree;
            /// <summary>
            /// Five attribute values per direction, which UpdateMemberInfo copies into int arrays
            /// for the member view.
            /// </summary>
            public unsafe fixed uint attrAttack[5];
            public unsafe fixed uint attrDefence[5];
            public uint personalRelation;
            public uint guildRelation;
        }

        /// <summary>
        /// One equipment record with its eight orb records stored inline, so every gear adds eight
        /// PacketUserOrb sizes to the user record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct PacketUserGear
        {
            public int gearId;
            public ushort gearLv;
            public ushort awake;
            public PacketUserOrb orb1;
            public PacketUserOrb orb2;
            public PacketUserOrb orb3;
            public PacketUserOrb orb4;
            public PacketUserOrb orb5;
            public PacketUserOrb orb6;
            public PacketUserOrb orb7;
            public PacketUserOrb orb8;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct PacketUserOrb
        {
            public int orbId;
            public ushort orbLv;
            public short slotLv;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct PacketUserDegree
        {
            public unsafe fixed sbyte degreeName[maxDegreeNameSize];
            public ushort nameLen;
            public ushort rarity;
            public ushort category;
            public ushort dummy;
        }

        /// <summary>
        /// Every field is a ushort, and SendRoundResult narrows its int arguments to fit.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        public struct PacketRoundResult
        {
            public ushort roundNo;
            public ushort result;
            public ushort startTime;
            public ushort endTime;
        }

        /// <summary>
        /// Sent to the host about once a second by WaitForSync. The host accepts it only when
        /// keyCode matches its own current syncKeyCode.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PacketSyncWait
        {
            public int keyCode;
            public float syncValue;
            public uint userSpid;
        }

        /// <summary>
        /// Built by SurveyMetrics and broadcast to the room. overFlag is a ping history with the
        /// newest sample in bit 0, set when that ping exceeded OverTime. EvalMetrics and
        /// TransferHost read only its low AllowOverCount bits.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PingMetrics
        {
            public uint userSpid;
            public float minTime;
            public float maxTime;
            public float aveTime;
            public uint overFlag;
        }

        /// <summary>
        /// Carried by SendStamp and OnStampResponse on the Stamp data id.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct PacketStamp
        {
            public int senderId;
            public int stampId;
        }

        /// <summary>
        /// Receives the shared userProps array, which the next user-list event overwrites in place.
        /// </summary>
        public delegate void UpdateActionDelegate(PacketUserProperty[] userProps);

        /// <summary>
        /// onDismissHost fires when this client hands the host role away in TransferHost.
        /// onTransferHost(previous, new) fires from OnChangeHostResponse, and
        /// onTransferResponsibility(leaver, next) fires from leave events.
        /// </summary>
        public Action onDismissHost;
        public Action<uint, uint> onTransferHost;
        public Action<uint, uint> onTransferResponsibility;
        /// <summary>
        /// OnError clears each error callback before invoking it, so each fires at most once until
        /// it is assigned again. onTmpError and onRoomStamp are set by Connect and cleared when
        /// dispatch completes, so they cover only the room stage; onError and onStamp are not
        /// touched by that step.
        /// </summary>
        public Action<int, int> onError;
        public Action<int, int, uint> onTmpError;
        public Action<int, int> onStamp;
        public Action<int, int> onRoomStamp;

        /// <summary>
        /// Sound names for OnUpdateRoom; a null or empty name skips the sound but not the
        /// vibration.
        /// </summary>
        [UnityEngine.SerializeField]
        private string seRoomIn;
        [UnityEngine.SerializeField]
        private string seRoomOut;
        [UnityEngine.SerializeField]
        private string seRoomFull;
        [UnityEngine.SerializeField]
        private bool isRoomInVibration = true;
        [UnityEngine.SerializeField]
        private bool isRoomOutVibration = true;
        [UnityEngine.SerializeField]
        private bool isRoomFullVibration = true;
        /// <summary>
        /// When true, OnUpdateRoom plays no sound or vibration if roomUserList was empty before the
        /// update, so the first fill of the list is silent.
        /// </summary>
        [UnityEngine.SerializeField]
        private bool isIgnoreFirstIn = true;

        private Client spClient;
        /// <summary>
        /// One array reused for every user-list event; receivers that keep the reference will see
        /// later contents.
        /// </summary>
        private PacketUserProperty[] userProps = new PacketUserProperty[maxRoomUserCount];
        /// <summary>
        /// Two-entry property arrays: entry 0 holds the max user count, and entry 1 holds the
        /// password only for a locked room. Which array is used depends on IntPtr.Size.
        /// </summary>
        private SPS_PROP_DATA32[] propData32 = new SPS_PROP_DATA32[2];
        private SPS_PROP_DATA64[] propData64 = new SPS_PROP_DATA64[2];
        /// <summary>
        /// Step of the current join sequence. A value of 0 means a request is in flight, and
        /// nothing happens until its callback sets the next step. The host ends at 11 and the guest
        /// at 7; no case handles either value, so joinAction idles from then on.
        /// </summary>
        private int phase = 1;
        /// <summary>
        /// Set by Connect with different bodies for the host and the guest, all cleared by
        /// Disconnect.
        /// </summary>
        private Action joinAction;
        private Action closeAction;
        private Action leaveAction;
        private Action errorAction;
        private UpdateActionDelegate updateAction;
        private long roomId;
        /// <summary>
        /// SPIDs of the current room members. OnUpdateRoom and UpdateRoomUsers rebuild it, only
        /// UpdateRoomUsers sorts it, and leave events trim it. Sync completion, exit-continue
        /// checks and host succession all compare against it.
        /// </summary>
        private List<uint> roomUserList = new List<uint>(maxRoomUserCount);
        /// <summary>
        /// SPIDs heard from in the current sync round and in exit-continue messages; both lists
        /// reject duplicates.
        /// </summary>
        private List<uint> syncUserList = new List<uint>(maxRoomUserCount);
        private List<uint> exitUserList = new List<uint>(maxRoomUserCount);
        /// <summary>
        /// Latest PingMetrics per user, kept sorted by aveTime in ascending order after every
        /// update.
        /// </summary>
        private List<PingMetrics> metricsList = new List<PingMetrics>(maxRoomUserCount);
        /// <summary>
        /// Unmanaged ANSI copy of the room password; IntPtr.Zero means nothing is allocated.
        /// </summary>
        private IntPtr passwdBuf = IntPtr.Zero;
        private PingMetrics myPingMetrics;
        /// <summary>
        /// A non-zero value is a pending ChangeHost broadcast. FixedUpdate retries it each step
        /// until the send succeeds, then sets this back to 0.
        /// </summary>
        private uint nextHostSpid;
        /// <summary>
        /// Highest continue serial accepted so far; OnContinueResponse ignores serials that are not
        /// above it.
        /// </summary>
        private int continueId;
        private int syncKeyCode;
        private float syncValue;
        /// <summary>
        /// Largest syncValue the host has collected in the current sync round.
        /// </summary>
        private float maxSyncValue;
        private bool isExitContinue;
        private bool isUpdateUserList;
        private bool isRejected;
        private bool isWaitSync;
        private bool isAlready;
        /// <summary>
        /// Defaults for the metrics survey; the public properties clamp any later value.
        /// </summary>
        private float interval = 3.0f;
        private float overTime = 1.0f;
        private int allowOverCount = 3;
        /// <summary>
        /// Connect overwrites this only with a positive count, and Disconnect does not reset it, so
        /// the previous room's limit can carry over.
        /// </summary>
        private int allowMaxRoomUserCount = maxRoomUserCount;

        public Client SpClient { get { return spClient; } }
        /// <summary>
        /// These forward to spClient, so they need HotStart to have created it.
        /// </summary>
        public uint LobbySPID { get { return spClient.LobbySPID; } }
        public uint RoomSPID { get { return spClient.RoomSPID; } }
        public uint UserSPID { get { return spClient.UserSPID; } }
        /// <summary>
        /// Stays 0 until OnChangeHostResponse receives the first ChangeHost message; WaitForSync
        /// waits for it to become non-zero. Neither Setup nor Disconnect resets it.
        /// </summary>
        public uint HostSPID { get; private set; }
        public int DataChannel { get; private set; }
        public bool IsMultiPlay { get; private set; }
        public bool IsHostPlayer { get; private set; }
        public bool IsEnableClose { get; private set; }
        public bool IsEnableCancel { get; private set; }
        public uint InvokeContinueSPID { get; private set; }
        /// <summary>
        /// True from SendContinue until the continue response arrives, the solo request ends, or
        /// the send fails.
        /// </summary>
        public bool IsWaitContinue { get; private set; }
        public bool IsInvokeContinue { get; set; }
        public int RemainContinueNum { get; set; }
        public bool IsAppFocus { get; set; }
        public bool NeedAppPause { get; set; }
        public bool IsExitContinue
        {
            get { return isExitContinue; }
            // Every change clears exitUserList and stops the broadcast loop. True restarts the
            // loop; false sends one more ExitContinue message. Outside multiplayer only the field
            // changes.
            set
            {
                isExitContinue = value;
                if (IsMultiPlay)
                {
                    StopCoroutine("SendExitContinue");
                    exitUserList.Clear();
                    if (isExitContinue)
                    {
                        StartCoroutine("SendExitContinue");
                    }
                    else
                    {
                        SpClient.SendDataInRoom(DataChannel, (int)NegotiateCmdId.ExitContinue, UserSPID, Marshal.SizeOf(UserSPID), SPE_MULTICAST_MODE.SPE_MULTICAST_ALL, null);
                    }
                }
            }
        }
        public int ContinueId { get { return continueId; } }
        /// <summary>
        /// True when every roomUserList entry has been heard in exitUserList; entries only in
        /// exitUserList are ignored, and an empty roomUserList gives true.
        /// </summary>
        public bool IsExitContinueAll
        {
            get
            {
                foreach (var uSpid in roomUserList)
                {
                    if (!exitUserList.Contains(uSpid))
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        public float SyncValue { get { return syncValue; } }
        public IEnumerable<PingMetrics> MetricsList { get { return metricsList; } }
        /// <summary>
        /// Seconds between pings, never below 1; for example, 0.5 is stored as 1.
        /// </summary>
        public float Interval
        {
            get { return interval; }
            set { interval = UnityEngine.Mathf.Max(1.0f, value); }
        }
        /// <summary>
        /// Ping time in seconds above which a sample counts as over, never below 0.01.
        /// </summary>
        public float OverTime
        {
            get { return overTime; }
            set { overTime = UnityEngine.Mathf.Max(0.01f, value); }
        }
        /// <summary>
        /// Number of recent ping samples that EvalMetrics and TransferHost inspect, never below 1.
        /// </summary>
        public int AllowOverCount
        {
            get { return allowOverCount; }
            set { allowOverCount = UnityEngine.Mathf.Max(1, value); }
        }
        public long RoomID { get { return roomId; } }

        /// <summary>
        /// Creates spClient through HotStart, so Connect only works after Start has run.
        /// </summary>
        void Start()
        {
            HotStart();
        }

        /// <summary>
        /// Each fixed step pumps the client, advances the join sequence, then retries any pending
        /// host change.
        /// </summary>
        void FixedUpdate()
        {
            if (spClient == null)
            {
                return;
            }

            var phase = spClient.Dispatch();
            switch(phase)
            {
                // Returns early on error, so neither the join step nor the host change runs in
                // that step. If Error comes back on later steps, OnError runs again, but its
                // one-shot callbacks are already gone.
                case Client.Phase.Error:
                    OnError(spClient.LastResCode);
                    return;
            }

            // The per-step work is chosen by phase, and phase 0 makes this a no-op.
            if (joinAction != null)
            {
                joinAction();
            }

            // ChangeHost returns false when the send fails; nextHostSpid is kept and sent again on
            // the next step.
            if (nextHostSpid != 0 && ChangeHost(nextHostSpid))
            {
                nextHostSpid = 0;
            }
        }

        void OnApplicationFocus(bool focus)
        {
            // Losing focus forces TransferHost(true), which hands the host role to another user
            // only when this client is the multiplayer host.
            if (!focus)
            {
                TransferHost(true);
                // NeedAppPause is set only on a change from focused to unfocused; nothing in this
                // class clears it except HotStart.
                if (IsAppFocus)
                {
                    NeedAppPause = true;
                }
            }
            IsAppFocus = focus;
        }

        void OnApplicationPause(bool pause)
        {
            // A pause is handled as a focus loss, and a resume as a focus gain.
            OnApplicationFocus(!pause);
        }

        /// <summary>
        /// Host Connect. Initialize is given 0 here, while the guest passes the distributor SPID.
        /// On failure the client is disposed and false is returned before any callback is stored.
        /// True only means the sequence started; later failures arrive through the error callbacks.
        /// </summary>
        public bool Connect(SimQuestRoomInfo roomInfo, UpdateActionDelegate updateAction = null, Action closedAction = null,
            Action<int, int, uint> errorAction = null, Action<int, int> stampAction = null)
        {
            SetContext(roomInfo.msHost, (ushort)roomInfo.msPort);

            this.updateAction = updateAction;

            if (!spClient.Initialize(0))
            {
                spClient.Dispose();
                return false;
            }

            // A maxPlayer of 0 or less keeps the current allowMaxRoomUserCount.
            if (roomInfo.maxPlayer > 0)
            {
                allowMaxRoomUserCount = roomInfo.maxPlayer;
            }

            if(errorAction != null)
            {
                onTmpError = errorAction;
            }

            if(stampAction != null)
            {
                onRoomStamp = stampAction;
            }

            // Host steps: 1 waits for the distributor, 2 looks for a lobby, 3 to 5 create the
            // lobby and set its max users and attribute, 6 creates the room, 7 sets room
            // properties, 8 opens the room, 9 sends the create command, and 10 waits for dispatch.
            // If step 2 finds a lobby, OnJoinLobbyResponse2 jumps straight to 6 and skips 3 to 5.
            joinAction = () =>
            {
                switch (phase)
                {
                    case 1:
                        Utils.Log("Host Phase 1");
                        if (spClient.IsJoinedDistributor)
                        {
                            phase = 2;
                        }
                        break;
                    case 2:
                        Utils.Log("Host Phase 2");
                        // The result goes to OnQueryDistributorLobbiesResponse, which picks either
                        // joining a found lobby or step 3.
                        if (spClient.QueryDistributorLobbies(0x80000000u, 0x80000000u, 1, OnQueryDistributorLobbiesResponse))
                        {
                            phase = 0;
                        }
                        else
                        {
                            OnError(spClient.LastResCode);
                        }
                        break;
                    case 3:
                        Utils.Log("Host Phase 3");
                        if (spClient.CreateLobby(OnCreateLobbyResponse))
                        {
                            phase = 0;
                        }
                        else
                        {
                            OnError(spClient.LastResCode);
                        }
                        break;
                    case 4:
                        Utils.Log("Host Phase 4");
                        // Picks the property layout by pointer size. With any size other than 4 or
                        // 8, neither branch runs and phase stays 4.
                        if (IntPtr.Size == 4)
                        {
                            propData32[0].type = 32;
                            propData32[0].length = sizeof(ushort);
                            propData32[0].data.LobbyMaxUsers = maxLobbyUserCount;
                            if (spClient.SetProperty32(spClient.LobbySPID, ref propData32, 1, OnSetProperty32Response))
                            {
                                phase = 0;
                            }
                            else
                            {
                                OnError(spClient.LastResCode);
                            }
                        }
                        else if (IntPtr.Size == 8)
                        {
                            propData64[0].type = 32;
                            propData64[0].length = sizeof(ushort);
                            propData64[0].data.LobbyMaxUsers = maxLobbyUserCount;
                            if (spClient.SetProperty64(spClient.LobbySPID, ref propData64, 1, OnSetProperty64Response))
                            {
                                phase = 0;
                            }
                            else
                            {
                                OnError(spClient.LastResCode);
                            }
                        }
                        break;
                    case 5:
                        Utils.Log("Host Phase 5");
                        if (spClient.SetAttribute(spClient.LobbySPID, 0x80000000u, OnSetAttributeResponse))
                        {
                            phase = 0;
                        }
                        else
                        {
                            OnError(spClient.LastResCode);
                        }
                        break;
                    case 6:
                        Utils.Log("Host Phase 6");
                        // The EVT_GS_EXEC handler is registered before CreateRoom. The CreateRoom
                        // callback itself does nothing; the move to step 7 comes from
                        // OnSetupResponse.
                        spClient.SetSystemDataResponse((uint)CmdType.EVT_GS_EXEC, OnSetupResponse, true);
                        if (spClient.CreateRoom(0x20000000u, gameServerType, OnSetupDummyResponse))
                        {
                            phase = 0;
                        }
                        else
                        {
                            OnError(spClient.LastResCode);
                        }
                        break;
                    case 7:
                        Utils.Log("Host Phase 7");
                        if (IntPtr.Size == 4)
                        {
                            propData32[0].type = 32;
                            propData32[0].length = sizeof(ushort);
                            // The room limit is allowMaxRoomUserCount narrowed to ushort.
                            propData32[0].data.LobbyMaxUsers = (ushort)allowMaxRoomUserCount;
                            // For a locked room, entry 1 points at passwdBuf and the count becomes
                            // 2. The buffer must stay allocated until OnSetRoomProperty32Response
                            // or OnSetRoomProperty64Response frees it.
                            if (roomInfo.isLocked)
                            {
                                string keyword = roomInfo.keyword.ToString();
                                propData32[1].type = 66;
                                propData32[1].length = MakePasswordBuffer(keyword);
                                propData32[1].data.RoomPassword = passwdBuf;
                            }
                            if (spClient.SetProperty32(spClient.RoomSPID, ref propData32, roomInfo.isLocked ? 2 : 1, OnSetRoomProperty32Response))
                            {
                                phase = 0;
                            }
                            else
                            {
                                OnError(spClient.LastResCode);
                            }
                        }
                        else if (IntPtr.Size == 8)
                        {
                            propData64[0].type = 32;
                            propData64[0].length = sizeof(ushort);
                            propData64[0].data.LobbyMaxUsers = (ushort)allowMaxRoomUserCount;
                            if (roomInfo.isLocked)
                            {
                                string keyword = roomInfo.keyword.ToString();
                                propData64[1].type = 66;
                                propData64[1].length = MakePasswordBuffer(keyword);
                                propData64[1].data.RoomPassword = passwdBuf;
                            }
                            if (spClient.SetProperty64(spClient.RoomSPID, ref propData64, roomInfo.isLocked ? 2 : 1, OnSetRoomProperty64Response))
                            {
                                phase = 0;
                            }
                            else
                            {
                                OnError(spClient.LastResCode);
                            }
                        }
                        break;
                    case 8:
                        Utils.Log("Host Phase 8");
                        if (spClient.SetAttribute(spClient.RoomSPID, 0xC0000000u, OnSetAttribute2Response))
                        {
                            phase = 0;
                        }
                        else
                        {
                            OnError(spClient.LastResCode);
                        }
                        break;
                    case 9:
                        Utils.Log("Host Phase 9");
                        // Both reply handlers are registered before the create command is sent.
                        spClient.SetSystemDataResponse((uint)CmdType.RSP_ROOM_CREATE, OnRoomCreateResponse, true);
                        spClient.SetSystemDataResponse((uint)CmdType.EVT_USER_LIST, OnUpdateRoomResponse, false);
                        PacketRoomCreate packet = new PacketRoomCreate();
                        packet.userId = SimParamManager.jsonPlayerData.userId;
                        packet.questId = roomInfo.questId;
                        packet.needPassword = (ushort)(roomInfo.isLocked ? 1 : 0);
                        packet.roomType = (ushort)(roomInfo.friendOnly ? 1 : 0);
                        packet.deckNo = (uint)roomInfo.deckId;
                        // A failed send reports an error, but phase still moves to 10.
                        if (!spClient.SendSystemData((uint)CmdType.CMD_ROOM_CREATE, packet, Marshal.SizeOf(packet), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS))
                        {
                            OnError(spClient.LastResCode);
                        }
                        phase = 10;
                        break;
                    case 10:
                        // isAlready is set by the RSP_ACT_DISPATCH handler in Setup. With a null
                        // closedAction, this step keeps waiting.
                        if (isAlready && closedAction != null)
                        {
                            closedAction();
                            Utils.Log("Action Dispatch!");
                            phase = 11;
                        }
                        break;
                }
            };
            // Host Close starts the dispatch chain: the attribute is cleared,
            // OnSetAttribute3Response reads a property, OnGetProperty2Response sends
            // CMD_ACT_DISPATCH, and the Setup handler receives the reply.
            closeAction = () =>
            {
                if (!spClient.SetAttribute(spClient.RoomSPID, 0u, OnSetAttribute3Response))
                {
                    OnError(spClient.LastResCode);
                }
            };
            // The dispatch handler clears leaveAction, so after dispatch a Disconnect sends no
            // destroy event.
            leaveAction = () =>
            {
                if (!spClient.SendSystemData(RoomSPID, (uint)CmdType.EVT_ROOM_DESTROY, null, 0, SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS))
                {
                    OnError(spClient.LastResCode);
                }
            };

            // Setup runs after the lambdas are assigned and sets phase to 1, so the sequence
            // starts on the next FixedUpdate.
            Setup(true, errorAction);

            return true;
        }

        /// <summary>
        /// Guest Connect; it follows the same failure rules as the host overload, and deckId and
        /// keyword are captured by the lambdas below.
        /// </summary>
        public bool Connect(SimJsonQuestRoomData roomInfo, int deckId, int keyword = 0, UpdateActionDelegate updateAction = null, Action closedAction = null, Action<bool> destroyRoomAction = null,
            Action<int, int, uint> errorAction = null, Action<int, int> stampAction = null)
        {
            SetContext(roomInfo.msHost, (ushort)roomInfo.msPort);

            this.updateAction = updateAction;

            uint spid = (uint)roomInfo.distSpid;
            if (!spClient.Initialize(spid))
            {
                spClient.Dispose();
                return false;
            }

            // Uses multi[0] only when it is positive; an empty array or a non-positive value keeps
            // the current limit.
            if (roomInfo.QuestQualifyData.multi.Length > 0)
            {
                int max = roomInfo.QuestQualifyData.multi[0];
                if (max > 0)
                {
                    allowMaxRoomUserCount = max;
                }
            }

            if (errorAction != null)
            {
                onTmpError = errorAction;
            }

            if (stampAction != null)
            {
                onRoomStamp = stampAction;
            }

            // Guest steps: 1 waits for the distributor, 2 joins the lobby, 3 joins the room, 4
            // queries the game server, 5 registers room handlers, and 6 waits for rejection or
            // dispatch.
            joinAction = () =>
            {
                switch (phase)
                {
                    case 1:
                        Utils.Log("Guest Phase 1");
                        if (spClient.IsJoinedDistributor)
                        {
                            phase = 2;
                        }
                        break;
                    case 2:
                        Utils.Log("Guest Phase 2");
                        if (spClient.JoinLobby((uint)roomInfo.lobbySpid, OnJoinLobbyResponse))
                        {
                            phase = 0;
                        }
                        else
                        {
                            OnError(spClient.LastResCode);
                        }
                        break;
                    case 3:
                        Utils.Log("Guest Phase 3");
                        // The numeric keyword is sent as its decimal string, and only when the
                        // room requires a password; otherwise null is sent.
                        if (spClient.JoinRoom((uint)roomInfo.roomSpid, roomInfo.isPassword ? keyword.ToString() : null, OnJoinRoomResponse))
                        {
                            phase = 0;
                        }
                        else
                        {
                            OnError(spClient.LastResCode);
                        }
                        break;
                    case 4:
                        Utils.Log("Guest Phase 4");
                        // The callback ignores its arguments and passes along the deckId given to
                        // this Connect.
                        if (spClient.QueryGameServer(RoomSPID, (SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr) =>
                        {
                            OnQueryGameServerResponse(deckId);
                        }))
                        {
                            phase = 0;
                        }
                        else
                        {
                            OnError(spClient.LastResCode);
                        }
                        break;
                    case 5:
                        Utils.Log("Guest Phase 5");
                        // RSP_ROOM_JOIN is handled by the uint-version OnJoinRoomResponse, not the
                        // overload used in step 3. CMD_ROOM_JOIN was already sent by
                        // OnQueryGameServerResponse, which also set phase 5.
                        spClient.SetSystemDataResponse((uint)CmdType.RSP_ROOM_JOIN, OnJoinRoomResponse, true);
                        spClient.SetSystemDataResponse((uint)CmdType.EVT_USER_LIST, OnUpdateRoomResponse, false);
                        phase = 6;
                        break;
                    case 6:
                        // Rejection is checked before readiness. phase stays 6, so
                        // destroyRoomAction(true) is called on every fixed step while isRejected
                        // is true.
                        if (isRejected)
                        {
                            OnRoomDestroy(destroyRoomAction, true);
                        }
                        else if (isAlready && closedAction != null)
                        {
                            closedAction();
                            Utils.Log("Action Dispatch!");
                            phase = 7;
                        }
                        break;
                }
            };
            // A guest has no close step, so Close does nothing for it.
            closeAction = () => { };
            leaveAction = () =>
            {
                if (!spClient.SendSystemData((uint)CmdType.EVT_ROOM_LEAVE, null, 0, SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS))
                {
                    OnError(spClient.LastResCode);
                }
            };
            // Registered at once, so a room destroy reaches destroyRoomAction(false) in any phase.
            spClient.SetSystemDataResponse((uint)CmdType.EVT_ROOM_DESTROY, (uint version, ref IntPtr dataPtr) =>
            {
                OnRoomDestroy(destroyRoomAction, false);
            }, true);

            Setup(false, errorAction);

            return true;
        }

        public void Close()
        {
            // Runs at most once per Connect, because closeAction is cleared after use.
            if (closeAction != null)
            {
                closeAction();
                closeAction = null;
            }
        }

        public void SendRoundResult(int roundNo, int resultCode, int startTime, int endTime)
        {
            // Only in multiplayer. Each value must fit 0 to 65535; for example, 70000 is sent as
            // 4464 after the ushort cast.
            if (IsMultiPlay)
            {
                PacketRoundResult packet = new PacketRoundResult();
                packet.roundNo = (ushort)roundNo;
                packet.result = (ushort)resultCode;
                packet.startTime = (ushort)startTime;
                packet.endTime = (ushort)endTime;
                if (!spClient.SendSystemData((uint)CmdType.EVT_ACT_ROUND_RESULT, packet, Marshal.SizeOf(packet), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS))
                {
                    OnError(spClient.LastResCode);
                }
            }
        }

        public void SendResult(long score, int clearTime, int resultCode, Action resultAction = null)
        {
            if (IsMultiPlay)
            {
                // The handler is installed before the send. A non-zero resCode is ignored, and in
                // solo play resultAction is never called.
                spClient.SetSystemDataResponse((uint)CmdType.RSP_ACT_END, (uint version, ref IntPtr dataPtr) =>
                {
                    PacketResultResponse response = (PacketResultResponse)Marshal.PtrToStructure(dataPtr, typeof(PacketResultResponse));
                    if (response.resCode == 0)
                    {
                        if (resultAction != null)
                        {
                            resultAction();
                        }

                        Utils.Log("Received Result!");
                    }
                }, true);

                PacketResult packet = new PacketResult();
                packet.score = score;
                packet.clearTime = clearTime;
                packet.result = resultCode;
                if (!spClient.SendSystemData((uint)CmdType.CMD_ACT_END, packet, Marshal.SizeOf(packet), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS))
                {
                    OnError(spClient.LastResCode);
                }
            }
        }

        /// <summary>
        /// IsWaitContinue is set in both modes. Restarting the solo coroutine keeps only one HTTP
        /// continue sequence running.
        /// </summary>
        public void SendContinue()
        {
            IsWaitContinue = true;

            if (IsMultiPlay)
            {
                SendMultiContinue();
            }
            else
            {
                StopCoroutine("SendSoloContinue");
                StartCoroutine("SendSoloContinue");
            }
        }

        public void RejectUser(uint userSpid)
        {
            // Receivers check the sender in OnRejectUserResponse; only the targeted guest acts on
            // it.
            if (IsMultiPlay)
            {
                SendRejectUser(userSpid);
            }
        }

        /// <summary>
        /// Steps run in order: free the buffer, stop the coroutines, clear the lists, then call
        /// leaveAction before Dispose so the leave message goes out while the client is still live.
        /// IsHostPlayer goes back to true, the solo default.
        /// </summary>
        public void Disconnect()
        {
            ClearPasswordBuffer();
            IsWaitContinue = false;
            StopCoroutine("SendSoloContinue");
            StopCoroutine("SendExitContinue");

            StopCoroutine("SurveyMetrics");

            roomUserList.Clear();
            exitUserList.Clear();
            metricsList.Clear();

            if (spClient != null)
            {
                Utils.Log("Disconnect!");
                if (leaveAction != null)
                {
                    leaveAction();
                }
                spClient.Dispose();
                joinAction = null;
            }
            updateAction = null;
            leaveAction = null;
            closeAction = null;
            onDismissHost = null;
            onTransferHost = null;
            onTransferResponsibility = null;
            onError = null;
            onTmpError = null;
            onStamp = null;
            onRoomStamp = null;

            IsMultiPlay = false;
            IsHostPlayer = true;
        }

        /// <summary>
        /// A barrier: every client reports keyCode and value to the host until the host broadcasts
        /// ReadyForSync with the largest value. In solo play it returns at once with SyncValue
        /// equal to value.
        /// </summary>
        public IEnumerator WaitForSync(int keyCode, float value = 1.0f, float maxWaitTime = 5.0f)
        {
            syncValue = value;

            if (!IsMultiPlay)
            {
                yield break;
            }

            // Waits until a host is known and a room user list has arrived, because both the
            // target and the completion test depend on them.
            while (HostSPID == 0 || !isUpdateUserList)
            {
                yield return null;
            }

            // OnWaitForSyncResponse drops packets whose keyCode differs, so reports from another
            // round cannot count.
            syncKeyCode = keyCode;
            maxSyncValue = 0;
            syncUserList.Clear();

            float prevSendTime = 0;
            float hostWaitTime = UnityEngine.Time.realtimeSinceStartup;
            isWaitSync = true;
            while (isWaitSync)
            {
                float nowTime = UnityEngine.Time.realtimeSinceStartup;
                // Resends at most once per second while waiting, since a report may arrive before
                // the host has started its own wait.
                if((nowTime - prevSendTime) >= 1.0f)
                {
                    PacketSyncWait packetSw = new PacketSyncWait();
                    packetSw.keyCode = keyCode;
                    packetSw.syncValue = value;
                    packetSw.userSpid = UserSPID;
                    SpClient.SendData(HostSPID, DataChannel, (int)NegotiateCmdId.WaitForSync, packetSw, Marshal.SizeOf(packetSw), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS, null);
                    prevSendTime = nowTime;
                }

                if(IsHostPlayer)
                {
                    if(IsContainAllUser(syncUserList))
                    {
                        // The host sends the maximum and sets its own value directly. For example,
                        // reports of 1.0, 2.5 and 1.5 release everyone with 2.5.
                        SpClient.SendDataInRoom(DataChannel, (int)NegotiateCmdId.ReadyForSync, maxSyncValue, Marshal.SizeOf(syncValue), SPE_MULTICAST_MODE.SPE_MULTICAST_ALL, null);
                        syncValue = maxSyncValue;
                        isWaitSync = false;
                    }
                    else if((nowTime - hostWaitTime) >= maxWaitTime)
                    {
                        QueryRoomUsers();
                        hostWaitTime = nowTime;
                    }
                }
                yield return null;
            }
        }

        /// <summary>
        /// True when every roomUserList member appears in list; an empty roomUserList gives true.
        /// </summary>
        public bool IsContainAllUser(List<uint> list)
        {
            foreach (var uSpid in roomUserList)
            {
                if (!list.Contains(uSpid))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Only the multiplayer host acts. It picks a target from metricsList, and when the target
        /// differs from HostSPID and the ChangeHost send succeeds, it gives up the role locally.
        /// </summary>
        public void TransferHost(bool isForce = false)
        {
            if (IsMultiPlay && IsHostPlayer)
            {
                uint targetSpid = HostSPID;

                if (isForce)
                {
                    // metricsList is sorted by aveTime, so the first entry that is not the host is
                    // the fastest other user. An empty list keeps the target equal to HostSPID,
                    // and nothing happens.
                    for (int i = 0; i < metricsList.Count; i++)
                    {
                        if (HostSPID != metricsList[i].userSpid)
                        {
                            targetSpid = metricsList[i].userSpid;
                            break;
                        }
                    }
                }
                else
                {
                    // The user with the fewest over samples wins, and ties go to the lower
                    // aveTime. For example, with AllowOverCount 3, overFlag 0b101 counts 2. A user
                    // whose count equals AllowOverCount must also average below OverTime.
                    float minTime = OverTime;
                    int minOverCount = AllowOverCount;
                    for (int i = 0; i < metricsList.Count; i++)
                    {
                        PingMetrics metrics = metricsList[i];
                        
                        int overCount = 0;
                        for (int j = 0; j < AllowOverCount; j++)
                        {
                            if ((metrics.overFlag & (1u << j)) != 0)
                            {
                                ++overCount;
                            }
                        }

                        if (overCount < minOverCount || (overCount == minOverCount && metrics.aveTime < minTime))
                        {
                            targetSpid = metrics.userSpid;
                            minTime = metrics.aveTime;
                            minOverCount = overCount;
                        }
                    }
                }

                if (HostSPID != targetSpid && ChangeHost(targetSpid))
                {
                    if (onDismissHost != null)
                    {
                        onDismissHost();
                    }
                    // Other clients learn the new host only through the ChangeHost message.
                    IsHostPlayer = false;
                }
            }
        }

        public bool EvalMetrics()
        {
            // Gives false only when all of the last AllowOverCount pings were over. For example,
            // with a count of 3 the mask is 0b111, and overFlag 0b0111 gives false. With no survey
            // data it gives true.
            if(IsMultiPlay && myPingMetrics.userSpid != 0)
            {
                uint loseFlag = (1u << AllowOverCount) - 1;
                return (myPingMetrics.overFlag & loseFlag) != loseFlag;
            }
            return true;
        }

        public bool SendStamp(int senderId, int stampId)
        {
            PacketStamp stamp;
            stamp = new PacketStamp();
            stamp.senderId = senderId;
            stamp.stampId = stampId;
            // Unlike the other senders, this does not check IsMultiPlay; it returns whether the
            // send call succeeded.
            return SpClient.SendDataInRoom(DataChannel, (int)NegotiateCmdId.Stamp, stamp, Marshal.SizeOf(stamp), SPE_MULTICAST_MODE.SPE_MULTICAST_ALL, null);
        }

        /// <summary>
        /// Shows one room user's property in a member slot of the room view. An empty slot (no user,
        /// or status 2, which OnUpdateRoom does not count either) shows waiting and gives false.
        /// </summary>
        public static unsafe bool UpdateMemberInfo(PacketUserProperty prop, SimUIQuestRoomMember member)
        {
            bool isMember = prop.userSPID != 0 && prop.status != 2;
            member.spid = prop.userSPID;
            member.waiting = !isMember;
            if (!isMember)
            {
                return false;
            }
            // Decodes at most maxUserNameSize bytes; for example, a nameLen of 50 reads 40 bytes.
            member.playerName = System.Text.Encoding.UTF8.GetString((byte*)prop.userName, Math.Min((int)prop.nameLen, maxUserNameSize));
            member.level = (int)prop.level;
            member.rank = prop.hunterRank;
            member.totalPower = (int)prop.totalPower;
            member.hp = (int)prop.hp;
            member.power = (int)prop.attack;
            int[] attack = new int[5];
            int[] defence = new int[5];
            for (int i = 0; i < 5; ++i)
            {
                attack[i] = (int)prop.attrAttack[i];
                defence[i] = (int)prop.attrDefence[i];
            }
            member.SetAttributeAttack(attack);
            member.SetAttributeDefence(defence);
            return true;
        }

        protected override void OnSingletonDestroy()
        {
            // Disconnect runs first, so the leave message and the buffer release happen before the
            // singleton goes away.
            Disconnect();
            base.OnSingletonDestroy();
        }

        /// <summary>
        /// Measures round-trip time by pinging its own SPID every Interval seconds, updates
        /// myPingMetrics, and broadcasts it. Runs until spClient is null or in the Error phase.
        /// </summary>
        private IEnumerator SurveyMetrics()
        {
            Utils.Log("SurveyMetrics Start.");
            myPingMetrics.userSpid = UserSPID;
            int metricsSize = Marshal.SizeOf(myPingMetrics);
            int cnt = 0;
            bool isRes = false;
            while (spClient != null && spClient.NowPhase != Client.Phase.Error)
            {
                float nowTime = UnityEngine.Time.realtimeSinceStartup;
                // The payload is the send time, and the callback reads it back from the echoed
                // data to get the round trip.
                if (spClient.SendData(UserSPID, DataChannel, (int)NegotiateCmdId.Ping, nowTime, Marshal.SizeOf(nowTime), SPE_MULTICAST_MODE.SPE_MULTICAST_ALL, (int dataSize, ref IntPtr dataPtr) =>
                {
                    float sendTime = (float)Marshal.PtrToStructure(dataPtr, typeof(float));
                    float pingTime = UnityEngine.Time.realtimeSinceStartup - sendTime;
                    ++cnt;
                    // Running mean: with pings of 0.2 and 0.4, aveTime becomes 0.2, then 0.2 +
                    // (0.4 - 0.2) / 2 = 0.3.
                    myPingMetrics.aveTime += (pingTime - myPingMetrics.aveTime) / cnt;
                    // A zero min or max means no sample has been recorded yet.
                    if (myPingMetrics.minTime == 0 || myPingMetrics.minTime > pingTime)
                    {
                        myPingMetrics.minTime = pingTime;
                    }
                    if (myPingMetrics.maxTime == 0 || myPingMetrics.maxTime < pingTime)
                    {
                        myPingMetrics.maxTime = pingTime;
                    }
                    // Shifts the history left and puts the newest result in bit 0; for example,
                    // 0b011 followed by a slow ping becomes 0b111.
                    myPingMetrics.overFlag <<= 1;
                    myPingMetrics.overFlag |= (uint)((pingTime > OverTime) ? 1 : 0);
                    Utils.Log("MyPingMetrics Ping : {0} OverFlag : {1:X8}", pingTime, myPingMetrics.overFlag);
                    if(!spClient.SendDataInRoom(DataChannel, (int)NegotiateCmdId.PingMetrics, myPingMetrics, metricsSize, SPE_MULTICAST_MODE.SPE_MULTICAST_ALL_GS, null))
                    {
                    }
                    isRes = true;
                }))
                {
                    // Waits for the reply callback before starting the interval, so only one ping
                    // is outstanding at a time.
                    isRes = false;
                    while(!isRes)
                    {
                        yield return null;
                    }
                }
                yield return new UnityEngine.WaitForSeconds(Interval);
            }
            Utils.Log("SurveyMetrics Done.");
        }

        private void HotStart()
        {
            spClient = new Client();
            IsHostPlayer = true;
            // Uses the first channel in appUseChList, or channel 16 when that list is empty.
            DataChannel = DalreNor.Context.appUseChList.Length > 0 ? DalreNor.Context.appUseChList[0] : 16;
            IsAppFocus = true;
            NeedAppPause = false;
        }

        private void SetContext(string host, ushort port)
        {
            // Login and match both point to the room's server. Log sending follows jsonHome and is
            // turned off when jsonHome is missing.
            Context.loginAddr = Context.matchAddr = host;
            Context.loginPort = Context.matchPort = port;

            if(SimParamManager.jsonHome != null)
            {
                DalreNor.Context.isSendLog = SimParamManager.jsonHome.sendDebugLog;
                DalreNor.Context.allowSendCount = SimParamManager.jsonHome.sendDebugNum;
            }
            else
            {
                DalreNor.Context.isSendLog = false;
            }
        }

        /// <summary>
        /// Registers the handlers both roles share, then resets the per-session flags. Setting
        /// phase to 1 starts joinAction on the next fixed step.
        /// </summary>
        private void Setup(bool isHostPlayer, Action<int, int, uint> errorAction = null)
        {
            spClient.SetSystemDataResponse((uint)CmdType.EVT_CONTINUE, OnContinueResponse, false);
            spClient.SetDataResponse((int)NegotiateCmdId.WaitForSync, OnWaitForSyncResponse, false);
            spClient.SetDataResponse((int)NegotiateCmdId.ReadyForSync, OnReadyForSyncResponse, false);
            spClient.SetDataResponse((int)NegotiateCmdId.ExitContinue, OnExitContinueResponse, false);
            spClient.SetDataResponse((int)NegotiateCmdId.ChangeHost, OnChangeHostResponse, false);
            spClient.SetDataResponse((int)NegotiateCmdId.PingMetrics, OnPingMetricsResponse, false);
            spClient.SetDataResponse((int)NegotiateCmdId.RejectUser, OnRejectUserResponse, false);
            spClient.SetDataResponse((int)NegotiateCmdId.Stamp, OnStampResponse, false);
            // Runs when the server answers CMD_ACT_DISPATCH. Success loads room users, starts
            // watching leave events and sets isAlready.
            spClient.SetSystemDataResponse((uint)CmdType.RSP_ACT_DISPATCH, (uint version, ref IntPtr dataPtr) =>
            {
                PacketDispatchResponse response = (PacketDispatchResponse)Marshal.PtrToStructure(dataPtr, typeof(PacketDispatchResponse));
                if (response.resCode == 0)
                {
                    if (IsHostPlayer)
                    {
                        // The host queues a ChangeHost naming itself, which is how every client,
                        // including this one, learns HostSPID.
                        nextHostSpid = UserSPID;
                    }
                    QueryRoomUsers();
                    spClient.SetEvtResponse(SPE_SPCL_CMD.SPE_EVT_LEAVE_ROOM, OnLeaveUserResponse, false);
                    isAlready = true;
                }
                else
                {
                    OnError(spClient.LastResCode, response.resCode);
                }

                // Room-stage callbacks are cleared on either outcome. On failure this happens
                // after OnError, so onTmpError still receives the error.
                updateAction = null;
                leaveAction = null;
                onTmpError = null;
                onRoomStamp = null;

                // Stopping first means only one survey runs, even if dispatch is answered twice.
                StopCoroutine("SurveyMetrics");
                StartCoroutine("SurveyMetrics");
            }, true);
            IsMultiPlay = true;
            IsHostPlayer = isHostPlayer;
            IsEnableClose = false;
            IsEnableCancel = false;
            phase = 1;
            IsWaitContinue = false;
            IsInvokeContinue = false;
            continueId = 0;
            isUpdateUserList = false;
            isRejected = false;
            isAlready = false;
        }

        /// <summary>
        /// Frees any earlier buffer and returns the string's character count.
        /// </summary>
        private short MakePasswordBuffer(string password)
        {
            ClearPasswordBuffer();
            short passwordLen = (short)password.Length;
            passwdBuf = Marshal.StringToHGlobalAnsi(password);
            return passwordLen;
        }

        private void ClearPasswordBuffer()
        {
            if (passwdBuf != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(passwdBuf);
                passwdBuf = IntPtr.Zero;
            }
        }

        private void QueryRoomUsers()
        {
            // Asks for up to maxRoomUserCount users; the reply goes to UpdateRoomUsers.
            if (!spClient.QueryRoomUsers(0, 0, maxRoomUserCount, UpdateRoomUsers))
            {
            }
        }

        /// <summary>
        /// Copies objnum query records, each Marshal.SizeOf long, into roomUserList. It then sorts
        /// the list so every client that gets the same users holds them in the same order for host
        /// succession.
        /// </summary>
        private void UpdateRoomUsers(SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr)
        {
            roomUserList.Clear();
            int datasize = Marshal.SizeOf(typeof(SPS_RES_QUERY_DATA));
            for (int i = 0; i < response.QueryCmdRes.objnum; ++i)
            {
                IntPtr retPtr;
                if (IntPtr.Size == 8)
                {
                    retPtr = new IntPtr(dataPtr.ToInt64() + datasize * i);
                }
                else
                {
                    retPtr = new IntPtr(dataPtr.ToInt32() + datasize * i);
                }
                SPS_RES_QUERY_DATA user = (SPS_RES_QUERY_DATA)Marshal.PtrToStructure(retPtr, typeof(SPS_RES_QUERY_DATA));
                DRAROTEC.SysDebug.Log(string.Format("Usr : {0:X8}", user.objSPID));
                roomUserList.Add(user.objSPID);
            }
            roomUserList.Sort();
            // Lets WaitForSync proceed.
            isUpdateUserList = true;
        }

        private IEnumerator SendSoloContinue()
        {
            // Without battle parameters, no request is made and only the wait flag is cleared.
            if (SimParamManager.battleParameter != null)
            {
                bool result = false;
                if (SimParamManager.battleParameter.isCompe)
                {
                    var request = new SimSeqHttpRequestCompeContinue();
                    while (!request.request.isDone)
                    {
                        yield return null;
                    }

                    result = request.isSuccess;
                }
                else
                {
                    var request = new SimSeqHttpRequestQuestContinue();
                    while (!request.request.isDone)
                    {
                        yield return null;
                    }
                    result = request.isSuccess;
                    // Stores the remaining continue count from the quest response; the competition
                    // branch leaves RemainContinueNum as it was.
                    RemainContinueNum = request.jsonResult.cp;
                }

                if (result)
                {
                    // A solo success raises continueId locally, mirroring what OnContinueResponse
                    // does in multiplayer.
                    ++continueId;
                    InvokeContinueSPID = UserSPID;
                    IsInvokeContinue = true;
                }
            }
            IsWaitContinue = false;
            yield break;
        }

        private void SendMultiContinue()
        {
            PacketContinue packet = new PacketContinue();
            // Proposes the next serial. If another player's continue is accepted first, this one
            // arrives with a serial that is not newer and is ignored.
            packet.serialId = continueId + 1;
            if (!spClient.SendSystemData((uint)CmdType.CMD_CONTINUE, packet, Marshal.SizeOf(packet), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS))
            {
                IsWaitContinue = false;
                OnError(spClient.LastResCode);
            }
        }

        private IEnumerator SendExitContinue()
        {
            // Resends the message every second until IsExitContinue becomes false.
            while (IsExitContinue)
            {
                SpClient.SendDataInRoom(DataChannel, (int)NegotiateCmdId.ExitContinue, UserSPID, Marshal.SizeOf(UserSPID), SPE_MULTICAST_MODE.SPE_MULTICAST_ALL, null);
                yield return new UnityEngine.WaitForSeconds(1.0f);
            }
        }

        private bool ChangeHost(uint hostSpid)
        {
            // Broadcasts the new host SPID; OnChangeHostResponse applies it.
            return SpClient.SendDataInRoom(DataChannel, (int)NegotiateCmdId.ChangeHost, hostSpid, Marshal.SizeOf(hostSpid), SPE_MULTICAST_MODE.SPE_MULTICAST_ALL, null);
        }

        private bool SendRejectUser(uint userSpid)
        {
            Utils.Log(string.Format("SendRejectUser : {0:X8}", userSpid));
            return SpClient.SendDataInRoom(DataChannel, (int)NegotiateCmdId.RejectUser, userSpid, Marshal.SizeOf(userSpid), SPE_MULTICAST_MODE.SPE_MULTICAST_ALL, null);
        }

        /// <summary>
        /// Rebuilds roomUserList from the property slots, skipping SPID 0, status 2 and duplicates,
        /// without sorting. It plays in, out or full feedback and forwards the slots to
        /// updateAction.
        /// </summary>
        private void OnUpdateRoom(PacketUserProperty[] userProps)
        {
            int prevCnt = roomUserList.Count;

            roomUserList.Clear();
            foreach (PacketUserProperty prop in userProps)
            {
                if (prop.userSPID != 0 && (prop.status != 2) && !roomUserList.Contains(prop.userSPID))
                {
                    roomUserList.Add(prop.userSPID);
                }
            }

            int newCnt = roomUserList.Count;

            Utils.Log(string.Format("OnUpdateRoom : Prev {0}, Now {1}, Max {2}", prevCnt, newCnt, allowMaxRoomUserCount));

            // For example, going from 2 to 4 users with a limit of 4 plays the full sound; going
            // from 3 to 2 plays the out sound.
            if(!isIgnoreFirstIn || prevCnt > 0)
            {
                if (newCnt > prevCnt)
                {
                    if (newCnt >= allowMaxRoomUserCount)
                    {
                        if (!string.IsNullOrEmpty(seRoomFull))
                        {
                            DRAROTEC.SysAudioPlayer.PlaySE(seRoomFull);
                        }

                        if (isRoomFullVibration && UnityEngine.SystemInfo.supportsVibration)
                        {
                            UnityEngine.Handheld.Vibrate();
                        }
                        Utils.Log("room full!");
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(seRoomIn))
                        {
                            DRAROTEC.SysAudioPlayer.PlaySE(seRoomIn);
                        }

                        if (isRoomInVibration && UnityEngine.SystemInfo.supportsVibration)
                        {
                            UnityEngine.Handheld.Vibrate();
                        }
                        Utils.Log("somebody room in!");
                    }
                }
                else if (newCnt < prevCnt)
                {
                    if (!string.IsNullOrEmpty(seRoomOut))
                    {
                        DRAROTEC.SysAudioPlayer.PlaySE(seRoomOut);
                    }

                    if (isRoomOutVibration && UnityEngine.SystemInfo.supportsVibration)
                    {
                        UnityEngine.Handheld.Vibrate();
                    }
                    Utils.Log("somebody room out!");
                }
            }

            if (updateAction != null)
            {
                updateAction(userProps);
            }
            else
            {
                Utils.Log("updateAction is null.");
            }
        }

        private void OnRoomDestroy(Action<bool> action, bool isReject)
        {
            Utils.Log("Room Destroy!!!");
            // A null action only logs; isReject tells rejection apart from a host destroy.
            if (action != null)
            {
                action(isReject);
            }
        }

        #region ExecSystemResopnses
        /// <summary>
        /// Ends host step 5 and moves to room creation.
        /// </summary>
        private void OnSetAttributeResponse(SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr)
        {
            phase = 6;
        }

        /// <summary>
        /// Progress after CreateRoom comes from OnSetupResponse instead.
        /// </summary>
        private void OnSetupDummyResponse(SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr)
        {
        }

        private void OnSetRoomProperty32Response(SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr)
        {
            // The property set is acknowledged, so the password copy is no longer needed.
            ClearPasswordBuffer();
            phase = 8;
        }

        private void OnSetRoomProperty64Response(SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr)
        {
            ClearPasswordBuffer();
            phase = 8;
        }

        private void OnSetAttribute2Response(SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr)
        {
            Utils.Log("Room Open !");
            phase = 9;
        }

        /// <summary>
        /// Second link of the host Close chain: it reads room property 33, then
        /// OnGetProperty2Response sends the dispatch command.
        /// </summary>
        private void OnSetAttribute3Response(SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr)
        {
            byte attribute = 33;
            if (!spClient.GetProperty(spClient.RoomSPID, ref attribute, 1, OnGetProperty2Response))
            {
                OnError(spClient.LastResCode);
            }
        }

        private void OnQueryDistributorLobbiesResponse(SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr)
        {
            // A found lobby is joined directly; an empty result moves to step 3 to create one.
            if (response.QueryCmdRes.objnum > 0)
            {
                if (spClient.JoinLobby(response.QueryCmdRes.data.objSPID, OnJoinLobbyResponse2))
                {
                    phase = 0;
                }
                else
                {
                    OnError(spClient.LastResCode);
                }
            }
            else
            {
                phase = 3;
            }
        }

        private void OnCreateLobbyResponse(SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr)
        {
            // Joins the lobby that was just created; OnJoinCreatedLobbyResponse then moves to step
            // 4.
            if (spClient.JoinLobby(spClient.LobbySPID, OnJoinCreatedLobbyResponse))
            {
                phase = 0;
            }
            else
            {
                OnError(spClient.LastResCode);
            }
        }

        private void OnSetProperty32Response(SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr)
        {
            phase = 5;
        }

        private void OnSetProperty64Response(SPE_SPCL_CMD cmdNo, ref SPS_RECV_RES_UNION response, ref IntPtr dataPtr)
        {
            phase = 5;
        }

        private void OnRoomCreateResponse(uint version, ref IntPtr dataPtr)
        {
            PacketCreateResponse response = (PacketCreateResponse)Marshal.PtrToStructure(dataPtr, typeof(PacketCreateResponse));
            // roomId is exposed through RoomID; on failure it keeps its old value.
            if (response.resCode == 0)
            {
                roomId = response.roomId;
                Utils.Log("Create Room Success ! RoomID[{0}]", roomId);
            }
            else
            {
                OnError(spClient.LastResCode, response.resCode);
            }
        }

        private void OnLeaveUserResponse(SPE_SPCL_CMD cmdNo, ref SPS_RECV_EVT_DATA response)
        {
            // Ignores leave events for objects other than the current room.
            if (response.LeaveEvt.objSPID == RoomSPID)
            {
                uint leaveUser = response.LeaveEvt.userSPID;

                int index = metricsList.FindIndex((p) =>
                {
                    return p.userSpid == leaveUser;
                });
                if (index >= 0)
                {
                    metricsList.RemoveAt(index);
                }

                // The next responsible user is the entry just before the leaver, wrapping to the
                // last. For example, in [A,B,C], B leaving gives A, and A leaving gives C. A
                // leaver missing from the list gives -1, which also wraps to the last.
                index = roomUserList.IndexOf(leaveUser);
                roomUserList.Remove(leaveUser);
                if (roomUserList.Count > 0)
                {
                    index -= 1;
                    if (index < 0)
                    {
                        index = roomUserList.Count - 1;
                    }
                    uint nextHostUser = roomUserList[index];

                    // Only the client chosen to succeed a departed host queues the ChangeHost.
                    if (leaveUser == HostSPID && nextHostUser == UserSPID)
                    {
                        nextHostSpid = UserSPID;
                    }

                    if (onTransferResponsibility != null)
                    {
                        onTransferResponsibility(leaveUser, nextHostUser);
                    }
                }
                Utils.Log(string.Format("Leave User : {0:X8}", leaveUser));
            }
        }

        private void OnContinueResponse(uint version, ref IntPtr dataPtr)
        {
            PacketContinueResponse response = (PacketContinueResponse)Marshal.PtrToStructure(dataPtr, typeof(PacketContinueResponse));
            Utils.Log(string.Format("OnContinueResponse : {0}, {1:X8}", response.serialId, response.userSpid));
            // Only newer serials are accepted, so duplicate or late responses change nothing.
            // RemainContinueNum drops only for this client's own continue.
            if (response.serialId > continueId)
            {
                continueId = response.serialId;
                InvokeContinueSPID = response.userSpid;
                IsInvokeContinue = true;

                if (InvokeContinueSPID == UserSPID)
                {
                    --RemainContinueNum;
                }
            }
            // Any response ends the wait, whether or not its serial was accepted.
            IsWaitContinue = false;
        }

        private void OnWaitForSyncResponse(int dataSize, ref IntPtr dataPtr)
        {
            PacketSyncWait packetSw = (PacketSyncWait)Marshal.PtrToStructure(dataPtr, typeof(PacketSyncWait));
            Utils.Log(string.Format("OnWaitForSyncResponse : {0:X8}", packetSw.userSpid));
            // Counts each user once per round and keeps the largest value reported.
            if (syncKeyCode == packetSw.keyCode && !syncUserList.Contains(packetSw.userSpid))
            {
                syncUserList.Add(packetSw.userSpid);
                if (maxSyncValue < packetSw.syncValue)
                {
                    maxSyncValue = packetSw.syncValue;
                }
            }
        }

        private void OnReadyForSyncResponse(int dataSize, ref IntPtr dataPtr)
        {
            // Releases the WaitForSync loop with the value the host chose.
            isWaitSync = false;
            syncValue = (float)Marshal.PtrToStructure(dataPtr, typeof(float));
            Utils.Log(string.Format("OnReadyForSyncResponse : {0}", syncValue));
        }

        private void OnExitContinueResponse(int dataSize, ref IntPtr dataPtr)
        {
            uint userSpid = (uint)Marshal.PtrToStructure(dataPtr, typeof(uint));
            Utils.Log(string.Format("OnExitContinueResponse : {0:X8}", userSpid));
            // Records each user once; IsExitContinueAll reads the list.
            if (!exitUserList.Contains(userSpid))
            {
                exitUserList.Add(userSpid);
            }
        }

        private void OnUpdateRoomResponse(uint version, ref IntPtr dataPtr)
        {
            Type propType = typeof(PacketUserProperty);
            int chunkSizeProp = Marshal.SizeOf(propType);
            // Always reads maxRoomUserCount records from the payload.
            for (int i = 0; i < maxRoomUserCount; ++i)
            {
                IntPtr retPtr;
                if (IntPtr.Size == 8)
                {
                    retPtr = new IntPtr(dataPtr.ToInt64() + chunkSizeProp * i);
                }
                else
                {
                    retPtr = new IntPtr(dataPtr.ToInt32() + chunkSizeProp * i);
                }
                userProps[i] = (PacketUserProperty)Marshal.PtrToStructure(retPtr, propType);
            }

            OnUpdateRoom(userProps);

            // Close and cancel become available only after the first user list arrives.
            IsEnableClose = true;
            IsEnableCancel = true;
        }

        private void OnJoinLobbyResponse(SPE_SPCL_CMD _cmdNo, ref SPS_RECV_RES_UNION _response, ref IntPtr _dataPtr)
        {
            Utils.Log("Join Lobby!");
            // Guest step 2 done; the room join runs next.
            phase = 3;
        }

        private void OnJoinRoomResponse(SPE_SPCL_CMD _cmdNo, ref SPS_RECV_RES_UNION _response, ref IntPtr _dataPtr)
        {
            Utils.Log("Join Room!");
            // Guest step 3 done; the game-server query runs next.
            phase = 4;
        }

        private void OnQueryGameServerResponse(int deckId)
        {
            Utils.Log("Query Game Server!");
            // phase is set before the send, so a failed send still leaves step 5 to register the
            // handlers.
            phase = 5;
            PacketRoomJoin packet = new PacketRoomJoin();
            packet.userId = SimParamManager.jsonPlayerData.userId;
            packet.deckNo = (uint)deckId;
            if (!spClient.SendSystemData((uint)CmdType.CMD_ROOM_JOIN, packet, Marshal.SizeOf(packet), SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS))
            {
                Utils.Log("CMD_JOIN_ROOM Error! :" + Dorbetor.Sphingo.spcsGetLastErr());
                OnError(spClient.LastResCode);
            }
        }

        private void OnJoinRoomResponse(uint version, ref IntPtr dataPtr)
        {
            PacketJoinResponse response = (PacketJoinResponse)Marshal.PtrToStructure(dataPtr, typeof(PacketJoinResponse));
            if (response.resCode == 0)
            {
                Utils.Log("Join Room Success !");
            }
            else
            {
                OnError(spClient.LastResCode, response.resCode);
            }
        }

        private void OnSetupResponse(uint version, ref IntPtr dataPtr)
        {
            // The game server's execution event completes host step 6.
            phase = 7;
        }

        private void OnGetProperty2Response(SPE_SPCL_CMD _cmdNo, ref SPS_RECV_RES_UNION _response, ref IntPtr _dataPtr)
        {
            // Final link of the host Close chain; the reply is handled by the RSP_ACT_DISPATCH
            // handler in Setup.
            if (!spClient.SendSystemData((uint)CmdType.CMD_ACT_DISPATCH, null, 0, SPE_MULTICAST_MODE.SPE_MULTICAST_OTHERS_GS))
            {
                OnError(spClient.LastResCode);
            }
        }

        private void OnJoinLobbyResponse2(SPE_SPCL_CMD _cmdNo, ref SPS_RECV_RES_UNION _response, ref IntPtr _dataPtr)
        {
            // An existing lobby was joined, so lobby setup is skipped.
            phase = 6;
        }

        private void OnJoinCreatedLobbyResponse(SPE_SPCL_CMD _cmdNo, ref SPS_RECV_RES_UNION _response, ref IntPtr _dataPtr)
        {
            phase = 4;
        }

        private void OnRejectUserResponse(int dataSize, ref IntPtr dataPtr)
        {
            uint userSpid = (uint)Marshal.PtrToStructure(dataPtr, typeof(uint));
            Utils.Log("OnRejectUserResponse : {0:X8}", userSpid);

            // A reject that does not come from the host, or that targets the host, is logged as
            // suspect but still processed below.
            if (spClient.LastSender != HostSPID || userSpid == HostSPID)
            {
                Utils.SendSuspectLog(string.Format("RejectUser command was sent from anyone other than a host : From {0} To {1}", spClient.LastSender, userSpid));
            }

            // Only a guest that is the target marks itself rejected; guest step 6 then destroys
            // the room view.
            if (!IsHostPlayer && userSpid == UserSPID)
            {
                isRejected = true;
            }
        }

        private void OnPingMetricsResponse(int dataSize, ref IntPtr dataPtr)
        {
            PingMetrics metrics = (PingMetrics)Marshal.PtrToStructure(dataPtr, typeof(PingMetrics));
            // Inserts or replaces the record for that user, then re-sorts so TransferHost can rely
            // on ascending aveTime.
            int index = metricsList.FindIndex((p) =>
            {
                return p.userSpid == metrics.userSpid;
            });
            if (index >= 0)
            {
                metricsList[index] = metrics;
            }
            else
            {
                metricsList.Add(metrics);
            }
            metricsList.Sort((s, t) =>
            {
                return (s.aveTime < t.aveTime) ? -1 : (s.aveTime > t.aveTime) ? 1 : 0;
            });
        }

        private void OnChangeHostResponse(int dataSize, ref IntPtr dataPtr)
        {
            uint hostSpid = (uint)Marshal.PtrToStructure(dataPtr, typeof(uint));
            Utils.Log(string.Format("OnChangeHostResponse : {0:X8}", hostSpid));
            // Repeats of the current host are ignored. This only ever sets IsHostPlayer to true;
            // TransferHost clears it on the old host.
            if (HostSPID != hostSpid)
            {
                uint prevSpid = HostSPID;
                HostSPID = hostSpid;
                if (HostSPID == UserSPID)
                {
                    IsHostPlayer = true;
                }
                if (onTransferHost != null)
                {
                    onTransferHost(prevSpid, HostSPID);
                }
            }
        }

        private void OnStampResponse(int dataSize, ref IntPtr dataPtr)
        {
            PacketStamp stamp = (PacketStamp)Marshal.PtrToStructure(dataPtr, typeof(PacketStamp));
            Utils.Log(string.Format("OnStampResponse : sender[{0}], stamp[{1}]", stamp.senderId, stamp.stampId));

            // Both the persistent and the room-stage stamp callbacks receive every stamp.
            if (onStamp != null)
            {
                onStamp(stamp.senderId, stamp.stampId);
            }
            if (onRoomStamp != null)
            {
                onRoomStamp(stamp.senderId, stamp.stampId);
            }
        }
        #endregion

        /// <summary>
        /// Reports the client's last error code and resCode to each callback, plus gsResCode to
        /// onTmpError. Each callback is copied and cleared before it is invoked, so an error raised
        /// inside it cannot call it again. IsEnableCancel is always set to true.
        /// </summary>
        private void OnError(int resCode, uint gsResCode = 0)
        {
            SPE_ERRCODE errCode = spClient.LastError;
            Utils.Log("Error : {0} ({1})", errCode, resCode);

            if (onError != null)
            {
                Action<int, int> cb = onError;
                onError = null;
                cb((int)errCode, resCode);
            }

            if (onTmpError != null)
            {
                Action<int, int, uint> cb = onTmpError;
                onTmpError = null;
                cb((int)errCode, resCode, gsResCode);
            }

            IsEnableCancel = true;
        }
    }
}
