/*
 * Carries a gear burst request as a small packet and applies it to the battle. The ability side
 * sets GearBurstId and InvokerId. SendPacket or ExportPacketData writes the packet under command
 * code 4003, while OnReceive overwrites it from raw memory and marks the command dirty. Execute
 * runs Apply once per IsApplied flag, and Apply registers the gear burst task and shows a balloon
 * message.
 */
using System.Runtime.InteropServices;
using System;

namespace Rpg.Battle.Command
{
    public class InvokeGearBurst : CommandQueue.CommandBase, IBattleCommand
    {
        //-------------------------------------
        // Packet Structure
        //-------------------------------------
        private struct Packet
        {
            public int gearBurstId;
            public sbyte invokerId;
        }

        private Packet packet = new Packet();

        #region Property
        public int GearBurstId { get { return packet.gearBurstId; } set { packet.gearBurstId = value; } }
        /// <summary>
        /// The setter casts to sbyte, so an id outside -128..127 wraps: 200 is stored as -56.
        /// </summary>
        public int InvokerId { get { return packet.invokerId; } set { packet.invokerId = (sbyte)value; } }
        #endregion

        public void Apply(BattleMaster battleMaster)
        {
            var invoker = battleMaster.GetBattler(InvokerId) as Hunter;
            // A missing, non-hunter or dead invoker makes Apply return without effect.
            if (invoker == null || !invoker.Status.IsAlive)  return;

            GearBurstUtils.EntryGearBurstTask(battleMaster, invoker, GearBurstId);

            string msg = DRAROTEC.SysTextData.GetText("battle_msg_ability_gearburst");
            invoker.View.BalloonMsg(msg, 3);
        }

        public void Execute(BattleMaster battleMaster)
        {
            if (!IsApplied) {
                IsApplied = true;

                Apply(battleMaster);
            }
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            battleMaster.SendData(4003, packet, Marshal.SizeOf(packet));
        }

        public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
        {
            var receivePacket = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));
            packet = receivePacket;

            IsDirty = true;
        }

        public int ExportPacketData(byte[] chunkBuff, int dataSize)
        {
            return ExportPacket(4003, chunkBuff, dataSize, Marshal.SizeOf(packet), (chunkSize) => {
                unsafe
                {
                    // Pinning the buffer at offset chunkSize lets the struct be copied there as
                    // raw bytes.
                    fixed (byte* ptr = &chunkBuff[chunkSize])
                    {
                        *(Packet *)ptr = packet;
                    }
                }
            });
        }
    }
}
