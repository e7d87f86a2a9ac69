/*
 * Sets one buff factor on a hunter, with the factor carried in the packet as a short. Apply
 * forwards the factor, Status flag, value and duration to the hunter's BuffStatus once the target
 * is found alive.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// ハンターの状態変化コマンド
    /// </summary>
    public class HunterBuffStatus : CommandQueue.CommandBase, IBattleCommand
    {
		/// <summary>
		/// The fields total 8 + 4 + 2 + 1 + 1 + 1 + 1 = 18 bytes; Pack=4 rounds that to 20, where
		/// 8-byte alignment would give 24. Both ends rely on this size.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=4)]
        private struct Packet
        {
            public long effectValue;
            public float effectTime;
            public short factor;
            public sbyte affecterId;
            public sbyte targetId;
            public byte status;
            public byte dummy;
        }

        private Packet packet = new Packet();

        public HunterBuffStatus()
            : base()
		{}

        public long EffectValue
        {
            get { return packet.effectValue; }
            set { packet.effectValue = value; }
        }

        public float EffectTime
        {
            get { return packet.effectTime; }
            set { packet.effectTime = value; }
        }

        public Hunter.BuffStatusFactor Factor
        {
            get { return ((Hunter.BuffStatusFactor)packet.factor); }
            // The enum is narrowed to short on set and widened back on get, so only values within
            // short range survive the round trip.
            set { packet.factor = (short)value; }
        }

        public int AffecterId
        {
            get { return (int)packet.affecterId; }
            set { packet.affecterId = (sbyte)value; }
        }

        public int TargetId
        {
            get { return (int)packet.targetId; }
            set { packet.targetId = (sbyte)value; }
        }

        public bool Status
        {
            get { return packet.status != 0; }
            set { packet.status = value ? (byte)1 : (byte)0; }
        }

        public void Apply(BattleMaster battleMaster)
        {
            Hunter target = battleMaster.GetBattler(TargetId) as Hunter;
            // A missing or dead target is skipped with no buff set.
            if ( target == null || !target.Status.IsAlive )
            {
                return;
            }

            // Unlike HunterBuffPowerAll and HunterBuffToleranceAll, only the single Factor is
            // touched here.
            target.BuffStatus.Set(Factor, Status, EffectValue, EffectTime);
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData((int)BattleMaster.CommandId.HunterBuffStatus, packet, Marshal.SizeOf(packet));
        }

        public void OnReceive(BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
        {
            if ( dataPtr == System.IntPtr.Zero || dataSize < Marshal.SizeOf(typeof(Packet)) )
            {
                return;
            }
            Packet receivedPacket = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));
            packet = receivedPacket;
            // All fields are overwritten in full by the received copy, and IsDirty records that
            // fresh data arrived.
            IsDirty = true;
        }

        public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
        {
            int packetSize = Marshal.SizeOf(packet);
            return ExportPacket((int)BattleMaster.CommandId.HunterBuffStatus, chunkBuff, dataSize, packetSize,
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
