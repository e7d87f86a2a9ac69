/*
 * Sets one buff on all five elemental attack-power factors of a hunter at once, using the same
 * value, duration and Status flag for each. The values travel in a fixed-size packet that
 * SendPacket or ExportPacketData sends out. OnReceive fills the same packet and marks the command
 * dirty.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// ハンター状態変化すべてのコマンド
    /// </summary>
    public class HunterBuffPowerAll : CommandQueue.CommandBase, IBattleCommand
    {
		/// <summary>
		/// An 8-byte long, a 4-byte float and four single bytes give 16 bytes, so Pack=4 adds no
		/// tail padding; the dummy byte fills out the last 4-byte group.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=4)]
        private struct Packet
        {
            public long effectValue;
            public float effectTime;
            public sbyte affecterId;
            public sbyte targetId;
            public byte status;
            public byte dummy;
        }

        private Packet packet = new Packet();

        public HunterBuffPowerAll()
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
            // Any nonzero byte in received data reads back as true.
            set { packet.status = value ? (byte)1 : (byte)0; }
        }

        public void Apply(BattleMaster battleMaster)
        {
            Hunter target = battleMaster.GetBattler(TargetId) as Hunter;
            // A missing or dead hunter receives none of the five buffs.
            if ( target == null || !target.Status.IsAlive )
            {
                return;
            }
            
            // The five Set calls differ only in factor, so every element gets the same EffectValue
            // and EffectTime; HunterBuffStatus carries a single factor instead.
            target.BuffStatus.Set(Hunter.BuffStatusFactor.FirePower,  Status, EffectValue, EffectTime);
            target.BuffStatus.Set(Hunter.BuffStatusFactor.WaterPower, Status, EffectValue, EffectTime);
            target.BuffStatus.Set(Hunter.BuffStatusFactor.WoodPower,  Status, EffectValue, EffectTime);
            target.BuffStatus.Set(Hunter.BuffStatusFactor.LightPower, Status, EffectValue, EffectTime);
            target.BuffStatus.Set(Hunter.BuffStatusFactor.DarkPower,  Status, EffectValue, EffectTime);
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData((int)BattleMaster.CommandId.HunterBuffPowerAll, packet, Marshal.SizeOf(packet));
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
            return ExportPacket((int)BattleMaster.CommandId.HunterBuffPowerAll, chunkBuff, dataSize, packetSize,
                (chunkSize) =>
                {
                    // The fixed block pins chunkBuff while the 16-byte struct is written at offset
                    // chunkSize.
                    fixed (byte* pBuff = &chunkBuff[chunkSize])
                    {
                        Packet* pPacket = (Packet*)pBuff; *pPacket = packet;
                    }
                });
        }
    }
}
