/*
 * Reports a hit on the leader monster that dealt no damage. The packet holds the hunter id plus a
 * reason and a sub-reason, each one byte, and is sent, exported and received like the other
 * commands. Apply checks that the leader is alive and that the id names a Hunter, and then, for
 * MissHit only, shows that hunter's gear burst invalid plate.
 */
using System;
using System.Runtime.InteropServices;
using Rpg.Battle.Data;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// モンスターのミスダメージ.
    /// </summary>
    public class MonsterMissDamage : CommandQueue.CommandBase, IBattleCommand
    {
        /// <summary>
        /// 理由.
        /// </summary>
        public enum EnumReason
        {
            None = 0, // 無し.
            /// <summary>
            /// Implicitly numbered 1, one after None.
            /// </summary>
            MissHit , // ミスヒット.
        }

        /// <summary>
        /// 理由.
        /// </summary>
        public enum EnumSubReason
        {
            None = 0,        // 無し.
            /// <summary>
            /// Its value 1 is what packs into the subReason byte.
            /// </summary>
            IsSpAttack = 1,  // SP攻撃被弾.
        }

        #region Types

        /// <summary>
        /// 通信パケット.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct Packet
        {
            /// <summary>
            /// 当たったハンターのID.
            /// </summary>
            public sbyte attackerId;

            /// <summary>
            /// 理由.
            /// </summary>
            public byte reason;

            /// <summary>
            /// 理由サブ.
            /// </summary>
            public byte subReason;

            /// <summary>
            /// ダミー.
            /// </summary>
            public byte dummy;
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
        /// 当たったハンターのID.
        /// </summary>
        public int AttackerId
        {
            get { return packet.attackerId; }
            // Stored as sbyte, so only -128..127 round-trips.
            set { packet.attackerId = (sbyte)value; }
        }

        /// <summary>
        /// 理由.
        /// </summary>
        public EnumReason Reason
        {
            get { return (EnumReason)packet.reason; }
            // Packed into one byte. Apply acts only on MissHit.
            set { packet.reason = (byte)value; }
        }

        /// <summary>
        /// 理由.
        /// </summary>
        public EnumSubReason SubReason
        {
            get { return (EnumSubReason)packet.subReason; }
            set { packet.subReason = (byte)value; }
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
            // Without a leader, or with a dead one, no plate is shown.
            if (leaderMonster == null)
            {
                return;
            }

            if (!leaderMonster.Status.IsAlive)
            {
                // 生きてない
                return;
            }

            // 攻撃者取得
            Hunter attacker = battleMaster.GetBattler(this.AttackerId) as Hunter;
            // A missing id, or one that names a non-Hunter battler, shows nothing.
            if (attacker == null)
            {
                return;
            }

            // Only MissHit has a case. None, or any other reason value from a received packet,
            // shows nothing.
            switch (Reason)
            {
                case EnumReason.MissHit:
                    attacker.Effector.ShowGearBurstInvalidPlate(battleMaster, attacker);
                    break;
            }
        }

        /// <summary>
        /// データ送信.
        /// </summary>
        /// <param name="battleMaster"></param>
        public void SendPacket(BattleMaster battleMaster)
        {
            // 送信.
            battleMaster.SendData((int)BattleMaster.CommandId.MonsterMissDamage, this.packet, Marshal.SizeOf(this.packet));
        }

        /// <summary>
        /// データ受信.
        /// </summary>
        /// <param name="battleMaster"></param>
        /// <param name="dataSize"></param>
        /// <param name="dataPtr"></param>
        public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
        {
            // Overwrites all four bytes of the packet from dataPtr, then sets IsDirty.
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
            return ExportPacket((int)BattleMaster.CommandId.MonsterMissDamage, chunkBuff, dataSize, Marshal.SizeOf(this.packet),
                (int chunkSize) =>
                {
                    // Pinning the array lets the struct's raw bytes be written at the offset
                    // ExportPacket passes.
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
