/*
 * Runs the pre-battle lobby. An immediate-mode menu chooses solo or online play and steps through
 * lobby and room selection, and the chosen path fills RpgParamManager with the battle start data.
 * cmdEntry waits in step 1 for a flag set by the GUI or by a received game-begin packet. It then
 * jumps to a phase block based at 100 for host, 200 for guest or 300 for solo. The file also
 * defines the fixed-layout packet structs used for network data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Rpg
{
    public class RpgSeqSpLogin : DRAROTEC.SysSequenceBase
    {
        /// <summary>
        /// Phase bases for the three start paths; each path numbers its steps upward from its base,
        /// clear of steps 0 and 1.
        /// </summary>
        private const int HOST_GAME_START = 100;
        private const int GUEST_GAME_START = 200;
        private const int SOLO_GAME_START = 300;

        /// <summary>
        /// Set by GUI handlers or by the game-begin callback and polled in step 1. If more than one
        /// is set, solo wins over guest and guest wins over host.
        /// </summary>
        private bool isHostGameStart_;
        private bool isGuestGameStart_;
        private bool isSoloGameStart_;
        /// <summary>
        /// Game-begin data, either built by the host in step 101 or received through cbGameBegin_;
        /// guestGameStart_ publishes it.
        /// </summary>
        private RpgSpPacketGameBegin packetGameBegin_;

        public RpgSeqSpLogin() : base() { }
        protected override void OnDestroy() {
            // Unregisters the callback added in step 0, so the packet transfer stops calling into
            // this sequence.
            RpgSpPacketTransfer<RpgSpPacketGameBegin>.RemoveReceiveCallback(cbGameBegin_);
            base.OnDestroy();
        }
        #region SEQUENCE
        protected override void cmdEntry()
        {
            switch (phase) {
            case 0:
                phase = 0;
                // Registers for game-begin packets before any start path can run, so a client
                // waiting in a room is moved on when the packet arrives.
                RpgSpPacketTransfer<RpgSpPacketGameBegin>.AddReceiveCallback(cbGameBegin_);
                phase++; break;
            case 1:
                // The handler that matches rewrites phase itself, moving out of step 1.
                if (isSoloGameStart_) {
                    soloGameStart_();
                } else if(isGuestGameStart_) {
                    guestGameStart_();
                } else if(isHostGameStart_) {
                    hostGameStart_();
                }
                break;
            case HOST_GAME_START + 0:
                hostGameStart_();
                break;
            // Runs after difficulty selection. Builds the packet from up to four room users and
            // gives user 0 unit 5, user 1 unit 4, user 2 unit 3 and user 3 unit 2. Empty slots
            // stay at spid 0 and unit 0. It also adds the host's spid and the chosen enemy unit
            // id.
            case HOST_GAME_START + 1: {
                    var spid = new uint[4];
                    var unitId = new int[4];
                    var sl = RpgSpLogin.GetUserList();
                    for (int i = 0; i < sl.Length; ++i) {
                        spid[i] = sl[i];
                        unitId[i] = 5 - i;
                    }
                    packetGameBegin_ = new RpgSpPacketGameBegin() {
                        player0Spid = spid[0], player1Spid = spid[1], player2Spid = spid[2], player3Spid = spid[3],
                        player0UnitId = unitId[0], player1UnitId = unitId[1], player2UnitId = unitId[2], player3UnitId = unitId[3],
                        hostPlayerSpid = RpgSpLogin.userSpid,
                        testEnemyUnitId = RpgSeqSelectDifficulty.testEnemyUnitId,
                    };
                    RpgSpPacketTransfer<RpgSpPacketGameBegin>.SendData(packetGameBegin_);
                    DRAROTEC.SysDebug.Log("[Send]" + packetGameBegin_.ToString());
                }
                // The host publishes its own packet through the guest path, where isHost comes out
                // true because hostPlayerSpid is its own spid.
                guestGameStart_();
                break;
            case GUEST_GAME_START + 0:
                guestGameStart_();
                break;
            case SOLO_GAME_START + 0:
                soloGameStart_();
                break;
            case SOLO_GAME_START + 1:
                Done();
                break;
            }
        }
        /// <summary>
        /// Moves to phase 100, starts difficulty selection through WaitSequence and advances to
        /// 101, the step that builds and sends the packet.
        /// </summary>
        private void hostGameStart_()
        {
            phase = HOST_GAME_START + 0;
            WaitSequence(new RpgSeqSelectDifficulty());
            phase++;
        }
        /// <summary>
        /// Publishes the packet and this client's spid. The client is marked as host when its spid
        /// matches hostPlayerSpid, and multiplayer is set before the sequence finishes.
        /// </summary>
        private void guestGameStart_()
        {
            phase = GUEST_GAME_START + 0;
            RpgParamManager.packetGameBegin = packetGameBegin_;
            RpgParamManager.myUserSpid = RpgSpLogin.userSpid;
            RpgParamManager.isHost = RpgParamManager.myUserSpid == packetGameBegin_.hostPlayerSpid;
            RpgParamManager.isMulti = true;
            Done();
        }
        /// <summary>
        /// Writes a one-player setup straight into RpgParamManager.packetGameBegin. Every player
        /// spid, the host spid and this client's spid are set to uint.MaxValue, player 0 gets unit
        /// 5 and the other slots unit 0. It then starts difficulty selection and moves to 301,
        /// which finishes.
        /// </summary>
        private void soloGameStart_()
        {
            phase = SOLO_GAME_START + 0;
            {   // 無理矢理インスタンスを作って、適当に自分だけ登録したデータにする
                // 対人のダミーユーザーになる。
                RpgParamManager.packetGameBegin.player0Spid = uint.MaxValue;
                RpgParamManager.packetGameBegin.player1Spid = uint.MaxValue;
                RpgParamManager.packetGameBegin.player2Spid = uint.MaxValue;
                RpgParamManager.packetGameBegin.player3Spid = uint.MaxValue;
                RpgParamManager.packetGameBegin.player0UnitId = 5;
                RpgParamManager.packetGameBegin.player1UnitId = 0;
                RpgParamManager.packetGameBegin.player2UnitId = 0;
                RpgParamManager.packetGameBegin.player3UnitId = 0;
                RpgParamManager.packetGameBegin.hostPlayerSpid = uint.MaxValue;
                RpgParamManager.isHost = true;
                RpgParamManager.isMulti = false;
                RpgParamManager.myUserSpid = uint.MaxValue;
                WaitSequence(new RpgSeqSelectDifficulty());
            }
            phase++;
        }
        /// <summary>
        /// Runs when a game-begin packet arrives. It stores the packet, copies its enemy unit id
        /// into the difficulty sequence's static so this client uses the sender's enemy, and sets
        /// the guest flag polled in step 1. The sequence number is not used.
        /// </summary>
        private void cbGameBegin_(uint seqNo, RpgSpPacketGameBegin packet)
        {
            packetGameBegin_ = packet;
            RpgSeqSelectDifficulty.testEnemyUnitId = packetGameBegin_.testEnemyUnitId;
            isGuestGameStart_ = true;
        }
        #endregion

        /// <summary>
        /// Draws the status labels on every GUI call, then the menu for the current login state.
        /// While a query is pending, only the empty connecting view is used. Error, None and any
        /// unlisted state show the login menu; Logout shows nothing.
        /// </summary>
        public override void OnGUI()
        {
            _drawStatus();
            if (RpgSpLogin.isQuery) { guiConnecting_(); return; }
            switch(RpgSpLogin.state) {
            default:
            case RpgSpLoginState.Error:
            case RpgSpLoginState.None:          this.guiLogin_(); break;
            case RpgSpLoginState.Connecting:    this.guiConnecting_(); break;
            case RpgSpLoginState.SelectLobby:   this.guiSelectLobby_(); break;
            case RpgSpLoginState.SelectRoom:    this.guiSelectRoom_(); break;
            case RpgSpLoginState.InRoom:        this.guiInRoom_(); break;
            case RpgSpLoginState.Logout:        break;
            }
        }
        private void guiLogin_()
        {
            // Item 0 starts solo play through the flag polled by cmdEntry. Item 1 starts an online
            // login, after which the login state decides which menu is drawn.
            int sel = guiSelectItems_(new string[] { "ひとりで遊ぶ", "みんなで遊ぶ" });
            if (sel == 0) { isSoloGameStart_ = true; }
            if (sel == 1) { RpgSpLogin.Login(); }
        }
        private void guiConnecting_()
        {
        }
        /// <summary>
        /// Needs no input: it creates a lobby when none exist, otherwise it sorts the ids and
        /// enters the lowest one.
        /// </summary>
        private void guiSelectLobby_()
        {
            uint[] lobbies = RpgSpLogin.GetLobbyList();
            if (lobbies.Length == 0) {
                RpgSpLogin.CreateLobby();
            } else {
                System.Array.Sort(lobbies);
                RpgSpLogin.EnterLobby(lobbies[0]);
            }
        }
        private void guiSelectRoom_()
        {
            var list = new List<string>();
            list.Add("ルームを作る");
            list.Add("ロビーを抜ける");
            foreach (uint room in RpgSpLogin.GetRoomList()) {
                list.Add("ルームに入る：" + room.ToString("X8"));
            }
            int sel = guiSelectItems_(list.ToArray());
            // The first two entries are fixed, so room entries start at index 2; picking index 3
            // enters the second room in the list. No click gives -1, so sl is -3 and nothing
            // happens.
            int sl = sel - 2;
            if (sel == 0) { RpgSpLogin.CreateRoom(); }
            else if (sel == 1) { RpgSpLogin.Disconnect(); }
            else if (sl >= 0) { RpgSpLogin.EnterRoom(RpgSpLogin.GetRoomList()[sl]); }
        }
        private void guiInRoom_()
        {
            var list = new List<string>();
            if (RpgSpLogin.isCreatedRoom) {
                list.Add("ゲームを開始する");
            }
            list.Add("ルームを抜ける");
            int i = 0;
            foreach (uint user in RpgSpLogin.GetUserList()) {
                list.Add("ユーザー" + i.ToString() + "：" + user.ToString("X8"));
                ++i;
            }
            int sel = guiSelectItems_(list.ToArray());
            // The start entry exists only for the room creator, so it is shifted out before the
            // shared check. For the creator, 0 starts the game and 1 leaves; for others, 0 leaves.
            // User entries do nothing.
            if (RpgSpLogin.isCreatedRoom) {
                if (sel == 0) {
                    isHostGameStart_ = true;
                }
                --sel;
            }
            if (sel == 0) { RpgSpLogin.LeaveRoom(); }
        }
        private int guiSelectItems_(string[] items)
        {
            if (items == null || items.Length == 0) { return -1; }
            float width = Screen.width;
            float height = Screen.height;
            float num = (float)items.Length;
            GUILayout.BeginHorizontal();
            GUILayout.Space(width * 0.5f);
            int result = GUILayout.SelectionGrid(-1, items, 1, GUILayout.Width(width * 0.35f), GUILayout.Height(height * 0.1f * num));
            GUILayout.EndHorizontal();
            return result;
        }

        /// <summary>
        /// Stacks a label for each non-null network id, 20 pixels apart from y = 20, leaving no
        /// gaps. With only user and room set, for example, the room label sits at y = 40.
        /// </summary>
        private void _drawStatus()
        {
            int i = 0;
            string text_ = string.Empty;
            if (!Sphingo.instance.userSpid.isNull) {
                text_ = "User SPID : " + Sphingo.instance.userSpid;
                GUI.Label(new Rect(10, 20 + i * 20, 500f, 20f), text_); ++i;
            }
            if (!Sphingo.instance.distSpid.isNull) {
                text_ = "Distributor SPID : " + Sphingo.instance.distSpid;
                GUI.Label(new Rect(10, 20 + i * 20, 500f, 20f), text_); ++i;
            }
            if (!Sphingo.instance.gsSpid.isNull) {
                text_ = "GameServer SPID : " + Sphingo.instance.gsSpid;
                GUI.Label(new Rect(10, 20 + i * 20, 500f, 20f), text_); ++i;
            }
            if (!Sphingo.instance.lobbySpid.isNull) {
                text_ = "Lobby SPID : " + Sphingo.instance.lobbySpid;
                GUI.Label(new Rect(10, 20 + i * 20, 500f, 20f), text_); ++i;
            }
            if (!Sphingo.instance.roomSpid.isNull) {
                text_ = "Room SPID : " + Sphingo.instance.roomSpid;
                GUI.Label(new Rect(10, 20 + i * 20, 500f, 20f), text_); ++i;
            }
        }
    }
    /// <summary>
    /// 戦闘開始情報
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40, CharSet = CharSet.Ansi, Pack = 1)]
    public struct RpgSpPacketGameBegin
    {
        /// <summary>
        /// Packed 40-byte layout with fixed offsets. The four player spids sit at 0 to 12 and their
        /// unit ids at 16 to 28, the host spid at 32 and the enemy unit id at 36. ToPacket reads
        /// raw memory, so these offsets and Size define the byte format.
        /// </summary>
        [FieldOffset(0)] public uint player0Spid;
        [FieldOffset(4)] public uint player1Spid;
        [FieldOffset(8)] public uint player2Spid;
        [FieldOffset(12)] public uint player3Spid;
        [FieldOffset(16)] public int player0UnitId;
        [FieldOffset(20)] public int player1UnitId;
        [FieldOffset(24)] public int player2UnitId;
        [FieldOffset(28)] public int player3UnitId;
        [FieldOffset(32)] public uint hostPlayerSpid;
        [FieldOffset(36)] public int testEnemyUnitId;
        /// <summary>
        /// Formats every field as a name=value pair followed by a comma, for logging.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.AppendFormat("player0Spid={0}, ", player0Spid);
            builder.AppendFormat("player1Spid={0}, ", player1Spid);
            builder.AppendFormat("player2Spid={0}, ", player2Spid);
            builder.AppendFormat("player3Spid={0}, ", player3Spid);
            builder.AppendFormat("player0UnitId={0}, ", player0UnitId);
            builder.AppendFormat("player1UnitId={0}, ", player1UnitId);
            builder.AppendFormat("player2UnitId={0}, ", player2UnitId);
            builder.AppendFormat("player3UnitId={0}, ", player3UnitId);
            builder.AppendFormat("hostPlayerSpid={0}, ", hostPlayerSpid);
            builder.AppendFormat("testEnemyUnitId={0}, ", testEnemyUnitId);
            return builder.ToString();
        }
        /// <summary>
        /// Reinterprets the memory at data as this struct and returns it by value; data must point
        /// to at least 40 readable bytes.
        /// </summary>
        public static unsafe RpgSpPacketGameBegin ToPacket(System.IntPtr data)
        {
            RpgSpPacketGameBegin* p = (RpgSpPacketGameBegin*)(void*)data;
            return *p;
        }
    }
    [StructLayout(LayoutKind.Explicit, Size = 12, CharSet = CharSet.Ansi, Pack = 1)]
    public struct RpgSpPacketSelectWeapon
    {
        [FieldOffset(0)] public int unitId;
        [FieldOffset(4)] public int weaponId;
        [FieldOffset(8)] public int armorId;
        public override string ToString()
        {
            return string.Empty;
        }
        /// <summary>
        /// Reads 12 bytes at data: unit id at 0, weapon id at 4, armor id at 8.
        /// </summary>
        public static unsafe RpgSpPacketSelectWeapon ToPacket(System.IntPtr data)
        {
            RpgSpPacketSelectWeapon* p = (RpgSpPacketSelectWeapon*)(void*)data;
            return *p;
        }
    }
    /// <summary>
    /// 攻撃アクティビティ
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size=28, CharSet = CharSet.Ansi, Pack = 1)]
    public unsafe struct RpgSpPacketActivityAttack
    {
        /// <summary>
        /// Inline fixed buffer of four ints in bytes 0 to 15, which makes the struct unsafe; the
        /// other ints follow at 16, 20 and 24, for 28 bytes in all.
        /// </summary>
        [FieldOffset(0)] public fixed int targetUnitIds[4];
        [FieldOffset(16)] public int numTargetUnit;
        [FieldOffset(20)] public int attackNo;
        [FieldOffset(24)] public int unitId;
        public override string ToString()
        {
            return string.Empty;
        }
        public static unsafe RpgSpPacketActivityAttack ToPacket(System.IntPtr data)
        {
            RpgSpPacketActivityAttack* p = (RpgSpPacketActivityAttack*)(void*)data;
            return *p;
        }
    }
    /// <summary>
    /// ガードアクティビティ
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4, CharSet = CharSet.Ansi, Pack = 1)]
    public struct RpgSpPacketActivityGuard
    {
        /// <summary>
        /// The guard and unguard packets each carry only a 4-byte unit id at offset 0.
        /// </summary>
        [FieldOffset(0)] public int unitId;
        public override string ToString()
        {
            return string.Empty;
        }
        public static unsafe RpgSpPacketActivityGuard ToPacket(System.IntPtr data)
        {
            RpgSpPacketActivityGuard* p = (RpgSpPacketActivityGuard*)(void*)data;
            return *p;
        }
    }
    /// <summary>
    /// ガード解除アクティビティ
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4, CharSet = CharSet.Ansi, Pack = 1)]
    public struct RpgSpPacketActivityUnGuard
    {
        [FieldOffset(0)] public int unitId;
        public override string ToString()
        {
            return string.Empty;
        }
        public static unsafe RpgSpPacketActivityUnGuard ToPacket(System.IntPtr data)
        {
            RpgSpPacketActivityUnGuard* p = (RpgSpPacketActivityUnGuard*)(void*)data;
            return *p;
        }
    }
}
