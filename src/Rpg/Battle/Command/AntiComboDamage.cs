/*
 * Carries one damage result against the leader monster as a fixed-layout packet sent under id
 * 1004. Execute applies it at most once. Apply updates the chain combo, applies the condition
 * damage when the monster is alive and the attacker is a Hunter, and then shows one damage plate
 * per hit spaced by the bow tapping delay. A negative damage value shows a miss plate instead.
 */
using System;
using System.Runtime.InteropServices;
using DRAROTEC;
using UnityEngine;

namespace Rpg.Battle.Command
{
    public class AntiComboDamage : CommandQueue.CommandBase, IBattleCommand
    {
        /// <summary>
        /// With sequential layout and Pack 4, the fields take 18 bytes, which Marshal.SizeOf pads
        /// to 20. The sender and receiver must share this exact field order.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        struct Packet
        {
            public long damage;
            public int chainComboCount;
            public short auraDamageRate;
            public sbyte attackerId;
            public sbyte hitNum;
            public byte isSpAttack;
            public byte dummy;
        }

        Packet packet = new Packet();

        public AntiComboDamage()
        {
        }

        public long Damage
        {
            get { return packet.damage; }
            set { packet.damage = value; }
        }

        public int ChainComboCount
        {
            get { return packet.chainComboCount; }
            set { packet.chainComboCount = value; }
        }

        /// <summary>
        /// These setters narrow their values, so AuraDamageRate keeps only a short and AttackerId
        /// and HitNum keep only an sbyte (-128 to 127). For example, 40000 stored here reads back
        /// as -25536.
        /// </summary>
        public int AuraDamageRate
        {
            get { return packet.auraDamageRate; }
            set { packet.auraDamageRate = (short)value; }
        }

        public int AttackerId
        {
            get { return packet.attackerId; }
            set { packet.attackerId = (sbyte)value; }
        }

        public int HitNum
        {
            get { return packet.hitNum; }
            set { packet.hitNum = (sbyte)value; }
        }

        public bool IsSpAttack
        {
            get { return packet.isSpAttack > 0; }
            set { packet.isSpAttack = (byte)(value ? 1 : 0); }
        }

        public void Apply(BattleMaster battleMaster)
        {
            // The chain combo is updated before any check, so it changes even when the monster is
            // dead or the attacker is not a Hunter.
            battleMaster.UpdateChainCombo(ChainComboCount, ChainComboCount);

            Monster monster = battleMaster.LeaderMonster;

            if (monster == null || !monster.Status.IsAlive)
            {
                return;
            }
            else
            {
                Hunter hunter = battleMaster.GetBattler(AttackerId) as Hunter;

                if (hunter == null)
                {
                    return;
                }

                // Zero counts as a hit, so only negative damage produces the miss plate.
                if (Damage >= 0)
                {
                    battleMaster.ApplyMonsterConditionDamage(hunter, Damage, AuraDamageRate);

                    int hitNum = HitNum;
                    float nextDelay = 0;
                    float dispPlateInterval = Rpg.Battle.Data.HunterData.Instance.bowData.optionInfo.tappingDispDamageDelayTime;

                    if (hitNum > 1)
                    {
                        for (; hitNum > 1; hitNum--)
                        {
                            battleMaster.Effector.AddDelayAction(nextDelay, () =>
                            {
                                hunter.Effector.ShowDamagePlate(battleMaster, hunter, 0, null, IsSpAttack, false, 1f);
                            });

                            nextDelay += dispPlateInterval;
                        }
                    }

                    hunter.Effector.ShowDamagePlate(battleMaster, hunter, 0, null, IsSpAttack, false, 1f);
                }
                else
                {
                    hunter.Effector.ShowMissPlate(battleMaster, hunter);
                }
            }
        }

        public void Execute(BattleMaster battleMaster)
        {
            // IsApplied keeps a command that is executed more than once from applying its damage
            // twice.
            if (!IsApplied)
            {
                IsApplied = true;
                Apply(battleMaster);
            }
        }

        public void SendPacket(BattleMaster battleMaster)
        {
            // The same id 1004 is used by ExportPacketData, and OnReceive fills the packet back
            // from the received bytes.
            battleMaster.SendData(1004, packet, Marshal.SizeOf(packet));
        }

        public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
        {
            Packet p = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));
            // The received struct replaces all fields at once, and IsDirty marks the command as
            // changed.
            packet = p;

            IsDirty = true;
        }

        public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
        {
            // The callback writes the packet struct directly into chunkBuff at offset chunkSize
            // through a pinned pointer.
            return ExportPacket(1004, chunkBuff, dataSize, Marshal.SizeOf(packet), (int chunkSize) =>
            {
                fixed (byte* ptr = &chunkBuff[chunkSize])
                {
                    *(Packet*)ptr = packet;
                }
            });
        }
    }
}
