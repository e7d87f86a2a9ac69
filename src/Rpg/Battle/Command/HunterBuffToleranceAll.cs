/*
 * Sets one buff on all five elemental tolerance factors of a hunter, matching HunterBuffPowerAll
 * but for tolerances. The value, duration and Status flag are shared by all five factors. The
 * packet has the same 16-byte layout as that command.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// ハンター耐性すべてのコマンド
    /// </summary>
    public class HunterBuffToleranceAll : CommandQueue.CommandBase, IBattleCommand
    {
		/// <summary>
		/// A long, a float and four bytes make 16 bytes, with the dummy byte completing the last
		/// 4-byte group.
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

        public HunterBuffToleranceAll()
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
            // Ids outside -128..127 wrap on the sbyte cast, so 130 becomes -126.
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
            // Nothing is set when the hunter is missing or dead.
            if ( target == null || !target.Status.IsAlive )
            {
                return;
            }

            // Fire, water, wood, light and dark each get the same Set call with only the factor
            // changed.
            target.BuffStatus.Set(Hunter.BuffStatusFactor.FireTolerance,  Status, EffectValue, EffectTime);
            target.BuffStatus.Set(Hunter.BuffStatusFactor.WaterTolerance, Status, EffectValue, EffectTime);
            target.BuffStatus.Set(Hunter.BuffStatusFactor.WoodTolerance,  Status, EffectValue, EffectTime);
            target.BuffStatus.Set(Hunter.BuffStatusFactor.LightTolerance, Status, EffectValue, EffectTime);
            target.BuffStatus.Set(Hunter.BuffStatusFactor.DarkTolerance,  Status, EffectValue, EffectTime);
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData((int)BattleMaster.CommandId.HunterBuffToleranceAll, packet, Marshal.SizeOf(packet));
        }

        public void OnReceive(BattleMaster battleMaster, int dataSize, ref System.IntPtr dataPtr)
        {
            if ( dataPtr == System.IntPtr.Zero || dataSize < Marshal.SizeOf(typeof(Packet)) )
            {
                return;
            }
            // A null pointer or short buffer leaves the previous packet in place and does not mark
            // the command dirty.
            Packet receivedPacket = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));
            packet = receivedPacket;
            IsDirty = true;
        }

        public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
        {
            int packetSize = Marshal.SizeOf(packet);
            return ExportPacket((int)BattleMaster.CommandId.HunterBuffToleranceAll, chunkBuff, dataSize, packetSize,
                (chunkSize) =>
                {
                    // Writes the 16-byte struct into chunkBuff at offset chunkSize while the array
                    // is pinned.
                    fixed (byte* pBuff = &chunkBuff[chunkSize])
                    {
                        Packet* pPacket = (Packet*)pBuff; *pPacket = packet;
                    }
                });
        }
    }
}
