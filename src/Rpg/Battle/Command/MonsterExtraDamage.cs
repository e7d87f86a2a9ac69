/*
 * Synchronizes damage applied directly to the leader monster. The packet carries remaining life,
 * damage, an affecter id and a damage kind, and is sent, exported or received like the other
 * commands. Execute runs Apply at most once, and Apply forwards life, damage and DamageType to the
 * leader's ApplyDamage while it is alive.
 */
using System;
using System.Runtime.InteropServices;
using Simulation;
using Rpg.Battle.Command;
using Rpg.Battle.Data;
using Rpg.Battle.State;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// モンスターの追加ダメージ.
    /// </summary>
    public class MonsterExtraDamage : CommandQueue.CommandBase, IBattleCommand
    {
        #region Types

        /// <summary>
        /// 通信パケット.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        struct Packet
        {
            /// <summary>
            /// 相手の残りライフ.
            /// </summary>
            public long life;
            
            /// <summary>
            /// ダメージ.
            /// </summary>
            public long damage;

            /// <summary>
            /// アフェクター.
            /// </summary>
            public sbyte affecterId;

            /// <summary>
            /// ダメージの種類.
            /// </summary>
            public byte damageType;
        }
        #endregion


        #region Variables

        /// <summary>
        /// 通信パケット.
        /// </summary>
        Packet packet = new Packet();

        #endregion


        #region Accessor

        /// <summary>
        /// 相手の残りライフ.
        /// </summary>
        public long Life 
        { 
            get { return packet.life; } 
            set { packet.life = value; }
        }

        /// <summary>
        /// ダメージ.
        /// </summary>
        public long Damage 
        { 
            get { return packet.damage; } 
            set { packet.damage = value; } 
        }

        /// <summary>
        /// アフェクター.
        /// </summary>
        public int AffecterId
        { 
            get { return packet.affecterId; } 
            // Stored as sbyte, so only -128..127 round-trips. Apply does not pass this id on.
            set { packet.affecterId = (sbyte)value; } 
        }

        /// <summary>
        /// ダメージの種類.
        /// </summary>
        public DamageType DamageType
        { 
            get { return (DamageType)packet.damageType; } 
            // The enum is packed into one byte, so only members with values 0..255 round-trip.
            set { packet.damageType = (byte)value; } 
        }
        #endregion

        #region Methods

        #region IBattleCommand members
        /// <summary>
        /// 適用.
        /// </summary>
        /// <param name="battleMaster"></param>
        public void Apply(BattleMaster battleMaster)
        {
            // リーダーモンスター.
            Monster leaderMonster = battleMaster.LeaderMonster;
            // A missing leader means the damage is dropped, not held for later.
            if (leaderMonster == null)
            {
                return;
            }

            // A dead leader ignores the damage, so a late hit arriving after the kill changes
            // nothing.
            if (!leaderMonster.Status.IsAlive)
            {
                // 生きてない
                return;
            }

            // ダメージ適用.
            leaderMonster.ApplyDamage(battleMaster, this.Life, this.Damage, this.DamageType);
        }

        /// <summary>
        /// 実行.
        /// </summary>
        /// <param name="battleMaster"></param>
        public void Execute(BattleMaster battleMaster)
        {
            // IsApplied is set before Apply runs, so repeated Execute calls apply the damage only
            // once.
            if (!IsApplied)
            {
                IsApplied = true;

                Apply(battleMaster);
            }
        }

        /// <summary>
        /// データ送信.
        /// </summary>
        /// <param name="battleMaster"></param>
        public void SendPacket(BattleMaster battleMaster)
        {
            // 送信.
            battleMaster.SendData((int)BattleMaster.CommandId.MonsterExtraDamage, this.packet, Marshal.SizeOf(this.packet));
        }

        /// <summary>
        /// データ受信.
        /// </summary>
        /// <param name="battleMaster"></param>
        /// <param name="dataSize"></param>
        /// <param name="dataPtr"></param>
        public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
        {
            // Overwrites the whole packet from dataPtr without consulting dataSize, then sets
            // IsDirty.
            var packet = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));

            this.packet = packet;
            this.IsDirty = true;
        }
        /// <summary>
        /// チャンクパケットデータの変換.
        /// </summary>
        /// <param name="chunkBuff"></param>
        /// <param name="dataSize"></param>
        public unsafe int ExportPacketData(byte[] chunkBuff, int dataSize)
        {
            // The callback writes the raw struct into chunkBuff at the offset ExportPacket passes.
            return ExportPacket((int)BattleMaster.CommandId.MonsterExtraDamage, chunkBuff, dataSize, Marshal.SizeOf(this.packet),
                (int chunkSize) =>
                {
                    fixed (byte* p = &chunkBuff[chunkSize])
                    {
                        *(Packet*)p = packet;
                    }
                });
        }

        #endregion

        #endregion
    }
}
