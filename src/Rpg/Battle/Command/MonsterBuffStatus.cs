/*
 * Sets one buff or debuff factor on a target monster. The packet carries the value, duration and
 * on/off flag, and Apply hands them to the target's BuffStatus.Set. Packing, sending and receiving
 * follow the shared command pattern: OnReceive replaces the whole struct and sets IsDirty.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
    public class MonsterBuffStatus : CommandQueue.CommandBase, IBattleCommand
    {
        /// <summary>
        /// Pack = 4 caps alignment at four bytes. The fields end at byte 18 and the size rounds up
        /// to 20, rather than the 24 that eight-byte alignment from the long would give.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        struct Packet
        {
            public long effectValue;
            public float effectTime;

            public short factor;

            public sbyte affecterId;
            public sbyte targetId;

            public byte status;

            public byte dummy;
        }

        Packet packet = new Packet();

        public MonsterBuffStatus() { }

        public long EffectValue { get { return packet.effectValue; } set { packet.effectValue = value; } }
        public float EffectTime { get { return packet.effectTime; } set { packet.effectTime = value; } }

        /// <summary>
        /// The enum is carried as a short. Conversion in either direction is a plain cast with no
        /// range check.
        /// </summary>
        public Monster.BuffStatusFactor Factor { get { return (Monster.BuffStatusFactor)packet.factor; } set { packet.factor = (short)value; } }

        public int AffecterId { get { return packet.affecterId; } set { packet.affecterId = (sbyte)value; } }
        public int TargetId { get { return packet.targetId; } set { packet.targetId = (sbyte)value; } }

        /// <summary>
        /// Any non-zero byte reads as true. The setter writes only 1 or 0.
        /// </summary>
        public bool Status { get { return packet.status == 0 ? false : true; } set { packet.status = value ? (byte)1 : (byte)0; } }

        public void Apply(BattleMaster battleMaster)
        {
            var target = battleMaster.GetBattler(TargetId) as Monster;

            // A missing, non-monster or dead target drops the command.
            if (target != null && target.Status.IsAlive)
            {
                // Status is passed as the on/off argument, together with the value and duration.
                target.BuffStatus.Set(Factor, Status, EffectValue, EffectTime);
            }
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData((int)BattleMaster.CommandId.MonsterBuffStatus, packet, Marshal.SizeOf(packet));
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
                (int)BattleMaster.CommandId.MonsterBuffStatus,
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
