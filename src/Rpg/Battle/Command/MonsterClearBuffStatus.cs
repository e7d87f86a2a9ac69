/*
 * Clears buffs from a target monster in one of three ways: one named factor, all up factors, or
 * all down factors. The factor field carries negative sentinels that select the "all" cases, -1
 * for up and -2 for down. Apply checks the sentinels first and only then treats the field as a
 * real BuffStatusFactor. Transport follows the shared Packet, SendPacket, OnReceive and
 * ExportPacketData pattern.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
    public class MonsterClearBuffStatus : CommandQueue.CommandBase, IBattleCommand
    {
        /// <summary>
        /// The layout is a short and two sbytes, four bytes with no padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct Packet
        {
            public short factor;
            public sbyte affecterId;
            public sbyte targetId;
        }

        Packet packet = new Packet();

        public MonsterClearBuffStatus() { }

        public Monster.BuffStatusFactor Factor { get { return (Monster.BuffStatusFactor)packet.factor; } set { packet.factor = (short)value; } }

        /// <summary>
        /// Setting true overwrites the factor with -1, while setting false leaves the field
        /// unchanged. Writing Factor afterwards replaces the sentinel, so the last setter called
        /// decides the mode.
        /// </summary>
        public bool IsAllUpFactor { get { return packet.factor == -1; } set { if (value) { packet.factor = -1; } } }
        /// <summary>
        /// This works the same way with -2. Setting both flags true leaves whichever was set last.
        /// </summary>
        public bool IsAllDownFactor { get { return packet.factor == -2; } set { if (value) { packet.factor = -2; } } }

        public int AffecterId { get { return packet.affecterId; } set { packet.affecterId = (sbyte)value; } }
        public int TargetId { get { return packet.targetId; } set { packet.targetId = (sbyte)value; } }

        public void Apply(BattleMaster battleMaster)
        {
            var target = battleMaster.GetBattler(TargetId) as Monster;

            if (target != null && target.Status.IsAlive)
            {
                // The sentinels are tested before Factor is used, so -1 and -2 never reach Clear.
                if(IsAllUpFactor)
                {
                    target.BuffStatus.ClearUp();
                }
                else if(IsAllDownFactor)
                {
                    target.BuffStatus.ClearDown();
                }
                else
                {
                    // Any value other than -1 or -2 is cast to BuffStatusFactor and cleared on its
                    // own.
                    target.BuffStatus.Clear(Factor);
                }
            }
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData((int)BattleMaster.CommandId.MonsterClearBuffStatus, packet, Marshal.SizeOf(packet));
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
                (int)BattleMaster.CommandId.MonsterClearBuffStatus,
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
