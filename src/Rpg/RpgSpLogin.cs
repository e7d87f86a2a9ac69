/*
 * Wraps the Sphingo networking singleton for login and for lobby and room selection. Static
 * methods forward commands to Sphingo.instance, while Update watches the distributor status and
 * requests lobby or room lists as that status changes. Sphingo event callbacks subscribed in Start
 * fill the cached lobby, room and user lists that the static getters read. isQuery_ marks a list
 * request in flight, and lastDistStat_ holds the status seen on the previous Update.
 */
using UnityEngine;
using Rpg;
using SphingoForUnity;

namespace Rpg
{
    //--
    //-- ログイン管理クラス(シングルトン)
    //--
    public class RpgSpLogin : SysSingletonBase<RpgSpLogin>
    {
        // パケットの送受信チャンネル(RpgSpPacketTransferCore.ChannelNo)
        private const int       ChannelNo       = 16;
        // ルーム一覧の問い合わせ間隔
        private const float     QueryInterval   = 1.0f;

        /// <summary>
        /// True from a successful list request until its result arrives or the status changes;
        /// while it is set, Update sends no further request.
        /// </summary>
        private bool        isQuery_;
        private float       queryWait_;
        private uint[]      lobbies_    = new uint[0];
        private uint[]      rooms_      = new uint[0];
        /// <summary>
        /// Spids of the users in the current room; emptied whenever the status changes to anything
        /// other than InRoom.
        /// </summary>
        private System.Collections.Generic.List<uint> users_ = new System.Collections.Generic.List<uint>();
        private SpDistStat  lastDistStat_ = SpDistStat.Logout;

        //-------------------------------------------------------------------------
        // 状態
        public static RpgSpLoginState state {
            get {
                if (Sphingo.instance == null) { return RpgSpLoginState.None; }
                // A login or distributor failure reports Error before any distributor status is
                // mapped.
                if (Sphingo.instance.loginStatus == SpLoginStat.Fail || Sphingo.instance.distStatus == SpDistStat.Fail) { return RpgSpLoginState.Error; }
                switch (Sphingo.instance.distStatus) {
                case SpDistStat.InDistributor:  return RpgSpLoginState.SelectLobby;
                case SpDistStat.InLobby:        return RpgSpLoginState.SelectRoom;
                case SpDistStat.InRoom:         return RpgSpLoginState.InRoom;
                case SpDistStat.Logout:
                    // With the distributor logged out, the state is None only if the login status
                    // is Logout too; any other login status reads as Connecting.
                    return (Sphingo.instance.loginStatus == SpLoginStat.Logout) ? RpgSpLoginState.None : RpgSpLoginState.Connecting;
                default:                        return RpgSpLoginState.Connecting;
                }
            }
        }
        // 一覧の問い合わせ中(状態が変わって問い合わせる前も含む)
        public static bool isQuery { get { return instance != null && (instance.isQuery_ || Sphingo.instance.distStatus != instance.lastDistStat_); } }
        public static uint userSpid { get { return (uint)Sphingo.instance.userSpid; } }
        public static bool isCreatedRoom { get { return Sphingo.instance.isCreatedRoom; } }

        /// <summary>
        /// Returns a copy of the lobby list. GetRoomList returns the cached array itself, but
        /// rooms_ is only ever replaced by a new array, so an array already returned does not
        /// change afterwards.
        /// </summary>
        public static uint[] GetLobbyList() { return (uint[])instance.lobbies_.Clone(); }
        public static uint[] GetRoomList() { return instance.rooms_; }
        public static uint[] GetUserList() { return instance.users_.ToArray(); }

        //-------------------------------------------------------------------------
        // 操作
        public static void Login()
        {
            // Registers the packet channel only once, so repeated Login calls do not add it twice.
            if (!Sphingo.instance.distSetting.useChannelNoList.Contains(ChannelNo)) {
                Sphingo.instance.distSetting.useChannelNoList.Add(ChannelNo);
            }
            Sphingo.instance.ConnectLoginServer(string.Empty, string.Empty, string.Empty);
        }
        public static void Disconnect()
        {
            // Does nothing when Sphingo is gone or is already logged out.
            if (Sphingo.instance != null && Sphingo.instance.loginStatus != SpLoginStat.Logout) { Sphingo.instance.Disconnect(); }
        }
        public static void CreateLobby() { Sphingo.instance.CreateLobby(); }
        public static void EnterLobby(uint lobbySpid) { Sphingo.instance.JoinLobby((SPT_SPID)lobbySpid); }
        public static void CreateRoom() { Sphingo.instance.CreateRoom((SPT_ATTRIB)SPD_ATTR.ROOM_PERMIT_JOIN); }
        public static void EnterRoom(uint roomSpid) { Sphingo.instance.JoinRoom((SPT_SPID)roomSpid); }
        public static void LeaveRoom() { Sphingo.instance.LeaveRoom(); }

        //-------------------------------------------------------------------------
        // 通信イベント
        void Start()
        {
            SphingoEventhandler eventHandler = Sphingo.instance.eventHandler;
            eventHandler.eventReceiveQueryResult += cbQueryResult_;
            eventHandler.eventJoinRoom += cbJoinRoom_;
            eventHandler.eventLeaveRoom += cbLeaveRoom_;
            eventHandler.eventReceivePacket += cbReceivePacket_;
        }
        protected override void OnSingletonDestroy()
        {
            // Skips unsubscribing when Sphingo has already been destroyed.
            if (Sphingo.instance == null) { return; }
            SphingoEventhandler eventHandler = Sphingo.instance.eventHandler;
            eventHandler.eventReceiveQueryResult -= cbQueryResult_;
            eventHandler.eventJoinRoom -= cbJoinRoom_;
            eventHandler.eventLeaveRoom -= cbLeaveRoom_;
            eventHandler.eventReceivePacket -= cbReceivePacket_;
        }
        /// <summary>
        /// Asks for the lobby list on reaching the distributor and for the room list on entering a
        /// lobby, then again every QueryInterval seconds while in it.
        /// </summary>
        void Update()
        {
            SpDistStat stat = Sphingo.instance.distStatus;
            bool changed = stat != lastDistStat_;
            lastDistStat_ = stat;
            // On a status change, any pending query is dropped so the new status can query at
            // once.
            if (changed) { isQuery_ = false; if (stat != SpDistStat.InRoom) { users_.Clear(); } }
            // The room's creator is told of the others only; it heads its own list.
            if (changed && stat == SpDistStat.InRoom && !users_.Contains(userSpid)) { users_.Insert(0, userSpid); }
            // While a request is pending, this return comes before the decrement, so the wait
            // timer is frozen.
            if (isQuery_) { return; }
            queryWait_ -= Time.deltaTime;
            if (stat == SpDistStat.InDistributor && changed) {
                // The lobby list is requested only on arriving at the distributor; if the request
                // returns false, it is not retried until the status changes again.
                isQuery_ = Sphingo.instance.RequestLobbyList();
            } else if (stat == SpDistStat.InLobby && (changed || queryWait_ <= 0f)) {
                // The timer is reset to QueryInterval at each request and counts down only after
                // the reply arrives. For example, if a reply comes 0.3 s after a request, the next
                // request goes out about 1.3 s after the first.
                isQuery_ = Sphingo.instance.RequestRoomList(0, 0);
                queryWait_ = QueryInterval;
            }
        }
        private void cbQueryResult_(SPE_SPCL_CMD cmdNo, ref SPS_RECV_QUERY_RES result, int resultCount, SPT_SPID[] spidArray, SPT_ATTRIB[] attrArray)
        {
            var list = new uint[resultCount];
            // Copies the first resultCount spids; results for any other command are discarded and
            // do not clear isQuery_.
            for (int i = 0; i < resultCount; ++i) { list[i] = (uint)spidArray[i]; }
            if (cmdNo == SPE_SPCL_CMD.CMD_QUERY_LOBBY_IN_DISTRIBUTOR) { lobbies_ = list; isQuery_ = false; }
            if (cmdNo == SPE_SPCL_CMD.CMD_QUERY_ROOM_IN_LOBBY) { rooms_ = list; isQuery_ = false; }
        }
        private void cbJoinRoom_(SPT_SPID roomSpid, SPT_SPID userSpid, SPT_ATTRIB userAttr)
        {
            // Appends each joining user once, so the local user that Update inserted stays first.
            if (!users_.Contains((uint)userSpid)) { users_.Add((uint)userSpid); }
        }
        private void cbLeaveRoom_(SPT_SPID roomSpid, SPT_SPID userSpid)
        {
            users_.Remove((uint)userSpid);
        }
        private void cbReceivePacket_(uint seqNo, SPT_SPID senderSpid, int id, System.IntPtr data, int dataSize)
        {
            // Forwards every received packet to RpgSpPacketTable, with the raw id cast to
            // RpgSpPacketId.
            RpgSpPacketTable.Callback(seqNo, senderSpid, (RpgSpPacketId)id, data);
        }
    }
}
