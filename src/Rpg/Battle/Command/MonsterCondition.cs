/*
 * Applies a condition to a target monster. The packet carries a value, an option value, a duration
 * and a factor, and Apply passes them to Monster.SetCondition. Apply acts only on a living monster
 * whose escape phase has not reached Escaped. The struct moves over the network or into an export
 * buffer the same way as in the sibling commands, with IsDirty set on receive.
 */
using System;
using System.Runtime.InteropServices;

namespace Rpg.Battle.Command
{
    public class MonsterCondition : CommandQueue.CommandBase, IBattleCommand
    {
        /// <summary>
        /// Pack = 4 places the two longs at 0 and 8, the float at 16, the short at 20, and the
        /// sbytes at 22 and 23. The total is 24 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        struct Packet
        {
            public long effectValue;
            public long optionValue;
            public float effectTime;

            public short factor;

            public sbyte affecterId;
            public sbyte targetId;
        }

        Packet packet = new Packet();

        public MonsterCondition() { }

        public long EffectValue { get { return packet.effectValue; } set { packet.effectValue = value; } }
        public long OptionValue { get { return packet.optionValue; } set { packet.optionValue = value; } }
        public float EffectTime { get { return packet.effectTime; } set { packet.effectTime = value; } }

        public Monster.ConditionFactor Factor { get { return (Monster.ConditionFactor)packet.factor; } set { packet.factor = (short)value; } }

        public int AffecterId { get { return packet.affecterId; } set { packet.affecterId = (sbyte)value; } }
        public int TargetId { get { return packet.targetId; } set { packet.targetId = (sbyte)value; } }

        public void Apply(BattleMaster battleMaster)
        {
            var target = battleMaster.GetBattler(TargetId) as Monster;

            // This check is wider than the attack command's: every phase strictly below Escaped
            // still accepts a condition, including phases after Standby.
            if (target != null && target.Status.IsAlive && (int)target.Status.CommonStatus.NowEscapePhase < (int)MonsterCommonStatus.EscapePhase.Escaped)
            {
                // The condition goes through Monster.SetCondition, not Condition.Activate
                // directly, and OptionValue is passed through along with the value and duration.
                target.SetCondition(Factor, EffectValue, OptionValue, EffectTime);
            }
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData((int)BattleMaster.CommandId.MonsterCondition, packet, Marshal.SizeOf(packet));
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
                (int)BattleMaster.CommandId.MonsterCondition,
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
