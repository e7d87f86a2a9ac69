/*
 * Replays a hunter's attack command; the packet names the hunter, a pair of attack indexes and a
 * combo count. Apply records the combo count when the first index is 0. It then starts the attack
 * action unless the hunter is in a no-cancel action. Execute runs Apply only the first time it is
 * called.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// ハンターの攻撃コマンド
    /// </summary>
    public class HunterAttack : CommandQueue.CommandBase, IBattleCommand
    {
        /// <summary>
        /// Two ints and two sbytes make 10 bytes, padded to 12 by int alignment.
        /// </summary>
        private struct Packet
        {
            public int biAttackIndex1;
            public int biAttackIndex2;
            public sbyte id;
            public sbyte comboCount;
        }

        private Packet packet = new Packet();

        public HunterAttack()
            : base()
		{}

        public Tuple<int, int> BiAttackIndex
        {
            // The getter builds a new tuple on every read, so Apply allocates two.
            get { return new Tuple<int, int>(packet.biAttackIndex1, packet.biAttackIndex2); }
            set { packet.biAttackIndex1 = value.Value1; packet.biAttackIndex2 = value.Value2; }
        }

        public int Id
        {
            get { return (int)packet.id; }
            set { packet.id = (sbyte)value; }
        }

        public int ComboCount
        {
            get { return (int)packet.comboCount; }
            // Counts above 127 wrap on the cast to sbyte, so 130 reads back as -126.
            set { packet.comboCount = (sbyte)value; }
        }

        public void Apply(BattleMaster battleMaster)
        {
            Hunter hunter = battleMaster.GetBattler(Id) as Hunter;
            if ( hunter != null && hunter.Status.IsAlive )
            {
                HunterStatus status = hunter.Status;
                // FirstComboCount is recorded whenever the first index is 0, even if the no-cancel
                // check below then blocks the attack.
                if ( BiAttackIndex.Value1 == 0 )
                {
                    status.FirstComboCount = ComboCount;
                }
                // A set NoCancelAction bit in the current policy drops the attack; otherwise
                // AttackGrade resets to 0 before the action starts with the index pair.
                if ( (status.NowActionPolicy & HunterStatus.ActionPolicy.NoCancelAction) == 0 )
                {
                    status.AttackGrade = 0;
                    hunter.ExecAttackAction(battleMaster, BiAttackIndex);
                }
            }
        }

        public void Execute(BattleMaster battleMaster)
        {
            if (IsApplied)
            {
                return;
            }
            IsApplied = true;
            Apply(battleMaster);
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData((int)BattleMaster.CommandId.HunterAttack, packet, Marshal.SizeOf(packet));
        }

        public void OnReceive(BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
        {
            if ( dataPtr == System.IntPtr.Zero || dataSize < Marshal.SizeOf(typeof(Packet)) )
            {
                return;
            }
            Packet receivedPacket = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));
            packet = receivedPacket;
            IsDirty = true;
        }

        public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
        {
            int packetSize = Marshal.SizeOf(packet);
            return ExportPacket((int)BattleMaster.CommandId.HunterAttack, chunkBuff, dataSize, packetSize,
                (chunkSize) =>
                {
                    fixed (byte* pBuff = &chunkBuff[chunkSize])
                    {
                        Packet* pPacket = (Packet*)pBuff; *pPacket = packet;
                    }
                });
        }

    }
}
