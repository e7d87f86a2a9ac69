/*
 * Battle command that carries a chain-combo count between peers. The sender sets ChainComboCount
 * and calls SendPacket, which marshals the one-field Packet struct under the GearUp data id. On
 * the receiving side, OnReceive copies the struct from the raw pointer and marks the command
 * dirty, and Apply hands the count to BattleMaster.UpdateChainCombo with its flag set to true.
 */
using Rpg.Battle;
using System;
using System.Runtime.InteropServices;
using UnityEngine;

namespace Rpg.Battle.Command
{
    /// <summary>
    /// ギアアップコマンド
    /// </summary>
    public class GearUp : CommandQueue.CommandBase, IBattleCommand
    {
        private Packet packet = default(Packet);

        /// <summary>
        /// 連撃数
        /// </summary>
        public int ChainComboCount
        {
            get { return packet.chainComboCount; }
            set { packet.chainComboCount = value; }
        }

        /// <summary>
        /// 適用する
        /// </summary>
        /// <param name="battleMaster">ゲーム中のあらゆるバトル情報</param>
        public void Apply(BattleMaster battleMaster)
        {
            battleMaster.UpdateChainCombo(this.ChainComboCount,true);
        }

        /// <summary>
        /// 相手へ送信する
        /// </summary>
        /// <param name="battleMaster">ゲーム中の全てのバトルに関わる処理をまとめたクラス</param>
        public void SendPacket(BattleMaster battleMaster)
        {
            // Marshal.SizeOf gives Packet's unmanaged size; the receiver reads the same layout
            // back with PtrToStructure, so both sides must agree on it.
            battleMaster.SendData((int)RpgSendDataId.GearUp, packet, Marshal.SizeOf(packet));
        }

        /// <summary>
        /// 受信した時に呼ばれる
        /// </summary>
        /// <param name="dataSize">データサイズ</param>
        /// <param name="dataPtr">データのポインタ</param>
        public void OnReceive(int dataSize, ref IntPtr dataPtr)
        {
            Packet packet = (Packet)Marshal.PtrToStructure(dataPtr, typeof(Packet));
            // The whole packet is replaced, so the received count overwrites any value set
            // locally.
            this.packet = packet;
            this.IsDirty = true;
        }

        /// <summary>
        /// パケットを送信する為の構造体
        /// </summary>
        private struct Packet
        {
            public int chainComboCount;
        }
    }
}
