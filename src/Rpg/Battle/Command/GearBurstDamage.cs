/*
 * Replays a gear burst's hit on the leader monster and then pays its cost. Apply checks the
 * monster and the attacking hunter, then applies condition damage. Unless the burst is flagged
 * anti-combo, it also applies the main burst damage with its aura effects, plates, gauge shake and
 * damage effect; a zero hit shows a miss plate instead. It then reads the burst's base data for an
 * attack-type self-heal and a camera shake. Last, DispatchConsumption may lower the chain combo
 * through a queued ComboUp, damage the hunter, empty the gear gauges or spend coins.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using DRAROTEC;
using Rpg.Battle;
using Rpg.Battle.Data;
using Simulation;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// ギアバーストのモンスターに対するダメージ
    /// </summary>
    public class GearBurstDamage : CommandQueue.CommandBase, IBattleCommand
    {
		/// <summary>
		/// Pack=4 keeps the longs on 4-byte boundaries, giving 4+8+4+8+2+1+1+1+1+1+1 = 32 bytes
		/// where 8-byte alignment would pad to 40. The dummy byte closes the struct at a multiple
		/// of 4.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Pack=4)]
        private struct Packet
        {
            public int gearBurstId;
            public long life;
            public int consumption;
            public long damage;
            public short auraDamageRate;
            public sbyte multiple;
            public sbyte attackerId;
            public byte isAntiAura;
            public byte isAntiCombo;
            public byte joinerMask;
            public byte dummy;
        }

        private Packet packet = new Packet();

        public GearBurstDamage()
            : base()
		{}

        public int GearBurstId
        {
            get { return packet.gearBurstId; }
            set { packet.gearBurstId = value; }
        }

        public long Life
        {
            get { return packet.life; }
            set { packet.life = value; }
        }

        public int Consumption
        {
            get { return packet.consumption; }
            set { packet.consumption = value; }
        }

        public long Damage
        {
            get { return packet.damage; }
            set { packet.damage = value; }
        }

        public int AuraDamageRate
        {
            get { return packet.auraDamageRate; }
            set { packet.auraDamageRate = (short)value; }
        }

        public int Multiple
        {
            get { return packet.multiple; }
            set { packet.multiple = (sbyte)value; }
        }

        public int AttackerId
        {
            get { return (int)packet.attackerId; }
            set { packet.attackerId = (sbyte)value; }
        }

        public bool IsAntiAura
        {
            get { return packet.isAntiAura != 0; }
            set { packet.isAntiAura = value ? (byte)1 : (byte)0; }
        }

        public bool IsAntiCombo
        {
            get { return packet.isAntiCombo != 0; }
            set { packet.isAntiCombo = value ? (byte)1 : (byte)0; }
        }
        
        public uint JoinerMask
        {
            get { return packet.joinerMask; }
            // Only the low 8 bits of the mask are kept, so 0x1FF is stored as 0xFF.
            set { packet.joinerMask = (byte)value; }
        }

        public void Apply(BattleMaster battleMaster)
        {
            Monster monster = battleMaster.LeaderMonster;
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

            //  ダメージを加算する
            if ( Damage > 0 )
            {
                // Condition damage is applied for every positive hit, including anti-combo hits
                // that deal no burst damage below.
                battleMaster.ApplyMonsterConditionDamage(hunter, Damage, AuraDamageRate);
            
                if ( IsAntiCombo )
                {
                    // Anti-combo shows a zero-damage plate and skips the burst damage, aura
                    // effects, gauge shake and monster damage effect.
                    hunter.Effector.ShowGearBurstDamagePlate(battleMaster, hunter, 0);
                }
                else
                {
                    battleMaster.ApplyMonsterGearBurstDamage(hunter, Life, Damage, Multiple, JoinerMask);
                    
                    if ( monster.Status.IsAlive )
                    {
                        SimJsonBattleMonsterData monsterData = monster.Status.Profile.monsterData;
                        // Aura barrier takes precedence over aura damage when both conditions are
                        // set, and IsAntiAura suppresses both; neither is checked once the monster
                        // has died.
                        if ( !IsAntiAura && monster.Condition.Check(Monster.ConditionFactor.AuraBarrier) )
                        {
                            hunter.Effector.EffAuraBarrierEffect(battleMaster, hunter, monsterData.option.size);
                        }
                        else if ( !IsAntiAura && monster.Condition.Check(Monster.ConditionFactor.AuraDamage) )
                        {
                            hunter.Effector.EffAuraDamageEffect(battleMaster, hunter, monsterData.option.size);
                        }
                    }
                    hunter.Effector.ShowGearBurstDamagePlate(battleMaster, hunter, Damage);
                
                    //	ライフゲージを揺らす
                    RpgUIManager.stageInfo.ShakeLifeGauge();
                    
                    // The monster damage effect plays only when the attacking hunter's status
                    // reports IsMyOwn.
                    if ( hunter.Status.IsMyOwn )
                    {
                        //	ダメージエフェクト
                        monster.Effector.EffDamaged( battleMaster, monster, Damage, AttrDamageType.None );
                    }
                }
            }
            else if ( Damage == 0 )
            {
                // Only an exact zero shows the miss-hit plate; negative damage shows no plate at
                // all.
                hunter.Effector.ShowGearBurstMissHitPlate(battleMaster, hunter);
            }

            // Base data is read after the damage, so an unknown burst id still deals its damage
            // but skips the heal, the shake and the consumption.
            SimJsonGearBurstBaseData gearBurstBaseData = SimBaseDataUtil.GetGearBurstBaseData(GearBurstId);
            if ( gearBurstBaseData != null )
            {
                //  ギアバーストのばくりの仕様に合わせる
                switch ( gearBurstBaseData.damageExp )
                {
                    case (int)Simulation.GearBurstDef.BURST_TYPE.ATTACK:
                    {
                        // Attack-type bursts heal the attacker by param2 thousandths of Damage:
                        // Damage 12000 with param2 250 heals 3000. The full Damage is used even
                        // when anti-combo withheld it, and a zero hit heals 0.
                        long heal = (Damage * gearBurstBaseData.param2) / 1000;
                        battleMaster.JudgeHunterHeal(hunter, hunter, heal);
                    }
                    break;
                }
                
                // 画面揺れ
                if ( !string.IsNullOrEmpty(gearBurstBaseData.shakeCamId) )
                {
                    SysDebug.Log(string.Format("GearBurst ShakeCamID : {0}", gearBurstBaseData.shakeCamId));
                    var spec = ShakeCamBaseData.Instance.GetShakeCamSpec(gearBurstBaseData.shakeCamId);
                    SysDebug.Assert(spec != null, "ShakeCamSpec Not Found!!");
                    battleMaster.FieldView.StartShake(spec);
                }

                //  消費計算は最後に行うようにする
                DispatchConsumption(battleMaster, monster, hunter, gearBurstBaseData.damageExp, Consumption);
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
            battleMaster.SendData((int)BattleMaster.CommandId.GearBurstDamage, packet, Marshal.SizeOf(packet));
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
            return ExportPacket((int)BattleMaster.CommandId.GearBurstDamage, chunkBuff, dataSize, packetSize,
                (chunkSize) =>
                {
                    fixed (byte* pBuff = &chunkBuff[chunkSize])
                    {
                        Packet* pPacket = (Packet*)pBuff; *pPacket = packet;
                    }
                });
        }

        private void DispatchConsumption(BattleMaster battleMaster, Monster affecter, Hunter hunter, int damageExp, int consumption)
        {
            // Burst types not listed here consume nothing.
            switch ( damageExp )
            {
                //  すぐに消費するタイプ
                case (int)Simulation.GearBurstDef.BURST_TYPE.COMBO_CUNSUMPTION:
				{
                    // Only where MonsterCommon.IsResponsible holds is the combo lowered and a
                    // ComboUp queued carrying the before and after counts.
                    if ( battleMaster.MonsterCommon.IsResponsible )
                    {
                        ComboUp comboUp = battleMaster.Enqueue<ComboUp>();
                        comboUp.PrevComboCount = battleMaster.Judgment.ChainComboCount;
                        // The combo is clamped at 0, so a combo of 7 with consumption 10 leaves 0,
                        // and the ComboUp carries 7 and 0.
                        battleMaster.Judgment.ChainComboCount = Mathf.Max(0, battleMaster.Judgment.ChainComboCount - consumption);
                        comboUp.ComboCount = battleMaster.Judgment.ChainComboCount;
                    }
					break;
				}
                case (int)Simulation.GearBurstDef.BURST_TYPE.DIRECT_DAMAGE:
                {
                    // The leader monster is passed as the damage source, with consumption as the
                    // amount.
                    battleMaster.JudgeHunterDamage(affecter, hunter, DamageType.Normal, consumption);
                    break;
                }
                case (int)Simulation.GearBurstDef.BURST_TYPE.OWN_HP:
                {
                    //  ギアゲージをすべてゼロにする
                    hunter.Status.SetBurstGauge( GearType.Weapon,   0 );
                    hunter.Status.SetBurstGauge( GearType.Helmet,   0 );
                    hunter.Status.SetBurstGauge( GearType.Armor,    0 );
                    hunter.Status.SetBurstGauge( GearType.Gauntlet, 0 );
                    break;
                }
                case (int)Simulation.GearBurstDef.BURST_TYPE.COIN_HUNT:
                {
                    //  所持コインを消費する
                    BattleContext.Instance.HasCoinSum -= consumption;
                    RpgUIManager.resourceBar.UpdateCoins(BattleContext.Instance.HasCoinSum, true);
                    break;
                }
            }
        }
    }
}
