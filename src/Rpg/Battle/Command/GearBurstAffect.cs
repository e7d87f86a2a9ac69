/*
 * Replays a hunter's gear burst as skill effects; the packet names the burst, the attacking
 * hunter, a roulette value and whether the burst landed damage. Apply looks up the burst's base
 * data and walks its five affect slots. It filters each slot by weapon type and by the
 * damaged-or-unconditional rule, then hands the slots that pass to DispatchAffect, which routes
 * the affect to the chosen battlers. If no slot produced an effect, a miss plate is shown on the
 * hunter.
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
    /// ギアバースト
    /// </summary>
    public class GearBurstAffect : CommandQueue.CommandBase, IBattleCommand
    {
        /// <summary>
        /// An int, a short, an sbyte and a byte pack to 8 bytes with no padding under the default
        /// sequential layout.
        /// </summary>
        private struct Packet
        {
            public int gearBurstId;
            public short roulette;
            public sbyte attackerId;
            public byte isDamaged;
        }

        private Packet packet = new Packet();

        public GearBurstAffect()
            : base()
		{}

        public int GearBurstId
        {
            get { return packet.gearBurstId; }
            set { packet.gearBurstId = value; }
        }

        public int Roulette
        {
            get { return packet.roulette; }
            // Roulette is kept as a short, so values outside -32768..32767 wrap; for example,
            // 40000 becomes -25536.
            set { packet.roulette = (short)value; }
        }

        public int AttackerId
        {
            get { return (int)packet.attackerId; }
            set { packet.attackerId = (sbyte)value; }
        }

        public bool IsDamaged
        {
			get { return packet.isDamaged != 0; }
			set { packet.isDamaged = ((value) ? ((byte)1) : ((byte)0)); }
        }

        public void Apply(BattleMaster battleMaster)
        {
            Monster monster = battleMaster.LeaderMonster;
            // The leader monster must exist and be alive even for affects that only target
            // hunters; otherwise the whole burst is dropped without a miss plate.
            if ( monster == null )
            {
                return;
            }

            if ( !monster.Status.IsAlive )
            {
                return;
            }

            Hunter hunter = battleMaster.GetBattler(AttackerId) as Hunter;
            if ( hunter == null )
            {
                return;
            }

            //  ギアバーストのスキルを適用する
            SimJsonGearBurstBaseData gearBurstBaseData = SimBaseDataUtil.GetGearBurstBaseData(GearBurstId);
            // An unknown burst id returns no base data and ends Apply quietly, again with no miss
            // plate.
            if ( gearBurstBaseData != null )
            {
                // The hunter's weaponId is compared with each slot's weaponType, and a slot
                // weaponType of 0 matches any weapon.
                int weaponType = hunter.Status.Profile.option.weaponId;
                bool isProcSkill = false;
                // Each of the five slots runs the same three tests: affectId 0 means an empty
                // slot, the weapon must match, and the slot fires if the burst hit or its condFlag
                // is above 0. Example: with IsDamaged false, condFlag1 0 and condFlag2 1, slot 1
                // is skipped and only slot 2 can fire.
                if ( gearBurstBaseData.affect1.affectId != 0 )
                {
                    if ( gearBurstBaseData.affect1.weaponType == 0 ||
                         gearBurstBaseData.affect1.weaponType == weaponType )
                    {
                        if ( IsDamaged || gearBurstBaseData.condFlag1 > 0 )
                        {
                            // Results are OR-ed, so one successful slot is enough to avoid the
                            // miss plate, and later slots still run after a success.
                            isProcSkill |= DispatchAffect(battleMaster, hunter, gearBurstBaseData.target1, gearBurstBaseData.affect1);
                        }
                    }
                }
                if ( gearBurstBaseData.affect2.affectId != 0 )
                {
                    if ( gearBurstBaseData.affect2.weaponType == 0 ||
                         gearBurstBaseData.affect2.weaponType == weaponType )
                    {
                        if ( IsDamaged || gearBurstBaseData.condFlag2 > 0 )
                        {
                            isProcSkill |= DispatchAffect(battleMaster, hunter, gearBurstBaseData.target2, gearBurstBaseData.affect2);
                        }
                    }
                }
                if ( gearBurstBaseData.affect3.affectId != 0 )
                {
                    if ( gearBurstBaseData.affect3.weaponType == 0 ||
                         gearBurstBaseData.affect3.weaponType == weaponType )
                    {
                        if ( IsDamaged || gearBurstBaseData.condFlag3 > 0 )
                        {
                            isProcSkill |= DispatchAffect(battleMaster, hunter, gearBurstBaseData.target3, gearBurstBaseData.affect3);
                        }
                    }
                }
                if ( gearBurstBaseData.affect4.affectId != 0 )
                {
                    if ( gearBurstBaseData.affect4.weaponType == 0 ||
                         gearBurstBaseData.affect4.weaponType == weaponType )
                    {
                        if ( IsDamaged || gearBurstBaseData.condFlag4 > 0 )
                        {
                            isProcSkill |= DispatchAffect(battleMaster, hunter, gearBurstBaseData.target4, gearBurstBaseData.affect4);
                        }
                    }
                }
                if ( gearBurstBaseData.affect5.affectId != 0 )
                {
                    if ( gearBurstBaseData.affect5.weaponType == 0 ||
                         gearBurstBaseData.affect5.weaponType == weaponType )
                    {
                        if ( IsDamaged || gearBurstBaseData.condFlag5 > 0 )
                        {
                            isProcSkill |= DispatchAffect(battleMaster, hunter, gearBurstBaseData.target5, gearBurstBaseData.affect5);
                        }
                    }
                }
                //  スキルが無効ならミス
                if ( !isProcSkill )
                {
                    hunter.Effector.ShowGearBurstMissPlate(battleMaster, hunter);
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
            battleMaster.SendData((int)BattleMaster.CommandId.GearBurstAffect, packet, Marshal.SizeOf(packet));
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
            return ExportPacket((int)BattleMaster.CommandId.GearBurstAffect, chunkBuff, dataSize, packetSize,
                (chunkSize) =>
                {
                    fixed (byte* pBuff = &chunkBuff[chunkSize])
                    {
                        Packet* pPacket = (Packet*)pBuff; *pPacket = packet;
                    }
                });
        }

        /// <summary>
        /// ギアバーストのスキル適用
        /// </summary>
        private bool DispatchAffect(BattleMaster battleMaster, Hunter hunter, int affectTarget, SimJsonAffectParamData affect)
        {
            // Target codes: 0 is the attacking hunter, 1 is every hunter in HunterList including
            // the attacker, and 4 is every hunter except the attacker, matched by Id. Code 2 is
            // the leader monster, and 3 goes through DispatchMonsterAll. Any other code dispatches
            // nothing and returns false.
            bool isProcSkill = false;
            switch ( affectTarget )
            {
                case 0:
                    // The caster is passed as both source and target.
                    isProcSkill = battleMaster.AffectDp.Dispatch(battleMaster, hunter, hunter, Roulette, affect, false);
                    break;
                case 1:
                    // For the group codes the result is true if the affect took hold on at least
                    // one hunter; an empty HunterList yields false.
                    foreach ( Hunter otherHunter in battleMaster.HunterList )
                    {
                        isProcSkill |= battleMaster.AffectDp.Dispatch(battleMaster, hunter, otherHunter, Roulette, affect, false);
                    }
                    break;
                case 4:
                    foreach ( Hunter otherHunter in battleMaster.HunterList )
                    {
                        if ( otherHunter.Id != hunter.Id )
                        {
                            isProcSkill |= battleMaster.AffectDp.Dispatch(battleMaster, hunter, otherHunter, Roulette, affect, false);
                        }
                    }
                    break;
                case 2:
                    // Apply has already returned on a null or dead LeaderMonster, so on this path
                    // the monster is present.
                    Monster monster = battleMaster.LeaderMonster;
                    isProcSkill = battleMaster.AffectDp.Dispatch(battleMaster, hunter, monster, Roulette, affect, false);
                    break;
                case 3:
                    isProcSkill = battleMaster.AffectDp.DispatchMonsterAll(battleMaster, hunter, Roulette, affect);
                    break;
            }
            return isProcSkill;
        }
    }
}
