/*
 * Fills or tops up a hunter's burst gauges for one or more gear slots. The packet holds an amount,
 * a gear selector and two flags. IsRate turns the amount into a percentage of each gear's burst
 * capacity, and IsCorrect sets the gauge to that value instead of adding it. Apply picks the gear
 * types from the selector and calls ApplyGearBurstCharge once for each chosen gear.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;
using Simulation;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// ギアバーストゲージのチャージ
    /// </summary>
    public class GearBurstCharge : CommandQueue.CommandBase, IBattleCommand
    {
        /// <summary>
        /// An int plus four single bytes make an 8-byte packet.
        /// </summary>
        private struct Packet
        {
            public int charge;
            public sbyte targetId;
            public sbyte gearSelecter;
            public byte isRate;
            public byte isCorrect;
        }

        private Packet packet = new Packet();

        public GearBurstCharge()
            : base()
		{}

        public int Charge
        {
            get { return packet.charge; }
            set { packet.charge = value; }
        }

        public int TargetId
        {
            get { return (int)packet.targetId; }
            set { packet.targetId = (sbyte)value; }
        }

        public int GearSelecter
        {
            get { return (int)packet.gearSelecter; }
            set { packet.gearSelecter = (sbyte)value; }
        }

        public bool IsRate
        {
            get { return packet.isRate != 0; }
            set { packet.isRate = value ? (byte)1 : (byte)0; }
        }

        public bool IsCorrect
        {
            get { return packet.isCorrect != 0; }
            set { packet.isCorrect = value ? (byte)1 : (byte)0; }
        }

        public void Apply(BattleMaster battleMaster)
        {
            Hunter target = battleMaster.GetBattler(TargetId) as Hunter;
            // A missing or dead hunter gets no charge.
            if ( target == null || !target.Status.IsAlive )
            {
                return;
            }

            HunterStatus status = target.Status;
            int inSelecter = GearSelecter;
            // Each gear is tested on its own against the selector, so selector 5 charges Armor,
            // Gauntlet and Weapon but skips Helmet, and selector 0 charges all four. A selector
            // outside 0..8 charges nothing.
            int charge = Charge;
            
            //  0:全て 1:ヘルメット 2:アーマー 3:ガントレット 4:ウェポン
            //  5:ヘルメット以外 6:アーマー以外 7:ガントレット以外 8:ウェポン以外
            if ( inSelecter == 0 || inSelecter == 1 || inSelecter == 6 || inSelecter == 7 || inSelecter == 8 )
            {
		        ApplyGearBurstCharge(status, GearType.Helmet, charge);
            }
            if ( inSelecter == 0 || inSelecter == 2 || inSelecter == 5 || inSelecter == 7 || inSelecter == 8 )
            {
		        ApplyGearBurstCharge(status, GearType.Armor, charge);
            }
            if ( inSelecter == 0 || inSelecter == 3 || inSelecter == 5 || inSelecter == 6 || inSelecter == 8 )
            {
		        ApplyGearBurstCharge(status, GearType.Gauntlet, charge);
            }
            if ( inSelecter == 0 || inSelecter == 4 || inSelecter == 5 || inSelecter == 6 || inSelecter == 7 )
            {
		        ApplyGearBurstCharge(status, GearType.Weapon, charge);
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
            battleMaster.SendData((int)BattleMaster.CommandId.GearBurstCharge, packet, Marshal.SizeOf(packet));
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
            return ExportPacket((int)BattleMaster.CommandId.GearBurstCharge, chunkBuff, dataSize, packetSize,
                (chunkSize) =>
                {
                    fixed (byte* pBuff = &chunkBuff[chunkSize])
                    {
                        Packet* pPacket = (Packet*)pBuff; *pPacket = packet;
                    }
                });
        }

        private void ApplyGearBurstCharge(HunterStatus status, GearType gearType, int charge)
        {
            // With IsRate the amount is a percent of this gear's capacity, rounded up for positive
            // results: capacity 255 and charge 10 give (2550 + 99) / 100 = 26. Each gear uses its
            // own capacity, so a selector covering several gears can add different amounts.
            int calcCharge = IsRate ? ((status.GetBurstCapacity(gearType) * charge + 99) / 100) : charge;
            // In set mode a negative computed value fills the gauge to its maximum; zero or more
            // is written as it is.
            if ( IsCorrect )
            {
                if ( calcCharge < 0 )
                {
                    status.SetBurstGaugeMax(gearType);
                }
                else
                {
                    status.SetBurstGauge(gearType, calcCharge);
                }
            }
            else
            {
                // Add mode passes the computed value, negative or not, straight to AddBurstGauge.
                status.AddBurstGauge(gearType, calcCharge);
            }
        }
    }
}
