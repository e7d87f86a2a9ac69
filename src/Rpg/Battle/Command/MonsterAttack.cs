/*
 * Carries one monster attack order and replays it on the matching battler. The order holds a
 * battler id, an attack-table position (id plus count) or a direct action, a heart chance, and a
 * random seed. Apply writes the seed into the battle judgment before the attack runs, so the
 * outcome is computed from the seed carried in the packet. The send, receive and export steps work
 * as in the other commands: OnReceive replaces the whole Packet and sets IsDirty.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
    public class MonsterAttack : CommandQueue.CommandBase, IBattleCommand
    {
        [StructLayout(LayoutKind.Sequential)]
        struct Packet
        {
            public int orderAttackId;
            public int orderAttackCount;

            public uint heartChance;

            public sbyte id;
            /// <summary>
            /// dummy fills the byte after id so randSeed starts on a two-byte boundary. That makes
            /// the packet 16 bytes: 4 + 4 + 4 + 1 + 1 + 2.
            /// </summary>
            public byte dummy;
            public ushort randSeed;
        }

        Packet packet = new Packet();

        public MonsterAttack() { }

        public int OrderAttackId { get { return packet.orderAttackId; } set { packet.orderAttackId = value; } }
        public int OrderAttackCount { get { return packet.orderAttackCount; } set { packet.orderAttackCount = value; } }
        /// <summary>
        /// The setter forces orderAttackId to -1 and stores the action in orderAttackCount. For
        /// example, TemporaryAction = 5 gives OrderAttackId -1 and OrderAttackCount 5, and Apply
        /// then passes 5 straight to ExecAttackAction.
        /// </summary>
        public int TemporaryAction { get { return packet.orderAttackCount; } set { packet.orderAttackId = -1; packet.orderAttackCount = value; } }

        public uint HeartChance { get { return packet.heartChance; } set { packet.heartChance = value; } }

        /// <summary>
        /// The id is narrowed to sbyte, so values outside -128..127 wrap. For example, 200 is
        /// stored as -56.
        /// </summary>
        public int Id { get { return packet.id; } set { packet.id = (sbyte)value; } }
        /// <summary>
        /// The seed is narrowed to ushort, so 70000 is stored as 4464, and the getter only ever
        /// returns 0..65535.
        /// </summary>
        public int RandSeed { get { return packet.randSeed; } set { packet.randSeed = (ushort)value; } }

        public void Apply(BattleMaster battleMaster)
        {
            // If the battler is missing or is not a Monster, the as cast yields null and the
            // command is ignored.
            Monster monster = battleMaster.GetBattler(Id) as Monster;
            if (monster != null)
            {
                MonsterStatus status = monster.Status;
                // Only living monsters act, and only while their escape phase is at or before
                // Standby in the enum's integer order. Any later phase skips the attack.
                if (status.IsAlive && (int)status.CommonStatus.NowEscapePhase <= (int)MonsterCommonStatus.EscapePhase.Standby)
                {
                    // The seed is set before either branch calls ExecAttackAction, so both paths
                    // use it.
                    battleMaster.Judgment.RandSeed = RandSeed;
                    DRAROTEC.SysDebug.Log("RandSeed : " + RandSeed);

                    // 直接行動指定のときは OrderAttackDataの管理下にない
                    if (OrderAttackId < 0)
                    {
                        monster.ExecAttackAction(battleMaster, OrderAttackCount);
                    }
                    else
                    {
                        // The order position and heart chance are stored on the monster's status
                        // before the table lookup.
                        status.OrderAttackId = OrderAttackId;
                        status.OrderAttackCount = OrderAttackCount;
                        status.HeartChance = HeartChance;

                        var Param = status.OrderAttackData.GetActionOrderParam(OrderAttackId, OrderAttackCount);
                        // If the lookup finds no entry, action type 0 is executed.
                        monster.ExecAttackAction(battleMaster, Param != null ? Param.actionType : 0);
                    }
                }
            }
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData((int)BattleMaster.CommandId.MonsterAttack, packet, Marshal.SizeOf(packet));
        }

        public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
        {
            Packet packet = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));

            this.packet = packet;
            IsDirty = true;
        }

        unsafe public int ExportPacketData(byte[] chunkBuff, int dataSize)
        {
            return ExportPacket(
                (int)BattleMaster.CommandId.MonsterAttack,
                chunkBuff,
                dataSize,
                Marshal.SizeOf(packet),
                (chunkSize) =>
                {
                    fixed (byte* p = &chunkBuff[chunkSize])
                    {
                        *(Packet*)p = packet;
                    }
                }
            );
        }
    }
}
