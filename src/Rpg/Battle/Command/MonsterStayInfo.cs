/*
 * Synchronizes the leader monster's remaining stay time. The single-float packet is sent, exported
 * and received like the other commands. Apply copies the time into the shared MonsterCommon
 * status. When the time has run out, it clamps the stored value to zero, resets the leader's
 * conditions at once and sends it into the "OnEscape" state.
 */
using System;
using System.Runtime.InteropServices;
using Rpg.Battle.Command;
using Rpg.Battle.Data;
using Rpg.Battle.State;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// モンスター滞在時間準備情報.
    /// </summary>
    public class MonsterStayInfo : CommandQueue.CommandBase, IBattleCommand
    {
        #region Types

        /// <summary>
        /// 通信パケット.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        struct Packet
        {
            /// <summary>
            /// 滞在時間.
            /// </summary>
            public float stayTime;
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
        /// 滞在時間.
        /// </summary>
        public float StayTime
        {
            get { return packet.stayTime; }
            set { packet.stayTime = value; }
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
            // MonsterCommon is updated even when there is no leader monster.
            MonsterCommonStatus monsterCommonStatus = battleMaster.MonsterCommon;
            monsterCommonStatus.StayTime = this.StayTime;
            // Zero or negative means the time is up. For example, -0.5 is stored and then clamped
            // to 0. Each command with such a value triggers the escape again.
            if (this.StayTime <= 0.0f)
            {
                // 滞在時間0になったら.
                monsterCommonStatus.StayTime = 0.0f;

                // エスケープ.
                Monster monster = battleMaster.LeaderMonster;
                // With no leader, only the clamped stay time is stored.
                if (monster != null)
                {
                    // 瞬間的に状態異常をリセット.
                    monster.ImmediateResetCondition(battleMaster);

                    // Conditions are reset before the escape state is set, so the escape starts
                    // with no active conditions.
                    monster.SetState(battleMaster, "OnEscape");
                }
            }
        }

        /// <summary>
        /// データ送信.
        /// </summary>
        /// <param name="battleMaster"></param>
        public void SendPacket(BattleMaster battleMaster)
        {
            // 送信.
            battleMaster.SendData((int)BattleMaster.CommandId.MonsterStayInfo, this.packet, Marshal.SizeOf(this.packet));
        }

        /// <summary>
        /// データ受信.
        /// </summary>
        /// <param name="battleMaster"></param>
        /// <param name="dataSize"></param>
        /// <param name="dataPtr"></param>
        public void OnReceive(BattleMaster battleMaster, int dataSize, ref IntPtr dataPtr)
        {
            // Replaces the stay time from dataPtr and sets IsDirty.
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
            return ExportPacket((int)BattleMaster.CommandId.MonsterStayInfo, chunkBuff, dataSize, Marshal.SizeOf(this.packet),
                (int chunkSize) =>
                {
                    // The fixed pointer lets the float struct be written raw at the offset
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
