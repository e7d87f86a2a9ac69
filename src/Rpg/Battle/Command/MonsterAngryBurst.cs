/*
 * Turns a single duration into a battle command that sends the leader monster into its angry
 * state. The private Packet struct is the command's only state. AngryTime writes it, SendPacket
 * and ExportPacketData copy it out, and OnReceive overwrites it from received bytes and sets
 * IsDirty. Apply then reads the duration back out of the same struct.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
    public class MonsterAngryBurst : CommandQueue.CommandBase, IBattleCommand
    {
        /// <summary>
        /// Sequential layout gives one fixed byte order. Marshal.SizeOf, PtrToStructure and the raw
        /// pointer write in ExportPacketData all rely on that same layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct Packet
        {
            public float angryTime;
        }

        Packet packet = new Packet();

        public MonsterAngryBurst() { }

        public float AngryTime { get { return packet.angryTime; } set { packet.angryTime = value; } }

        public void Apply(BattleMaster battleMaster)
        {
            // The packet carries no battler id, so the target is always the current leader. With
            // no leader, Apply does nothing.
            Monster monster = battleMaster.LeaderMonster;
            if (monster != null)
            {
                MonsterStatus status = monster.Status;
                // This is plain assignment, so any other capability flags are dropped and only
                // Attack and AttackInput remain.
                status.NowCapability = MonsterStatus.Capability.Attack | MonsterStatus.Capability.AttackInput;

                // OR keeps the existing policy flags and adds RestartAction on top of them.
                status.NowActionPolicy |= MonsterStatus.ActionPolicy.RestartAction;

                // The received duration goes in as the last argument, after two zeros.
                monster.Condition.Activate(Monster.ConditionFactor.Angry, 0, 0, AngryTime);

            }
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData((int)BattleMaster.CommandId.MonsterAngryBurst, packet, Marshal.SizeOf(packet));
        }

        public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
        {
            Packet packet = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));

            this.packet = packet;
            IsDirty = true;
        }

        unsafe public int ExportPacketData(byte[] chunkBuff, int dataSize)
        {
            // ExportPacket gets the command id, buffer, dataSize and this packet's size. It calls
            // back with chunkSize as the offset to write at, and its return value is passed
            // through unchanged.
            return ExportPacket(
                (int)BattleMaster.CommandId.MonsterAngryBurst,
                chunkBuff,
                dataSize,
                Marshal.SizeOf(packet),
                (chunkSize) =>
                {
                    // fixed pins chunkBuff so the struct can be written through a pointer starting
                    // at index chunkSize.
                    fixed (byte* p = &chunkBuff[chunkSize])
                    {
                        *(Packet*)p = packet;
                    }
                }
            );
        }
    }
}
