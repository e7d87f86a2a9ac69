/*
 * Removes conditions from a target monster, either one factor or all of them. A -1 in the factor
 * field selects the "all" case. Apply acts only on a living monster found by TargetId. Like the
 * other commands, the struct is sent, exported by pointer, or overwritten on receive with IsDirty
 * set.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
    public class MonsterClearCondition : CommandQueue.CommandBase, IBattleCommand
    {
        /// <summary>
        /// The packet is four bytes: a short factor followed by two sbyte ids.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct Packet
        {
            public short factor;
            public sbyte affecterId;
            public sbyte targetId;
        }

        Packet packet = new Packet();

        public MonsterClearCondition() { }

        public Monster.ConditionFactor Factor { get { return (Monster.ConditionFactor)packet.factor; } set { packet.factor = (short)value; } }

        /// <summary>
        /// Setting true stores -1, and setting false leaves the current factor untouched. Setting
        /// Factor later replaces the sentinel.
        /// </summary>
        public bool IsAllFactor { get { return packet.factor == -1; } set { if (value) { packet.factor = -1; } } }

        public int AffecterId { get { return packet.affecterId; } set { packet.affecterId = (sbyte)value; } }
        public int TargetId { get { return packet.targetId; } set { packet.targetId = (sbyte)value; } }

        public void Apply(BattleMaster battleMaster)
        {
            var target = battleMaster.GetBattler(TargetId) as Monster;

            if (target != null && target.Status.IsAlive)
            {
                // The sentinel is checked first so that -1 is never passed to Deactivate as a
                // factor.
                if(IsAllFactor)
                {
                    // The "all" case is one DeactivateAspectAll call with -1, not a loop over
                    // factors.
                    target.Condition.DeactivateAspectAll(-1);
                }
                else
                {
                    target.Condition.Deactivate(Factor);
                }
            }
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData((int)BattleMaster.CommandId.MonsterClearCondition, packet, Marshal.SizeOf(packet));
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
                (int)BattleMaster.CommandId.MonsterClearCondition,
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
