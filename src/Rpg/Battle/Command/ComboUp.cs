/*
 * Carries a chain-combo change as two counts, the new one and the one before it, and hands both to
 * the battle master's combo update when applied. GearBurstDamage enqueues it after lowering the
 * combo, filling PrevComboCount before the cut and ComboCount after it.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// チェインコンボ数の更新コマンド
    /// </summary>
    public class ComboUp : CommandQueue.CommandBase, IBattleCommand
    {
        /// <summary>
        /// There is no StructLayout attribute, but C# structs default to sequential layout, so the
        /// two ints make an 8-byte packet.
        /// </summary>
        private struct Packet
        {
            public int comboCount;
            public int prevComboCount;
        }

        private Packet packet = new Packet();

        public ComboUp()
            : base()
		{}

        public int ComboCount
        {
            get { return packet.comboCount; }
            set { packet.comboCount = value; }
        }

        public int PrevComboCount
        {
            get { return packet.prevComboCount; }
            set { packet.prevComboCount = value; }
        }

        public void Apply(BattleMaster battleMaster)
        {
            battleMaster.UpdateChainCombo(ComboCount, PrevComboCount);
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData((int)BattleMaster.CommandId.ComboUp, packet, Marshal.SizeOf(packet));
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
            return ExportPacket((int)BattleMaster.CommandId.ComboUp, chunkBuff, dataSize, packetSize,
                (chunkSize) =>
                {
                    fixed (byte* pBuff = &chunkBuff[chunkSize])
                    {
                        // Copies the 8-byte packet into chunkBuff at the offset given as
                        // chunkSize; the fixed block pins the array for the raw pointer write.
                        Packet* pPacket = (Packet*)pBuff; *pPacket = packet;
                    }
                });
        }

    }
}
